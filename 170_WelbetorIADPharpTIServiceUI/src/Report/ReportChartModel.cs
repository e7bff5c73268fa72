using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.DPharpTI.Service.UI.Report
{
    /// <summary>
    /// Chart part of the service report: the PNG the result page captured of the error record chart.
    /// </summary>
    public class ReportChartModel : ObservableObject
    {
        private string logChartImagePath;

        public string LogChartImagePath
        {
            get { return this.logChartImagePath; }
            set { this.logChartImagePath = value; RaisePropertyChanged("LogChartImagePath"); }
        }
    }
}
