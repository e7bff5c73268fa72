/*
 * Wraps a function request as a DTM request message and pairs it with a Guid that identifies the
 * invocation. The KnownType attribute lets the data contract serializer handle the base request
 * type.
 */
using System;
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    [KnownType(typeof(AdvancedFunctionRequestMessage))]
    public class AdvancedFunctionDtmRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Required in the contract, so serialized data without an InvokeId fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid InvokeId { get;  private set; }

        [DataMember(IsRequired = false)]
        public AdvancedFunctionRequestMessage AdvanceFunctionRequestMessage { get; set; }

        /// <summary>
        /// Leaves the function request null, which the optional data member allows.
        /// </summary>
        public AdvancedFunctionDtmRequestMessage(Guid invokeId) : this(invokeId, null)
        {
            
        }

        public AdvancedFunctionDtmRequestMessage(Guid invokeId, AdvancedFunctionRequestMessage advanceFunctionRequestMessage)
        {
            InvokeId = invokeId;
            AdvanceFunctionRequestMessage = advanceFunctionRequestMessage;
        }
    }
}
