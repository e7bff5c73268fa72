/*
 * Handles CloseSimulationRequestMessage like a cancel. It fetches the write list for the request
 * id, puts the three simulated values into it, sends it, and returns the write results in a
 * CloseSimulationResponseMessage. Other requests are forwarded, or null is returned at the tail.
 */
using System.Linq;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.SimulationHandler
{
    public class CloseSimulationHandler : RequestHandler
    {
        public CloseSimulationHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }

        public override OfcResponseMessage ProcessDtmMessage(OfcRequestMessage requestMessage)
        {
            var closeSimulationMessage = requestMessage as CloseSimulationRequestMessage;

            if (closeSimulationMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            var writeRequestInfo = this.OfcFunctionAdaptor.GetWriteRequestInfo(closeSimulationMessage.RequestId).ToList();
            // Positions 2, 4 and 6 hold differential pressure, static pressure and external
            // temperature. The unit positions between them are left as fetched.
            writeRequestInfo[2].Value.Value = closeSimulationMessage.SimulateInfo.DifferentialPressure;
            writeRequestInfo[4].Value.Value = closeSimulationMessage.SimulateInfo.StaticPressure;
            writeRequestInfo[6].Value.Value = closeSimulationMessage.SimulateInfo.ExternalTemperature;

            return new CloseSimulationResponseMessage(this.OfcFunctionAdaptor.BeginWrite(writeRequestInfo, null, null, null).ToList());
        }
    }
}
