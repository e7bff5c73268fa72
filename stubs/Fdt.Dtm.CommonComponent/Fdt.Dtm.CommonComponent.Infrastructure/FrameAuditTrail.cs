// Stand-in for the audit trail service of the FDT frame (Fdt.Frame.IAuditTrail) as the frame hands it to a DTM instance: keeps every entry a DTM notifies, with its description and whether it was written online.
using System.Collections.Generic;
using System.Linq;
using Fdt.Frame;
using Fdt.Frame.AuditTrail;

namespace Fdt.Dtm.CommonComponent.Infrastructure
{
    public class FrameAuditTrail : IAuditTrail
    {
        private readonly object _Sync = new object();
        private readonly List<KeyValuePair<AuditTrailNotification, string>> _Entries = new List<KeyValuePair<AuditTrailNotification, string>>();
        private readonly List<bool> _Online = new List<bool>();

        public void Notify(FdtList<AuditTrailNotification> auditTrailNotifications, string description, bool isOnlineNotification)
        {
            lock (_Sync)
            {
                foreach (var notification in auditTrailNotifications)
                {
                    _Entries.Add(new KeyValuePair<AuditTrailNotification, string>(notification, description));
                    _Online.Add(isOnlineNotification);
                }
            }
        }

        /// <summary>The entries written so far, oldest first, each with the description of its notification.</summary>
        public IList<KeyValuePair<AuditTrailNotification, string>> Entries
        {
            get { lock (_Sync) { return _Entries.ToList(); } }
        }

        /// <summary>For each entry of Entries, whether it was written while online.</summary>
        public IList<bool> Online
        {
            get { lock (_Sync) { return _Online.ToList(); } }
        }
    }
}
