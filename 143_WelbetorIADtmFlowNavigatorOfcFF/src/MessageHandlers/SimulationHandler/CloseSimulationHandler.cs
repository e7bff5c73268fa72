namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.SimulationHandler
{
    using System.Collections.Generic;
    using System.Linq;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
    using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;
    using Welbetor.IA.Ofc.Common.Utility;
    using DataType = Welbetor.IA.Ofc.Datatypes;
    using OfcMessages = Welbetor.IA.Ofc.Datatypes.Messages;

    /// <summary>
    /// A request handler class to handle CloseSimulationRequestMessage from OFC UI.
    /// </summary>  
    public class CloseSimulationHandler : RequestHandler
    { 
        #region private constant        
        /// <summary>
        /// Number constant for OOS
        /// </summary>
        private const byte OOS = 1;      

        /// <summary>
        /// Number constant for AUTO
        /// </summary>
        private const byte AUTO = 16;

        /// <summary>
        /// Number constant for simulation OFF
        /// </summary>
        private const byte SIMULATION_OFF = 0;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CloseSimulationHandler" /> class.
        /// </summary>
        /// <param name="ofcFunctionAdaptor">instance of OFC FunctionAdaptor class</param>
        public CloseSimulationHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }
        #endregion

        #region public method               
        /// <summary>
        /// A method that uses to process the OFC Message and return the response OFC message.
        /// </summary>
        /// <param name="requestMessage">Request Message</param>
        /// <returns> Returns OFC response Message</returns>
        public override DataType::Messages.OfcResponseMessage ProcessDtmMessage(DataType::Messages.OfcRequestMessage requestMessage)
        {
           // Requests that are not close-simulation requests go down the chain, and the tail
           // returns null.
           DataType::Messages.CloseSimulationRequestMessage closeSimulationRequestMessage = requestMessage as DataType::Messages.CloseSimulationRequestMessage;            
            if (closeSimulationRequestMessage == null)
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

            // This needs six write entries for the RequestId, in this order: mode, simulation,
            // differential pressure unit, static pressure unit, external temperature unit, mode.
            // Fewer entries throw.
            List<WriteRequestInfo> writeRequestInfos = this.OfcFunctionAdaptor.GetWriteRequestInfo(closeSimulationRequestMessage.RequestId).ToList();
            writeRequestInfos[0].Value = new BinaryByteArrayValue(new byte[] { OOS });
            writeRequestInfos[1].Value = new BinaryByteArrayValue(new byte[] { SIMULATION_OFF });       
            // The three unit entries are updated in place on their existing Value objects, not
            // replaced. Those values must already be non-null, or a NullReferenceException is
            // thrown. SimulateInfo must also be non-null.
            writeRequestInfos[2].Value.Value = closeSimulationRequestMessage.SimulateInfo.DifferentialPressureUnit;
            writeRequestInfos[3].Value.Value = closeSimulationRequestMessage.SimulateInfo.StaticPressureUnit;
            writeRequestInfos[4].Value.Value = closeSimulationRequestMessage.SimulateInfo.ExternalTemperatureUnit;
            // The mode is restored to AUTO only after the units have been written, with the block
            // out of service in between.
            writeRequestInfos[5].Value = new BinaryByteArrayValue(new byte[] { AUTO });
                   
            return new OfcMessages.CloseSimulationResponseMessage(this.OfcFunctionAdaptor.BeginWrite(writeRequestInfos, null, null, null).ToList());
           }
        #endregion
    }
}
