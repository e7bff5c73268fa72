/*
 * Wraps advance-function request and response messages in DTM-level maintenance message types that
 * the data contract serializer can carry. Requests are built from a request message, optionally
 * with a Guid invoke id. Responses are built from a response message, or with none.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.Datatypes
{
    using Welbetor.IA.AdvanceFunction.UI;
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
    using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
    using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Every message type this request may carry must be listed here. Otherwise the data contract
    /// serializer fails when it meets that type through a base-typed member.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AdvFuncRequestMessage))]
    [KnownType(typeof(AdvanceFunctionRequestMessage))]
    [KnownType(typeof(MaintanenceRequestMessage))]
    [KnownType(typeof(Welbetor.IA.Device.AdvFunc.Datatypes.Message.AdvFuncRequestMessage))]
    [KnownType(typeof(Welbetor.IA.Dtm.Device.AdvFunc.Datatypes.AdvFuncDtmRequestMessage))]
    public class MaintenanceDtmRequestMessage : AdvFuncDtmRequestMessage
    {
        public MaintenanceDtmRequestMessage(AdvanceFunctionRequestMessage message)
           : base(message)
        {
        }

        public MaintenanceDtmRequestMessage(Guid invokeId, AdvanceFunctionRequestMessage message)
            : base(invokeId, message)
        {
            this.Message = message;
        }
    }

    [DataContract]
    [KnownType(typeof(AdvFuncResponseMessage))]
    [KnownType(typeof(AdvanceFunctionResponseMessage))]
    [KnownType(typeof(MaintanenceResponseMessage))]
    [KnownType(typeof(Welbetor.IA.Device.AdvFunc.Datatypes.Message.AdvFuncResponseMessage))]
    [KnownType(typeof(Welbetor.IA.Dtm.Device.AdvFunc.Datatypes.AdvFuncDtmResponseMessage))]
    public class MaintenanceDtmResponseMessage:AdvFuncDtmResponseMessage
    {
        /// <summary>
        /// Builds a response without wrapping any response message.
        /// </summary>
        public MaintenanceDtmResponseMessage():base()
        {
        }

        public MaintenanceDtmResponseMessage(AdvanceFunctionResponseMessage message)
            :base(message)
        {
        }
    }
}
