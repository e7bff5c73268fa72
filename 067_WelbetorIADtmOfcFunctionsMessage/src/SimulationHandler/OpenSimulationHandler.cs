/*
 * Starts a simulation. For OpenSimulationRequestMessage it fills the write list for the request id
 * with three simulated values and their units, sends the list through BeginWrite, and returns the
 * results in an OpenSimulationResponseMessage. Any other request is forwarded to the successor, or
 * null is returned at the tail.
 */
using System.Linq;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.SimulationHandler
{
    public class OpenSimulationHandler : RequestHandler
    {
        public OpenSimulationHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }

        public override OfcResponseMessage ProcessDtmMessage(OfcRequestMessage requestMessage)
        {
            var openSimulationMessage = requestMessage as OpenSimulationRequestMessage;

            if (openSimulationMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            // The layout is positional: positions 1, 3 and 5 take the units, and 2, 4 and 6 take
            // the values that follow them. The order is differential pressure, static pressure,
            // external temperature, and position 0 is left untouched.
            var writeRequestInfo = this.OfcFunctionAdaptor.GetWriteRequestInfo(openSimulationMessage.RequestId).ToList();
            writeRequestInfo[1].Value.Value = openSimulationMessage.SimulateInfo.DifferentialPressureUnit;
            writeRequestInfo[2].Value.Value = openSimulationMessage.SimulateInfo.DifferentialPressure;
            writeRequestInfo[3].Value.Value = openSimulationMessage.SimulateInfo.StaticPressureUnit;
            writeRequestInfo[4].Value.Value = openSimulationMessage.SimulateInfo.StaticPressure;
            writeRequestInfo[5].Value.Value = openSimulationMessage.SimulateInfo.ExternalTemperatureUnit;
            writeRequestInfo[6].Value.Value = openSimulationMessage.SimulateInfo.ExternalTemperature;

            return new OpenSimulationResponseMessage(this.OfcFunctionAdaptor.BeginWrite(writeRequestInfo, null, null, null).ToList());
        }
    }
}
