namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OutputHandler
{
    using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
    using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;

    /// <summary>
    /// Class for Get Output
    /// </summary> 
    public class OutputHandlerCreator : OfcHandlerCreator
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="OutputHandlerCreator" /> class.
        /// </summary>
        public OutputHandlerCreator()
        {           
        }
        #endregion

        #region public method
        /// <summary>
        /// Method for get message handler
        /// </summary>
        /// <param name="lastHandler">Last Handler</param>
        /// <param name="ofcFunctionAdaptor">instance of OFC FunctionAdaptor class</param>
        /// <returns>RequestHandler</returns>       
        public override RequestHandler GetMessageHandler(RequestHandler lastHandler, IOfcFunctionAdaptor ofcFunctionAdaptor)
        {
            // A single handler makes the whole segment, so it is both the head that is returned
            // and the tail that is stored.
            GetOutputHandler getOutputHandler = new GetOutputHandler(ofcFunctionAdaptor);
            if (lastHandler != null)
            {
                lastHandler.SetSuccessor(getOutputHandler);
            }           

            // Later creators attach after this handler through LastHandler, so this assignment
            // keeps the chain growing in order.
            this.LastHandler = getOutputHandler;
            return getOutputHandler;         
        }
        #endregion
    }
}
