using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.DPharpTI.Service.UI.Report
{
    /// <summary>
    /// Text part of the service report: the output built from the report layout.
    /// </summary>
    public class ReportTextModel : ObservableObject
    {
        private string logContent = string.Empty;

        public string LogContent
        {
            get { return this.logContent; }
            set { this.logContent = value; RaisePropertyChanged("LogContent"); }
        }
    }
}
