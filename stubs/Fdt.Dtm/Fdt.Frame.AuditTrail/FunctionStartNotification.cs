// Stand-in for the FDT 2 standard library type Fdt.Frame.AuditTrail.FunctionStartNotification: the audit trail entry written when a DTM function starts.
using System.Runtime.Serialization;

namespace Fdt.Frame.AuditTrail
{
    [DataContract]
    public class FunctionStartNotification : AuditTrailNotification
    {
        public FunctionStartNotification(string functionDescription)
        {
            FunctionDescription = functionDescription;
        }

        [DataMember]
        public string FunctionDescription { get; set; }
    }
}
