/*
 * Code-behind for a WPF user control whose constructor just loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Welbetor.RCCT.UI.Concentration_004204
{
    /// <summary>
    /// Interaction logic for AdvancedDensityView.xaml
    /// </summary>
    public partial class AdvancedDensityView : UserControl
    {
        public AdvancedDensityView()
        {
            InitializeComponent();
        }
    }
}
