/*
 * Adds the unit part of the chain: GetUnitsHandler, then GetCurrentUnitsHandler. The first is
 * linked after the given tail when there is one and is returned. The second is recorded as
 * LastHandler, so it is the tail of this part.
 */
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.UnitHandler
{
    public class UnitHandlerCreator : OfcHandlerCreator
    {
        public UnitHandlerCreator()
        {
        }

        public override RequestHandler GetMessageHandler(RequestHandler lastHandler, IOfcFunctionAdaptor ofcFunctionAdaptor)
        {
            GetUnitsHandler getUnitsHandler = new GetUnitsHandler(ofcFunctionAdaptor);

            if (lastHandler != null)
            {
                lastHandler.SetSuccessor(getUnitsHandler);
            }

            GetCurrentUnitsHandler getCurrentUnitsHandler = new GetCurrentUnitsHandler(ofcFunctionAdaptor);
            getUnitsHandler.SetSuccessor(getCurrentUnitsHandler);

            LastHandler = getCurrentUnitsHandler;
            return getUnitsHandler;
        }
    }
}
