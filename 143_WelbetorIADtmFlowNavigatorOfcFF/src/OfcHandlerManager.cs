/*
 * Builds the chain of OFC message handlers once, during construction, and hands out its entry
 * handler. Four creators run in a fixed order (action, output, simulation, unit), and each is
 * given the shared function adaptor.
 */
namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF
{
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;
    using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
    using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.ActionHandler;
    using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OutputHandler;
    using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.SimulationHandler;
    using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.UnitHandler;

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
        /// Returns the same handler on every call, the one built by the action creator.
        /// </summary>
        public RequestHandler GetMessageHandler()
        {
            return this.requestHandler;
        }

        private void InitializeHandlers()
        {
            ActionHandlerCreator actionHandlerCreator;
            OutputHandlerCreator outputHandlerCreator;
            SimulationHandlerCreator simulationHandlerCreator;
            UnitHandlerCreator unitHandlerCreator;

            actionHandlerCreator = new ActionHandlerCreator();
            // Only this creator's return value is stored; it gets null because nothing comes
            // before it.
            this.requestHandler = actionHandlerCreator.GetMessageHandler(null, this.ofcFunctionAdaptor);

            outputHandlerCreator = new OutputHandlerCreator();
            // Each later creator gets the previous creator's LastHandler and its own return value
            // is discarded, so this call order must be kept for each to receive a handler that is
            // already built.
            outputHandlerCreator.GetMessageHandler(actionHandlerCreator.LastHandler, this.ofcFunctionAdaptor);

            simulationHandlerCreator = new SimulationHandlerCreator();
            simulationHandlerCreator.GetMessageHandler(outputHandlerCreator.LastHandler, this.ofcFunctionAdaptor);

            unitHandlerCreator = new UnitHandlerCreator();
            unitHandlerCreator.GetMessageHandler(simulationHandlerCreator.LastHandler, this.ofcFunctionAdaptor);
        }
    }
}
