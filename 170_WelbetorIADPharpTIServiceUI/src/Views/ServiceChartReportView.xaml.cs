using System.Windows.Controls;

namespace Welbetor.IA.DPharpTI.Service.UI.Views
{
    /// <summary>
    /// Error record chart; the result page shows it and renders a copy into the report image.
    /// </summary>
    public partial class ServiceChartReportView : UserControl
    {
        public ServiceChartReportView()
        {
            InitializeComponent();
        }
    }
}
