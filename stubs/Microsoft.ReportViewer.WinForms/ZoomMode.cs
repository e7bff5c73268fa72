// Stand-in for Microsoft.Reporting.WinForms.ZoomMode (ReportViewer for Windows Forms): how the viewer scales a page.
namespace Microsoft.Reporting.WinForms
{
    public enum ZoomMode
    {
        FullPage,
        PageWidth,
        Percent
    }
}
