/*
 * Builds the one request chain that answers UI messages and hands out its head. Parts are appended
 * in a fixed order: action, output, simulation, unit. Each creator receives the previous creator's
 * LastHandler and links its own first handler to it. A request therefore tries the handlers in
 * that order until one matches.
 */
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.ActionHandler;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OutputHandler;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.SimulationHandler;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.UnitHandler;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers
{
    public class OfcHandlerManager
    {
        private IOfcFunctionAdaptor ofcFunctionAdaptor;

        private RequestHandler requestHandler;

        public OfcHandlerManager(IOfcFunctionAdaptor ofcFunctionAdaptor)
        {
            this.ofcFunctionAdaptor = ofcFunctionAdaptor;
            InitializeHandlers();
        }

        /// <summary>
        /// Returns the head built once in the constructor, so every caller shares the same chain.
        /// </summary>
        public RequestHandler LoadMessageHandler()
        {
            return requestHandler;
        }

        private void InitializeHandlers()
        {
            ActionHandlerCreator actionHandlerCreator = new ActionHandlerCreator();
            requestHandler = actionHandlerCreator.GetMessageHandler(null, ofcFunctionAdaptor);

            OutputHandlerCreator outputHandlerCreator = new OutputHandlerCreator();
            // The heads of later parts need not be kept, because linking them to the previous tail
            // already makes them reachable from requestHandler.
            outputHandlerCreator.GetMessageHandler(actionHandlerCreator.LastHandler, ofcFunctionAdaptor);

            SimulationHandlerCreator simulationHandlerCreator = new SimulationHandlerCreator();
            simulationHandlerCreator.GetMessageHandler(outputHandlerCreator.LastHandler, ofcFunctionAdaptor);

            UnitHandlerCreator unitHandlerCreator = new UnitHandlerCreator();
            unitHandlerCreator.GetMessageHandler(simulationHandlerCreator.LastHandler, ofcFunctionAdaptor);
        }
    }
}
