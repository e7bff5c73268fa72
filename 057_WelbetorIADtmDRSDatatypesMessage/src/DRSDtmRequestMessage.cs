/*
 * Wraps an advance-function request in a data-contract message for serialized transfer, handing
 * the invoke id to the base class.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;


namespace Welbetor.IA.Dtm.DRS.Datatypes.Messages
{
    /// <summary>
    /// KnownType lets the data-contract serializer accept a DRSRequestMessage instance in
    /// RequestMessage, whose declared type is the broader request type.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Welbetor.IA.DRS.Datatypes.Messages.DRSRequestMessage))]
    public class DRSDtmRequestMessage:AdvancedFunctionDtmRequestMessage
    {
        public DRSDtmRequestMessage(Guid invokeId, AdvanceFunctionRequestMessage requestMessage)
            :base(invokeId)
        {
            this.RequestMessage = requestMessage;
        }

        /// <summary>
        /// IsRequired makes deserialization fail when incoming data lacks this member.
        /// </summary>
        [DataMember(IsRequired = true)]
        public AdvanceFunctionRequestMessage RequestMessage { get; set; }
    }
}
