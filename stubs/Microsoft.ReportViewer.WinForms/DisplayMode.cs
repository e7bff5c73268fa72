// Stand-in for Microsoft.Reporting.WinForms.DisplayMode (ReportViewer for Windows Forms): how the viewer shows a report.
namespace Microsoft.Reporting.WinForms
{
    public enum DisplayMode
    {
        Normal,
        PrintLayout
    }
}
