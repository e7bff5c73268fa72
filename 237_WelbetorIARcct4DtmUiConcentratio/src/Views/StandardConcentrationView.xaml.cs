/*
 * Code-behind for the host view: its constructor only loads the XAML, and
 * StandardConcentrationUiFunction fills LayoutRoot.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Concentration.Views
{
    /// <summary>
    /// Interaction logic for StandardConcentrationView.xaml
    /// </summary>
    public partial class StandardConcentrationView : UserControl
    {
        public StandardConcentrationView()
        {
            this.InitializeComponent();
        }
    }
}
