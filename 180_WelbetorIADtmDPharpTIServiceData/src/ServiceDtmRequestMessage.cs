/*
 * Wraps an advanced-function request as a DTM request message for data contract serialization,
 * with or without an invoke id.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DPharpTI.Service.Datatypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.DPharpTI.Service.Datatypes
{
    /// <summary>
    /// KnownType lets the serializer accept these listed message types where base message types are
    /// declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ServiceRequestMessage))]
    [KnownType(typeof(AdvanceFunctionRequestMessage))]
    [KnownType(typeof(AdvFuncDtmRequestMessage))]
    [KnownType(typeof(AdvFuncRequestMessage))]
    public class ServiceDtmRequestMessage : AdvFuncDtmRequestMessage
    {
        public ServiceDtmRequestMessage(AdvanceFunctionRequestMessage message)
            : base(message)
        {

        }

        public ServiceDtmRequestMessage(
            Guid invokeId,
            AdvanceFunctionRequestMessage message)
            : base(invokeId, message)
        {
            // Runs after the base constructor, so Message always holds this argument, whatever the
            // base stored.
            base.Message = message;
        }
    }
}
