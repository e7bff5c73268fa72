namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.SimulationHandler
{
    using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
    using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;

    /// <summary>
    /// A request handler class to handle GetCloseSimulationUnitsRequestMessage from OFC UI
    /// </summary>
    public class GetCloseSimulationUnitsHandler : RequestHandler
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GetCloseSimulationUnitsHandler" /> class.
        /// </summary>
        /// <param name="ofcFunctionAdaptor">instance of OFC FunctionAdaptor class</param>
        public GetCloseSimulationUnitsHandler(IOfcFunctionAdaptor ofcFunctionAdaptor) 
            : base(ofcFunctionAdaptor)
        {
        }
        #endregion

        #region public Method

        /// <summary>
        /// A method that uses to process the OFC Message and return the response OFC message.
        /// </summary>
        /// <param name="requestMessage">Request Message</param>
        /// <returns> Returns OFC response Message</returns>
        public override Welbetor.IA.Ofc.Datatypes.Messages.OfcResponseMessage ProcessDtmMessage(Welbetor.IA.Ofc.Datatypes.Messages.OfcRequestMessage requestMessage)
        {
            // Other request types are forwarded down the chain, and the tail returns null.
            Welbetor.IA.Ofc.Datatypes.Messages.GetCloseSimulationUnitsRequestMessage closeSimulationMessage =
               requestMessage as Welbetor.IA.Ofc.Datatypes.Messages.GetCloseSimulationUnitsRequestMessage;
            if (closeSimulationMessage == null)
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

            // A new empty response is created on each call. No device data is read here, so the
            // units it reports are the type's defaults.
            Welbetor.IA.Ofc.Datatypes.Messages.GetCloseSimulationUnitsResponseMessage getCloseSimulationUnitsResponseMessage =
                new Welbetor.IA.Ofc.Datatypes.Messages.GetCloseSimulationUnitsResponseMessage();
            
            return getCloseSimulationUnitsResponseMessage;
        }
        #endregion
    }
}
