using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;

namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.UnitHandler
{
    /// <summary>
    /// Unit Handler Creator
    /// </summary>
    public class UnitHandlerCreator : OfcHandlerCreator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UnitHandlerCreator()
        {
        }

        /// <summary>
        /// Create the request message handler for unit message.<br/>
        /// Note:The message order and process must follow the below order.
        /// GetUnitsHandler -->GetCurrentUnitsHandler
        /// </summary>
        /// <param name="lastHandler"></param>
        /// <param name="ofcFunctionAdaptor"></param>
        /// <returns></returns>
        public override RequestHandler GetMessageHandler(RequestHandler lastHandler, IOfcFunctionAdaptor ofcFunctionAdaptor)
        {
            var getUnitsHandler = new GetUnitsHandler(ofcFunctionAdaptor);
            if (lastHandler != null)
            {
                // Appending to the previous creator's last handler keeps the earlier handlers
                // ahead of these in the chain.
                lastHandler.SetSuccessor(getUnitsHandler);
            }
            var getCurrentUnitsHandler = new GetCurrentUnitsHandler(ofcFunctionAdaptor);
            getUnitsHandler.SetSuccessor(getCurrentUnitsHandler);
            // The current units handler is recorded as the last one, so a creator built after this
            // attaches its handlers behind it.
            LastHandler = getCurrentUnitsHandler;
            return getUnitsHandler;
        }
    }
}
