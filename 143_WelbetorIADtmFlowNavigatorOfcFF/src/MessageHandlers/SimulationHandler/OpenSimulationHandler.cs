using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.SimulationHandler
{
    /// <summary>
    /// Handler for open simulation message
    /// </summary>
    public class OpenSimulationHandler : RequestHandler
    {
        /// <summary>
        /// Mode and simulation bytes are written as single-byte binary values.
        /// </summary>
        const byte OOS = 0x01;
        const byte AUTO = 0x10;
        const byte SIMULATION_ON = 0x0F;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ofcFunctionAdaptor"></param>
        public OpenSimulationHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }

        /// <summary>
        /// Process the openSimulation request from DTMComonent
        /// </summary>
        /// <param name="requestMessage"></param>
        /// <returns></returns>
        public override OfcResponseMessage ProcessDtmMessage(OfcRequestMessage requestMessage)
        {
            // Any other request type is passed to the successor; with no successor the chain ends
            // and null is returned.
            var openSimulationRequestMessage = requestMessage as OpenSimulationRequestMessage;
            if (openSimulationRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                //Deafult return value
                return null;
            }

            /* 
             * Actual processing work done here  
             * Basic flow is the below.
             * 1. Getting the request information if the argument of method does not contain the RequestInfo
             * 2. do calculation if you need 
             * 3. Communication Read and/or Communication Write if you need
             * 4. return response message
             */
            var writeRequestInfos = OfcFunctionAdaptor.GetWriteRequestInfo(openSimulationRequestMessage.RequestId);

            // The nine entries are filled by position, so their order must match the order the
            // write request info is defined for this request id; fewer than nine entries makes the
            // indexing below throw.
            var requestInfo = new List<WriteRequestInfo>(writeRequestInfos);
            // Taking the block out of service comes first so the simulated values and units below
            // are accepted before simulation is switched on.
            requestInfo[0].Value = new BinaryByteArrayValue(new byte[] { OOS });

            requestInfo[1].Value.Value = openSimulationRequestMessage.SimulateInfo.DifferentialPressure;
            requestInfo[2].Value.Value = openSimulationRequestMessage.SimulateInfo.StaticPressure;
            requestInfo[3].Value.Value = openSimulationRequestMessage.SimulateInfo.ExternalTemperature;
            // Simulation is switched on only after the three simulated values are written, and the
            // units follow it.
            requestInfo[4].Value = new BinaryByteArrayValue(new byte[] { SIMULATION_ON });
            requestInfo[5].Value.Value = openSimulationRequestMessage.SimulateInfo.DifferentialPressureUnit;
            requestInfo[6].Value.Value = openSimulationRequestMessage.SimulateInfo.StaticPressureUnit;
            requestInfo[7].Value.Value = openSimulationRequestMessage.SimulateInfo.ExternalTemperatureUnit;
            // The last write returns the block to automatic, so the device leaves out of service
            // once the sequence completes.
            requestInfo[8].Value = new BinaryByteArrayValue(new byte[] { AUTO });

            // The response wraps the write results as a list, one entry per write request info.
            return new OpenSimulationResponseMessage(OfcFunctionAdaptor.BeginWrite(requestInfo, null, null, null).ToList());
        }
    }
}
