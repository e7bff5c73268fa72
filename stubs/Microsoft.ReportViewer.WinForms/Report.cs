// Stand-in for Microsoft.Reporting.WinForms.Report (ReportViewer): the base class of the reports a viewer processes
// (LocalReport); it lists the rendering extensions the report can be exported with.
namespace Microsoft.Reporting.WinForms
{
    public abstract class Report
    {
        public abstract RenderingExtension[] ListRenderingExtensions();
    }
}
