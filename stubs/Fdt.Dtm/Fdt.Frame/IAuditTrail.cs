// Stand-in for the FDT 2 standard library type Fdt.Frame.IAuditTrail: the frame's audit trail, to which a DTM reports what it changed.
using Fdt.Frame.AuditTrail;

namespace Fdt.Frame
{
    public interface IAuditTrail
    {
        void Notify(FdtList<AuditTrailNotification> auditTrailNotifications, string description, bool isOnlineNotification);
    }
}
