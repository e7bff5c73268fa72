/*
 * Answers GetStaticPressureRequestMessage with a response whose Append flag is set, without
 * touching the device. Any other request is forwarded to the successor, or null is returned at the
 * end of the chain.
 */
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.ActionHandler
{
    public class GetStaticPressureHandler : RequestHandler
    {
        /// <summary>
        /// This is shared across calls: every matching request returns this same instance with
        /// Append already true.
        /// </summary>
        private readonly GetStaticPressureResponseMessage getStaticPressureResponseMessage = new GetStaticPressureResponseMessage();

        public GetStaticPressureHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }

        public override OfcResponseMessage ProcessDtmMessage(OfcRequestMessage requestMessage)
        {
            var getStaticPressureRequestMessage = requestMessage as GetStaticPressureRequestMessage;

            if (getStaticPressureRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            getStaticPressureResponseMessage.Append = true;
            return getStaticPressureResponseMessage;
        }
    }
}
