using Fdt.Frame;
using Fdt.Frame.AuditTrail;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.AdvanceFunctionAdaptor
{
    /// <summary>
    /// Audit-trail sink that discards every notification it receives.
    /// </summary>
    public class FFAuditTrialAdaptor : IAuditTrail
    {
        /// <summary>
        /// Notify the specified notifications.
        /// </summary>
        /// <param name="auditTrailNotifications">The audit trail notifications.</param>
        /// <param name="description">The description.</param>
        /// <param name="isOnlineNotification">if set to <c>true</c> [is online notification].</param>
        public void Notify(Fdt.FdtList<AuditTrailNotification> auditTrailNotifications, string description, bool isOnlineNotification)
        { }
    }
}
