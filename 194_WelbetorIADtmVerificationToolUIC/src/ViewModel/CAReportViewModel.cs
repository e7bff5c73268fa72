namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    using Welbetor.IA.VerificationTool.UI.Model;
    using Welbetor.IA.VerificationTool.UI.Report.Model;
    using Welbetor.IA.VerificationTool.UI.Report.ViewModel;

    /// <summary>
    /// Report view model that also carries the measure-mode item for the report.
    /// </summary>
    public class CAReportViewModel : ReportViewModel
    {
        public VerificationItem MeasureMode
        {
            get;
            set;
        }

        /// <summary>
        /// True when the report is for an AXG1A (device type "371C") converter.
        /// </summary>
        public bool IsAXG1A
        {
            get;
            set;
        }
    }

}
