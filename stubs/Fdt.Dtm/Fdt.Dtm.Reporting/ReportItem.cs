// Stand-in for the FDT 2 standard library type Fdt.Dtm.Reporting.ReportItem: base of one entry in the list of reports a DTM offers.
using System.Runtime.Serialization;

namespace Fdt.Dtm.Reporting
{
    [DataContract]
    public abstract class ReportItem
    {
        protected ReportItem(string label)
        {
            Label = label;
        }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public ApplicationId ApplicationId { get; set; }
    }
}
