/*
 * Requests event status for one event type and a list of parameters, kept in private backing
 * fields behind read-write properties that the data contract serializes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.EventManagement.Request
{
    /// <summary>
    /// Represents request message for EventStatus command
    /// </summary>
    [DataContract]
    public sealed class EventStatusRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Leaves the event type at its enum default and the parameter list null; both can be set
        /// through the properties later.
        /// </summary>
        public EventStatusRequestMessage(Guid invokeId)
            : base(invokeId)
        {

        }
        /// <summary>
        /// Stores the caller's list reference as given, so later changes to that list show up in
        /// this message.
        /// </summary>
        public EventStatusRequestMessage(Guid invokeId, EventType eventType,List<RCCTEventParametersInfo> parameterList)
            : base(invokeId)
        {
            this.eventType = eventType;
            this.parameterList = parameterList;
        }
        private EventType eventType;
        private List<RCCTEventParametersInfo> parameterList;
        /// <summary>
        /// Gets the parameter list to be retreived
        /// </summary>
        [DataMember]
        public List<RCCTEventParametersInfo> ParameterList
        {
            get { return parameterList; }
            set { parameterList = value; }
        }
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
