namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.SimulationHandler
{
    using System.Collections.Generic;
    using System.Linq;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
    using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;
    using DataType = Welbetor.IA.Ofc.Datatypes;
    using OfcMessages = Welbetor.IA.Ofc.Datatypes.Messages;

    /// <summary>
    /// A request handler class to handle CancelSimulationRequestMessage from OFC UI.
    /// </summary> 
    public class CancelSimulationHandler : RequestHandler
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
        /// Initializes a new instance of the <see cref="CancelSimulationHandler" /> class.
        /// </summary>
        /// <param name="ofcFunctionAdaptor">instance of OFC FunctionAdaptor class</param>
        public CancelSimulationHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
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
        public override DataType.Messages.OfcResponseMessage ProcessDtmMessage(DataType.Messages.OfcRequestMessage requestMessage)
        {
            DataType.Messages.CancelSimulationRequestMessage cancelSimulationRequestMessage = requestMessage as DataType.Messages.CancelSimulationRequestMessage;
            if (cancelSimulationRequestMessage == null)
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

            // The write list for this RequestId must hold at least three entries, in this order:
            // mode, simulation, mode. With fewer entries the indexing throws
            // ArgumentOutOfRangeException.
            List<WriteRequestInfo> writeRequestInfos = this.OfcFunctionAdaptor.GetWriteRequestInfo(cancelSimulationRequestMessage.RequestId).ToList();           
            // The block is set out of service first, before simulation is changed.
            writeRequestInfos[0].Value = new BinaryByteArrayValue(new byte[] { OOS });
            // A single SIMULATION_OFF (zero) byte turns simulation off.
            writeRequestInfos[1].Value = new BinaryByteArrayValue(new byte[] { SIMULATION_OFF });      
            // The mode goes back to AUTO last. Reordering these entries changes which parameter
            // gets which value.
            writeRequestInfos[2].Value = new BinaryByteArrayValue(new byte[] { AUTO });

            // All writes go in one BeginWrite call in list order. Its results are copied into the
            // response.
            return new OfcMessages.CancelSimulationResponseMessage(this.OfcFunctionAdaptor.BeginWrite(writeRequestInfos, null, null, null).ToList());
        }          
        #endregion
    }
}
