/*
 * Code-behind for the alerts user control; it only loads its XAML content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace QualeNor.TORSADEX.EJX910.View
{
    /// <summary>
    /// AdvancedDiagAlertsView.xaml
    /// </summary>
    public partial class AdvancedDiagAlertsView : UserControl
    {
        public AdvancedDiagAlertsView()
        {
            InitializeComponent();
        }
    }
}
