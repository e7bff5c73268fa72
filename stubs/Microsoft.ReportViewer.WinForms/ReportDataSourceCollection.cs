// Stand-in for Microsoft.Reporting.WinForms.ReportDataSourceCollection (ReportViewer): the data sources of a report.
using System.Collections.ObjectModel;

namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        /// <summary>The source with the given data set name, or null.</summary>
        public ReportDataSource this[string name]
        {
            get
            {
                foreach (ReportDataSource source in this)
                {
                    if (string.Equals(source.Name, name, System.StringComparison.OrdinalIgnoreCase))
                    {
                        return source;
                    }
                }

                return null;
            }
        }
    }
}
