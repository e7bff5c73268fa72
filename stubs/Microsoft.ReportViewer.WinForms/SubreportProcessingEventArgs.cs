// Stand-in for Microsoft.Reporting.WinForms.SubreportProcessingEventArgs and its handler (ReportViewer): the request
// for the data of one subreport; the handler adds one ReportDataSource per name in DataSourceNames.
using System.Collections.Generic;

namespace Microsoft.Reporting.WinForms
{
    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    public class SubreportProcessingEventArgs : System.EventArgs
    {
        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();

        internal SubreportProcessingEventArgs(string reportPath, IList<string> dataSourceNames)
        {
            this.ReportPath = reportPath;
            this.DataSourceNames = dataSourceNames;
        }

        /// <summary>Name of the subreport as the main report refers to it.</summary>
        public string ReportPath { get; private set; }

        /// <summary>Data set names declared by the subreport definition.</summary>
        public IList<string> DataSourceNames { get; private set; }

        public ReportDataSourceCollection DataSources
        {
            get { return this.dataSources; }
        }
    }
}
