/*
 * Builds a three-handler chain: absolute, then static pressure, then protocol. Each handler
 * answers the request type it recognizes and passes any other request to its successor. The head
 * is linked after an earlier chain's last handler, and LastHandler keeps the tail so the next
 * creator can append after it.
 */
namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.ActionHandler
{
    using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
    using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;

    /// <summary>
    /// Action Handler Creator class
    /// </summary>
    public class ActionHandlerCreator : OfcHandlerCreator
    {
        #region public Method
        /// <summary>
        /// Method to Get Message Handler
        /// </summary>
        /// <param name="lastHandler">Last Handler</param>
        /// <param name="ofcFunctionAdaptor">instance of OFC FunctionAdaptor class</param>
        /// <returns>RequestHandler</returns>
        public override RequestHandler GetMessageHandler(RequestHandler lastHandler, IOfcFunctionAdaptor ofcFunctionAdaptor)
        {
            GetAbsoluteHandler getAbsoluteHandler = new GetAbsoluteHandler(ofcFunctionAdaptor);
            // With no earlier chain, this head starts a new chain.
            if (lastHandler != null)
            {
                lastHandler.SetSuccessor(getAbsoluteHandler);
            }

            GetStaticPressureHandler getStaticPressureHandler = new GetStaticPressureHandler(ofcFunctionAdaptor);
            getAbsoluteHandler.SetSuccessor(getStaticPressureHandler);

            GetProtocolHandler getProtocolHandler = new GetProtocolHandler(ofcFunctionAdaptor);
            getStaticPressureHandler.SetSuccessor(getProtocolHandler);

            // A request no later handler matches ends at this tail and gets null.
            this.LastHandler = getProtocolHandler;
            return getAbsoluteHandler;
        }
       #endregion
    }
}
