/*
 * Wraps an advanced-function request in a serializable message built on a base request type that
 * is given an invoke id. The KnownType attributes let the serializer accept ServiceRequestMessage
 * as well as the declared type in Message.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages;

namespace Welbetor.IA.Dtm.EJX910.Service.Datatypes.Messages
{
    [DataContract]
    [KnownType(typeof(AdvanceFunctionRequestMessage))]
    [KnownType(typeof(ServiceRequestMessage))]
    public class AdvancedFunctionDtmRequestMessage : Welbetor.IA.Dtm.AdvanceFunction.DataTypes.AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Creates a new Guid as the invoke id, so every message built here gets its own id.
        /// </summary>
        public AdvancedFunctionDtmRequestMessage(AdvanceFunctionRequestMessage message)
            : base(Guid.NewGuid())
        {
            this.Message = message;
        }

        /// <summary>
        /// Uses the invoke id passed in by the caller instead of creating one.
        /// </summary>
        public AdvancedFunctionDtmRequestMessage(Guid invokeId, AdvanceFunctionRequestMessage message):base(invokeId)
        {
            this.Message = message;
        }

        /// <summary>
        /// Deserialization fails if the Message element is absent.
        /// </summary>
        [DataMember(IsRequired = true)]
        public AdvanceFunctionRequestMessage Message
        {
            get;
            set;
        }
    }
}
