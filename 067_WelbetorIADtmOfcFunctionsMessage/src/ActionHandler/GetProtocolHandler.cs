/*
 * Answers GetProtocolRequestMessage with HART as the target protocol and never reads the device.
 * Other requests pass to the successor, and null is returned when there is none.
 */
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;
using Welbetor.IA.Ofc.Datatypes;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.ActionHandler
{
    public class GetProtocolHandler : RequestHandler
    {
        /// <summary>
        /// One response instance is kept for the handler's lifetime, so every matching request gets
        /// this same object back.
        /// </summary>
        private readonly GetProtocolResponseMessage getProtocolResponseMessage = new GetProtocolResponseMessage();

        public GetProtocolHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }

        public override OfcResponseMessage ProcessDtmMessage(OfcRequestMessage requestMessage)
        {
            var getProtocolRequestMessage = requestMessage as GetProtocolRequestMessage;

            if (getProtocolRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            getProtocolResponseMessage.TargetProtocol = ProtocolType.HART;
            return getProtocolResponseMessage;
        }
    }
}
