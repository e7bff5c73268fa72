// Stand-in for the FDT 2 standard library type Fdt.Frame.AuditTrail.FunctionEndNotification: the audit trail entry written when a DTM function ends, with how it ended.
using System.Runtime.Serialization;

namespace Fdt.Frame.AuditTrail
{
    [DataContract]
    public class FunctionEndNotification : AuditTrailNotification
    {
        public FunctionEndNotification(string functionDescription, FunctionExecutionResultState resultState)
        {
            FunctionDescription = functionDescription;
            ResultState = resultState;
        }

        [DataMember]
        public string FunctionDescription { get; set; }

        [DataMember]
        public FunctionExecutionResultState ResultState { get; set; }
    }
}
