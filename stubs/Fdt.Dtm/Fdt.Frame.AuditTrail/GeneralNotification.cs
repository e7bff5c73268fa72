// Stand-in for the FDT 2 standard library type Fdt.Frame.AuditTrail.GeneralNotification: an audit trail entry that is a plain text.
using System.Runtime.Serialization;

namespace Fdt.Frame.AuditTrail
{
    [DataContract]
    public class GeneralNotification : AuditTrailNotification
    {
        public GeneralNotification(string text)
        {
            Text = text;
        }

        [DataMember]
        public string Text { get; set; }
    }
}
