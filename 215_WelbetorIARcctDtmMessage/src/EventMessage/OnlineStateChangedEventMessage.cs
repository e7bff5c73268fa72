using Fdt.Dtm;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.EventMessage
{
    /// <summary>
    /// Define OnlineStateChanged event object
    /// </summary>
    [DataContract]
    public class OnlineStateChangedEventMessage : DtmEventMessage
    {
        /// <summary>
        /// Gets whether the DTM device is online or offline
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsOnline { get; private set; }

        /// <summary>
        /// Initializes a new OnlineStateChangedEventMessage instance by DtmEvent
        /// </summary>
        /// <param name="isOnline">the online state of DTM. true-online;false-offline</param>
        public OnlineStateChangedEventMessage(bool isOnline)
        {
            // IsOnline is IsRequired, so a payload missing this member fails to deserialize
            // instead of defaulting to offline.
            this.IsOnline = isOnline;
        }
    }
}
