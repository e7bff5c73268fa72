/*
 * Carries an OfcRequestMessage as a data contract member of an advanced-function DTM request,
 * tagged with the invoke id passed to the base constructor.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Ofc.Functions.Datatypes.Messages {
    [DataContract]
    [KnownType(typeof(OfcRequestMessage))]
    public class OfcDtmRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Deserialization fails when this member is absent from the incoming data.
        /// </summary>
        [DataMember(IsRequired = true)]
        public OfcRequestMessage OfcRequestMessage { get; set;}
        
        public OfcDtmRequestMessage(Guid invokeId, OfcRequestMessage ofcRequestMessage) : base(invokeId)
        {
            OfcRequestMessage = ofcRequestMessage;
        }
    }
}
