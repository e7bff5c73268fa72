/*
 * Code-behind for a WPF user control whose layout is defined in its XAML; the constructor only
 * loads that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.UI.Concentration.Standard.View
{
    /// <summary>
    /// Interaction logic for AccuracyReportView.xaml
    /// </summary>
    public partial class AccuracyReportView : UserControl
    {
        public AccuracyReportView()
        {
            InitializeComponent();
        }
    }
}
