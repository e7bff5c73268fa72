/*
 * Wraps an advanced-function request, together with the invoke id passed to the base constructor,
 * as a DTM request message for data-contract serialization.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DRS.Service.Datatypes.Messages;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.DRS.Service.Datatypes.Messages
{
    /// <summary>
    /// KnownType lets the serializer accept a DRSServiceRequestMessage where the declared
    /// AdvanceFunctionRequestMessage type appears.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DRSServiceRequestMessage))]
    public class DRSServiceDtmRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        public DRSServiceDtmRequestMessage(Guid invokeId, AdvanceFunctionRequestMessage requestMessage) : base(invokeId)
        {
            RequestMessage = requestMessage;
        }

        /// <summary>
        /// IsRequired makes deserialization fail when this member is absent.
        /// </summary>
        [DataMember(IsRequired = true)]
        public AdvanceFunctionRequestMessage RequestMessage { get; set; }
    }
}
