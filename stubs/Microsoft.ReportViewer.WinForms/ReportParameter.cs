// Stand-in for Microsoft.Reporting.WinForms.ReportParameter (ReportViewer): a named parameter value passed to a report
// definition through LocalReport.SetParameters.
using System.Collections.Specialized;

namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportParameter
    {
        private readonly StringCollection values = new StringCollection();

        public ReportParameter(string name, string value)
        {
            this.Name = name;
            this.values.Add(value);
        }

        public string Name { get; set; }

        public StringCollection Values
        {
            get { return this.values; }
        }
    }
}
