// Stand-in for the FDT 2 standard library type Fdt.Dtm.Reporting.ExecutableReport: a report the DTM generates on request; ReportId names it, IsOnline tells whether it reads the device.
using System.Runtime.Serialization;

namespace Fdt.Dtm.Reporting
{
    [DataContract]
    public class ExecutableReport : ReportItem
    {
        public ExecutableReport(string label, bool isOnline, int reportId) : base(label)
        {
            IsOnline = isOnline;
            ReportId = reportId;
        }

        [DataMember]
        public bool IsOnline { get; set; }

        [DataMember]
        public int ReportId { get; set; }
    }
}
