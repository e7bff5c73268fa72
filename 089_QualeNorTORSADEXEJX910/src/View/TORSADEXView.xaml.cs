using System.Windows.Controls;

namespace QualeNor.TORSADEX.EJX910.View
{
    /// <summary>
    /// Main TORSADEX screen; EJX910TORSADEX sets its DataContext to the TORSADEXViewModel.
    /// </summary>
    public partial class TORSADEXView : UserControl
    {
        public TORSADEXView()
        {
            InitializeComponent();
        }
    }
}
