// Stand-in for Microsoft.Reporting.WinForms.ExportEventHandler (ReportViewer): the handler of ReportViewer.ReportExport.
namespace Microsoft.Reporting.WinForms
{
    public delegate void ExportEventHandler(object sender, ReportExportEventArgs e);
}
