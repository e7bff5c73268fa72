/*
 * Adds the simulation part of the chain: open, close, close-units, then cancel. The open handler
 * is linked after the given tail when there is one and is returned as the head. The cancel handler
 * becomes LastHandler for the next creator.
 */
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.SimulationHandler
{
    public class SimulationHandlerCreator : OfcHandlerCreator
    {
        public SimulationHandlerCreator()
        {
        }

        public override RequestHandler GetMessageHandler(RequestHandler lastHandler, IOfcFunctionAdaptor ofcFunctionAdaptor)
        {
            OpenSimulationHandler openSimulationHandler = new OpenSimulationHandler(ofcFunctionAdaptor);
            // With a null lastHandler the part starts unlinked, and the caller must keep the
            // returned head to reach it.
            if (lastHandler != null)
            {
                lastHandler.SetSuccessor(openSimulationHandler);
            }

            CloseSimulationHandler closeSimulationHandler = new CloseSimulationHandler(ofcFunctionAdaptor);
            openSimulationHandler.SetSuccessor(closeSimulationHandler);

            GetCloseSimulationUnitsHandler getCloseSimulationUnitsHandler = new GetCloseSimulationUnitsHandler(ofcFunctionAdaptor);
            closeSimulationHandler.SetSuccessor(getCloseSimulationUnitsHandler);

            CancelSimulationHandler cancelSimulationHandler = new CancelSimulationHandler(ofcFunctionAdaptor);
            getCloseSimulationUnitsHandler.SetSuccessor(cancelSimulationHandler);
            LastHandler = cancelSimulationHandler;
            return openSimulationHandler;
        }
    }
}
