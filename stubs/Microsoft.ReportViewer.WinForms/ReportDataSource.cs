// Stand-in for Microsoft.Reporting.WinForms.ReportDataSource (ReportViewer): a named data set handed to a report.
namespace Microsoft.Reporting.WinForms
{
    public class ReportDataSource
    {
        public ReportDataSource()
        {
        }

        public ReportDataSource(string name, object dataSourceValue)
        {
            this.Name = name;
            this.Value = dataSourceValue;
        }

        /// <summary>Data set name of the report definition that this source fills.</summary>
        public string Name { get; set; }

        /// <summary>The data: a BindingSource, DataTable or enumerable of objects.</summary>
        public object Value { get; set; }
    }
}
