using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
namespace Welbetor.IA.Rcct.Dtm.Message.EventManagement.Request
{
    /// <summary>
    /// Represents dtm request for EventParameterList command
    /// </summary>
    [DataContract]
    public sealed class EventParameterListRequest : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="invokeId"></param>
        /// <param name="eventType"></param>
        public EventParameterListRequest(Guid invokeId, EventType eventType)
            : base(invokeId)
        {
            // The value is kept in a backing field instead of an auto-property; DataMember is on
            // the property, so the property name is the serialized name.
            this.eventType = eventType;
        }
        private EventType eventType;
        /// <summary>
        /// Gets the event type
        /// </summary>
        [DataMember]
        public EventType EventType
        {
            get { return eventType; }
            set { eventType = value; }
        }
    }
}
