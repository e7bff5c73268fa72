// Stand-in for Microsoft.Reporting.WinForms.ReportExportEventArgs (ReportViewer): raised by the viewer before it exports
// the report in the rendering extension the user picked; setting Cancel stops the viewer's own export.
using System.ComponentModel;

namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportExportEventArgs : CancelEventArgs
    {
        public ReportExportEventArgs(RenderingExtension extension)
        {
            this.Extension = extension;
        }

        public RenderingExtension Extension { get; private set; }
    }
}
