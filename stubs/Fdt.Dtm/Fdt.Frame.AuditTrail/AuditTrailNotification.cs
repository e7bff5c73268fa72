// Stand-in for the FDT 2 standard library type Fdt.Frame.AuditTrail.AuditTrailNotification: base of an entry the DTM writes to the frame's audit trail.
using System.Runtime.Serialization;

namespace Fdt.Frame.AuditTrail
{
    [DataContract]
    public abstract class AuditTrailNotification
    {
    }
}
