using System.Windows.Controls;

namespace Welbetor.IA.Ofc.UI.Views
{
    /// <summary>
    /// Flow coefficient screen; its data context is the FlowCoefficientViewModel.
    /// </summary>
    public partial class FlowCoefficientView : UserControl
    {
        public FlowCoefficientView()
        {
            InitializeComponent();
        }
    }
}
