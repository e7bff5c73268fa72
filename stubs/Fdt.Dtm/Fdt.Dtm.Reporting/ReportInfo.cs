// Stand-in for the FDT 2 standard library type Fdt.Dtm.Reporting.ReportInfo: the reports a DTM can generate.
using System.Runtime.Serialization;

namespace Fdt.Dtm.Reporting
{
    [DataContract]
    [KnownType(typeof(ExecutableReport))]
    public class ReportInfo
    {
        [DataMember]
        public FdtList<ReportItem> AvailableReports { get; set; }
    }
}
