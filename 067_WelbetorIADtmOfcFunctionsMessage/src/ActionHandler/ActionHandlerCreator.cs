/*
 * Builds the action part of the handler chain, in the order absolute, static pressure, then
 * protocol. Its head is linked after any earlier tail and returned. LastHandler holds the protocol
 * handler, so the next creator can append after it.
 */
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.ActionHandler
{
    public class ActionHandlerCreator : OfcHandlerCreator
    {
        public ActionHandlerCreator()
        {
        }

        public override RequestHandler GetMessageHandler(RequestHandler lastHandler, IOfcFunctionAdaptor ofcFunctionAdaptor)
        {
            var getAbsoluteHandler = new GetAbsoluteHandler(ofcFunctionAdaptor);

            // A null lastHandler means this part starts a new chain and is not linked to anything.
            lastHandler?.SetSuccessor(getAbsoluteHandler);

            var getStaticPressureHandler = new GetStaticPressureHandler(ofcFunctionAdaptor);
            getAbsoluteHandler.SetSuccessor(getStaticPressureHandler);

            var getProtocolHandler = new GetProtocolHandler(ofcFunctionAdaptor);
            getStaticPressureHandler.SetSuccessor(getProtocolHandler);
            LastHandler = getProtocolHandler;
            return getAbsoluteHandler;
        }
    }
}
