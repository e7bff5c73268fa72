namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.ActionHandler
{
    using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
    using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;
    using DataType = Welbetor.IA.Ofc.Datatypes;
    /// <summary>
    /// A request handler class to handle GetAbsoluteRequestMessage from OFC UI
    /// </summary>   
    public class GetAbsoluteHandler : RequestHandler
    {
        /// <summary>
        /// variable for getAbsoluteResponseMessage Object
        /// </summary>
        private DataType::Messages.GetAbsoluteResponseMessage getAbsoluteResponseMessage = new DataType::Messages.GetAbsoluteResponseMessage();
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GetAbsoluteHandler" /> class.
        /// </summary>
        /// <param name="ofcFunctionAdaptor">instance of OFC FunctionAdaptor class</param>
        public GetAbsoluteHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// A method that uses to process the OFC Message and return the response OFC message.
        /// </summary>
        /// <param name="requestMessage">Request Message</param>
        /// <returns> Returns OFC response Message</returns>
        public override DataType::Messages.OfcResponseMessage ProcessDtmMessage(DataType::Messages.OfcRequestMessage requestMessage)
        {
            // Requests of any other type go to the successor. The chain gives null when no handler
            // matches.
            DataType::Messages.GetAbsoluteRequestMessage getAbsoluteRequestMessage = requestMessage as DataType::Messages.GetAbsoluteRequestMessage;
            if (getAbsoluteRequestMessage == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
                else
                {
                    return null;
                }
            }

            // The same response instance is returned on every call and is never filled in, so
            // callers share one object and get its default values.
            return this.getAbsoluteResponseMessage;
        }     
        #endregion
    }
}
