using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;

namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.SimulationHandler
{
	/// <summary>
	/// Simulation Handler Creator
	/// </summary>
	public class SimulationHandlerCreator : OfcHandlerCreator
	{
        /// <summary>
        /// Constructor
        /// </summary>
		public SimulationHandlerCreator()
		{
		}

        /// <summary>
        /// Create the request message handler for simulation message.<br/>
        /// Note:The message order and process must follow the below order.
        /// OpenSimulationHandler
        ///          --> CloseSimulationHandler
        ///                        --> GetCloseSimulationUnitsHandler
        ///                            --> CancelSimulationHandler
        /// </summary>
        /// <param name="lastHandler"></param>
        /// <param name="ofcFunctionAdaptor"></param>
        /// <returns></returns>
		public override RequestHandler GetMessageHandler(RequestHandler lastHandler, IOfcFunctionAdaptor ofcFunctionAdaptor)
		{
			var openSimulationHandler = new OpenSimulationHandler(ofcFunctionAdaptor);
			if (lastHandler != null)
			{
				// Linking to the previous creator's last handler joins this group onto the
				// existing chain; with no previous handler, this group starts the chain.
				lastHandler.SetSuccessor(openSimulationHandler);
			}

            var closeSimulationHandler = new CloseSimulationHandler(ofcFunctionAdaptor);
            openSimulationHandler.SetSuccessor(closeSimulationHandler);

            var closeSimulationUnitHandler = new GetCloseSimulationUnitsHandler(ofcFunctionAdaptor);
            closeSimulationHandler.SetSuccessor(closeSimulationUnitHandler);

            var cancelSimulationHandler = new CancelSimulationHandler(ofcFunctionAdaptor);
            closeSimulationUnitHandler.SetSuccessor(cancelSimulationHandler);
            // The cancel handler is recorded as the last handler so the next creator attaches
            // after it.
            LastHandler = cancelSimulationHandler;
            // The head of this group is returned, and a request not matched here walks open,
            // close, close units, then cancel.
            return openSimulationHandler;
		}
	}
}
