/*
 * Wraps a UI advance-function request in a verification-tool DTM request, passing it to the
 * AdvFuncDtmRequestMessage base, optionally with an invoke id. The DataContract and KnownType
 * attributes let the data contract serializer handle it alongside the related request message
 * types.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using UIDataTypes = Welbetor.IA.AdvanceFunction.UI.DataTypes;
using MessageContract = Welbetor.IA.Device.AdvFunc.Datatypes.Message;

namespace Welbetor.IA.Dtm.VerificationTool.Datatypes
{
    [DataContract]
    [KnownType(typeof(MessageContract::AdvFuncRequestMessage))]
    [KnownType(typeof(UIDataTypes::AdvanceFunctionRequestMessage))]
    [KnownType(typeof(global::Welbetor.IA.VerificationTool.Datatypes.Messages.VerificationToolRequestMessage))]
    [KnownType(typeof(MessageContract::AdvFuncRequestMessage))]
    [KnownType(typeof(AdvFuncDtmRequestMessage))]
    public class VerificationToolDtmRequestMessage : AdvFuncDtmRequestMessage
    {
        public VerificationToolDtmRequestMessage(UIDataTypes.AdvanceFunctionRequestMessage message)
            : base(message)
        {
        }

        public VerificationToolDtmRequestMessage(Guid invokeId, UIDataTypes.AdvanceFunctionRequestMessage message)
            : base(invokeId, message)
        {
            // Runs after the base constructor, so Message ends up holding this message whatever
            // the base did with it.
            this.Message = message;
        }
    }
}
