namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.ActionHandler
{
    using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
    using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;
    using DataType = Welbetor.IA.Ofc.Datatypes;
    
    /// <summary>
    /// A request handler class to handle GetProtocolRequestMessage from OFC UI
    /// </summary>
    public class GetProtocolHandler : RequestHandler
    {
        /// <summary>
        /// variable for getProtocolResponseMessage Object
        /// </summary>
        private DataType::Messages.GetProtocolResponseMessage getProtocolResponseMessage = new DataType::Messages.GetProtocolResponseMessage();
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GetProtocolHandler" /> class.
        /// </summary>
        /// <param name="ofcFunctionAdaptor">instance of OFC FunctionAdaptor class</param>
        public GetProtocolHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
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
            // A request that is not a protocol request is passed down the chain. At the tail this
            // returns null.
            DataType::Messages.GetProtocolRequestMessage getProtocolRequestMessage = requestMessage as DataType::Messages.GetProtocolRequestMessage;
            
            if (getProtocolRequestMessage == null)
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

            // The protocol is always reported as FF. One shared response object is reused and
            // returned on every call.
            this.getProtocolResponseMessage.TargetProtocol = DataType.ProtocolType.FF;
            return this.getProtocolResponseMessage;
        }
        #endregion
    }
}
