using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.BaseMessage;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message
{
    /// <summary>
    /// Define ConcentrationDtmRequestMessage request object
    /// </summary>
    [KnownType(typeof(RcctBaseRequestMessage))]
    [DataContract]
    public class ConcentrationDtmRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Gets or sets the value of Rcctbase request message
        /// </summary>
        [DataMember(IsRequired = true)]
        public RcctBaseRequestMessage RcctBaseRequestMessage { get; private set; }

        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="invokeId">Message unique id</param>
        /// <param name="rcctBaseRequestMessage">Rcctbase request message</param>
        public ConcentrationDtmRequestMessage(Guid invokeId, RcctBaseRequestMessage rcctBaseRequestMessage)
            : base(invokeId)
        {
            // The inner message is marked IsRequired, so serializing this wrapper with a null
            // inner request fails rather than sending an empty member.
            this.RcctBaseRequestMessage = rcctBaseRequestMessage;
        }
    }
}
