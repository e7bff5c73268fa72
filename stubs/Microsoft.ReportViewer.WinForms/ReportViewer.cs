// Stand-in for Microsoft.Reporting.WinForms.ReportViewer (ReportViewer for Windows Forms): the control that shows a
// local report. It is a plain control holding the report, its display settings and page settings; RefreshReport
// processes the report (subreport data requests) but draws no pages.
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : UserControl
    {
        private readonly LocalReport localReport = new LocalReport();
        private PageSettings pageSettings;

        public ReportViewer()
        {
            this.PrinterSettings = new PrinterSettings();
            this.ZoomMode = ZoomMode.Percent;
        }

        /// <summary>Raised when the page settings of the viewer change.</summary>
        public event EventHandler PageSettingsChanged;

        /// <summary>Raised before the viewer exports the report in the extension the user picked.</summary>
        public event ExportEventHandler ReportExport;

        public LocalReport LocalReport
        {
            get { return this.localReport; }
        }

        public DisplayMode DisplayMode { get; private set; }

        public ZoomMode ZoomMode { get; set; }

        public PrinterSettings PrinterSettings { get; set; }

        public void SetDisplayMode(DisplayMode mode)
        {
            this.DisplayMode = mode;
        }

        /// <summary>Page settings set for the report, or null while none were set.</summary>
        public PageSettings GetPageSettings()
        {
            return this.pageSettings;
        }

        public void SetPageSettings(PageSettings pageSettings)
        {
            this.pageSettings = pageSettings;
            EventHandler handler = this.PageSettingsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void RefreshReport()
        {
            this.localReport.Process();
        }
    }
}
