/*
 * Loads the calculation result page's XAML layout; the constructor does nothing else.
 */
using System.Windows.Controls;

namespace Welbetor.IA.DRS.UI.Views.Pages
{
    /// <summary>
    /// Interaction logic for CalculationResultPageView.xaml
    /// </summary>
    public partial class CalculationResultPageView : UserControl
    {
        public CalculationResultPageView()
        {
            InitializeComponent();
        }
    }
}
