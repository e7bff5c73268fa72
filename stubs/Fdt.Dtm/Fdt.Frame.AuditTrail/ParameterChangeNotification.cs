// Stand-in for the FDT 2 standard library type Fdt.Frame.AuditTrail.ParameterChangeNotification: the audit trail entry for a parameter whose value changed: the parameter before and after.
using System.Runtime.Serialization;

namespace Fdt.Frame.AuditTrail
{
    [DataContract]
    public class ParameterChangeNotification : AuditTrailNotification
    {
        public ParameterChangeNotification(ParameterDescription oldParameter, ParameterDescription newParameter)
        {
            OldParameter = oldParameter;
            NewParameter = newParameter;
        }

        [DataMember]
        public ParameterDescription OldParameter { get; set; }

        [DataMember]
        public ParameterDescription NewParameter { get; set; }
    }
}
