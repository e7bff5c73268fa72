// Stand-in for Microsoft.Reporting.WinForms.LocalReport (ReportViewer): a report processed on this machine from an
// RDLC definition. It holds the main definition, the subreport definitions and the data sources the code gives it;
// processing asks for each subreport's data through SubreportProcessing. No page is rendered.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public sealed class LocalReport : Report
    {
        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();
        private readonly Dictionary<string, string> subreportDefinitions = new Dictionary<string, string>();
        private readonly Dictionary<string, ReportParameter> parameters = new Dictionary<string, ReportParameter>();
        private PermissionSet basePermissions;
        private readonly RenderingExtension[] renderingExtensions =
        {
            new RenderingExtension("Excel", "Excel 2003", false),
            new RenderingExtension("EXCELOPENXML", "Excel", true),
            new RenderingExtension("IMAGE", "TIFF file", false),
            new RenderingExtension("PDF", "PDF", true),
            new RenderingExtension("WORD", "Word 2003", false),
            new RenderingExtension("WORDOPENXML", "Word", true)
        };

        private string reportDefinition;
        private string reportEmbeddedResource;
        private Assembly embeddedResourceAssembly;

        public event SubreportProcessingEventHandler SubreportProcessing;

        public ReportDataSourceCollection DataSources
        {
            get { return this.dataSources; }
        }

        /// <summary>
        /// Manifest resource name of the main definition, looked up in the assembly that sets it.
        /// Setting it replaces a definition loaded from a stream.
        /// </summary>
        public string ReportEmbeddedResource
        {
            get
            {
                return this.reportEmbeddedResource;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.reportEmbeddedResource = value;
                this.embeddedResourceAssembly = Assembly.GetCallingAssembly();
                this.reportDefinition = null;
            }
        }

        /// <summary>
        /// Sets the report parameters; a parameter set again under the same name replaces the earlier one.
        /// </summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter parameter in parameters)
            {
                this.parameters[parameter.Name] = parameter;
            }
        }

        /// <summary>
        /// Permissions the report expressions run with when the report is processed in a sandbox domain.
        /// </summary>
        public void SetBasePermissionsForSandboxAppDomain(PermissionSet permissions)
        {
            this.basePermissions = permissions;
        }

        /// <summary>
        /// Processes the report (subreports ask for their data) and renders it in the given format. The stand-in draws no
        /// pages, so the rendered output is empty.
        /// </summary>
        public byte[] Render(string format)
        {
            this.Process();
            return new byte[0];
        }

        public override RenderingExtension[] ListRenderingExtensions()
        {
            return this.renderingExtensions;
        }

        public void LoadReportDefinition(Stream report)
        {
            this.reportDefinition = new StreamReader(report).ReadToEnd();
            this.reportEmbeddedResource = null;
        }

        public void LoadSubreportDefinition(string reportName, Stream report)
        {
            this.subreportDefinitions[reportName] = new StreamReader(report).ReadToEnd();
        }

        /// <summary>
        /// Processes the main report: every subreport it names raises SubreportProcessing with the
        /// data set names of that subreport's definition. Subreports without a loaded definition,
        /// or a main report without any definition, are skipped as the viewer would show them as
        /// errors.
        /// </summary>
        internal void Process()
        {
            string mainDefinition = this.GetMainDefinition();
            if (mainDefinition == null)
            {
                return;
            }

            foreach (XElement subreport in Elements(XDocument.Parse(mainDefinition), "Subreport"))
            {
                string reportName = (string)Elements(subreport, "ReportName").FirstOrDefault();
                string subreportDefinition;
                if (reportName == null || !this.subreportDefinitions.TryGetValue(reportName, out subreportDefinition))
                {
                    continue;
                }

                List<string> dataSetNames = Elements(XDocument.Parse(subreportDefinition), "DataSet")
                    .Select(dataSet => (string)dataSet.Attribute("Name"))
                    .ToList();
                SubreportProcessingEventHandler handler = this.SubreportProcessing;
                if (handler != null)
                {
                    handler(this, new SubreportProcessingEventArgs(reportName, dataSetNames));
                }
            }
        }

        private string GetMainDefinition()
        {
            if (this.reportDefinition != null || this.reportEmbeddedResource == null)
            {
                return this.reportDefinition;
            }

            using (Stream stream = this.embeddedResourceAssembly.GetManifestResourceStream(this.reportEmbeddedResource))
            {
                return stream == null ? null : new StreamReader(stream).ReadToEnd();
            }
        }

        /// <summary>RDLC files carry a schema namespace that changes between versions; match the local name.</summary>
        private static IEnumerable<XElement> Elements(XContainer container, string localName)
        {
            return container.Descendants().Where(element => element.Name.LocalName == localName);
        }
    }
}
