/*
 * Code-behind for a WPF user control; its constructor only loads the control's XAML content
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Welbetor.RCCT.UI.Concentration_004204
{
    /// <summary>
    /// Interaction logic for AdvancedConcentrationView.xaml
    /// </summary>
    public partial class AdvancedConcentrationView : UserControl
    {
        public AdvancedConcentrationView()
        {
            InitializeComponent();           
        }
    }
}
