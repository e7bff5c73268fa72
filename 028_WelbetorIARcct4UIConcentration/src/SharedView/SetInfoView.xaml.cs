using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.UI.Concentration.SharedView
{
    /// <summary>
    /// Interaction logic for SetInfoView.xaml
    /// </summary>
    public partial class SetInfoView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetInfoView"/> class.
        /// </summary>
        public SetInfoView()
        {
            // This call builds the controls declared in SetInfoView.xaml; any code touching named
            // elements must run after it.
            InitializeComponent();
        }
    }
}
