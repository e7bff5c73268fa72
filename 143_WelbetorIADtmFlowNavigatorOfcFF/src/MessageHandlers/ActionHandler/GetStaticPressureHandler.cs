namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.ActionHandler
{
    using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
    using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;
    using DataType = Welbetor.IA.Ofc.Datatypes;

    /// <summary>
    /// A request handler class to handle GetStaticPressureRequestMessage from OFC UI
    /// </summary>
    public class GetStaticPressureHandler : RequestHandler
    {
        /// <summary>
        /// variable for getStaticPressureResponseMessage Object
        /// </summary>
        private DataType::Messages.GetStaticPressureResponseMessage getStaticPressureResponseMessage = new DataType::Messages.GetStaticPressureResponseMessage();
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GetStaticPressureHandler" /> class.
        /// </summary>
        /// <param name="ofcFunctionAdaptor">instance of OFC FunctionAdaptor class</param>
        public GetStaticPressureHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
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
            // Other request types go to the successor. A null request also ends up here and is
            // passed on until it reaches null at the tail.
            DataType::Messages.GetStaticPressureRequestMessage getStaticPressureRequestMessage = requestMessage as DataType::Messages.GetStaticPressureRequestMessage;

            if (getStaticPressureRequestMessage == null)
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

            // Append is set to false on every call. The same response instance is returned each
            // time, so callers share it.
            this.getStaticPressureResponseMessage.Append = false;

            return this.getStaticPressureResponseMessage;
        }
        #endregion
    }
}
