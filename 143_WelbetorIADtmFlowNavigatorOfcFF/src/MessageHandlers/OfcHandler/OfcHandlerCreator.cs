namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler
{
    using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;

    /// <summary>
    /// Abstract class for OFC Handler Creator
    /// </summary>
    public abstract class OfcHandlerCreator
    {
        #region Public Properties
        /// <summary>
        /// Gets or sets LastHandler (RequestHandler)
        /// </summary>
        public RequestHandler LastHandler { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Method for Get Message Handler
        /// </summary>
        /// <param name="lastHandler">Last Handler</param>
        /// <param name="functionAdaptor">instance of OFC FunctionAdaptor class</param>
        /// <returns>RequestHandler</returns>
        public abstract RequestHandler GetMessageHandler(RequestHandler lastHandler, IOfcFunctionAdaptor functionAdaptor);
        #endregion
    }
}
