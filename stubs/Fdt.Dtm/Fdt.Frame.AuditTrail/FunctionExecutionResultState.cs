// Stand-in for the FDT 2 standard library type Fdt.Frame.AuditTrail.FunctionExecutionResultState: how a DTM function ended, as the audit trail records it.
using System.Runtime.Serialization;

namespace Fdt.Frame.AuditTrail
{
    [DataContract]
    public enum FunctionExecutionResultState
    {
        [EnumMember]
        Success,
    }
}
