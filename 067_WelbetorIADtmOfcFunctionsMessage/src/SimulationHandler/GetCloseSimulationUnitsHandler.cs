/*
 * Answers GetCloseSimulationUnitsRequestMessage with the three unit codes found in the write list
 * for the request id, without reading from or writing to the device. Other requests pass along the
 * chain, or null is returned at the tail.
 */
using System;
using System.Linq;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;
using Welbetor.IA.Ofc.Datatypes.Messages;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.SimulationHandler
{
    public class GetCloseSimulationUnitsHandler : RequestHandler
    {
        public GetCloseSimulationUnitsHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }

        public override OfcResponseMessage ProcessDtmMessage(OfcRequestMessage requestMessage)
        {
            var getCloseSimulationUnitsRequestMessage = requestMessage as GetCloseSimulationUnitsRequestMessage;

            if (getCloseSimulationUnitsRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }
            
            // Positions 1, 3 and 5 of this list are the same unit slots that OpenSimulationHandler
            // fills with differential pressure, static pressure and external temperature units.
            var writeResponseInfo = this.OfcFunctionAdaptor.GetWriteRequestInfo(getCloseSimulationUnitsRequestMessage.RequestId).ToList();

            // Each unit value is converted to UInt16 first and then widened, so anything outside 0
            // to 65535 throws OverflowException. For example, a stored 7 becomes 7, but 70000
            // throws.
            var getCloseSimulationUnitsResponseMessage = new GetCloseSimulationUnitsResponseMessage
            {
                CurrentUnitInfo = new CurrentUnitInformation
                {
                    DifferentialPressureUnit = Convert.ToUInt32(Convert.ToUInt16(writeResponseInfo[1].Value.Value, System.Globalization.CultureInfo.InvariantCulture)),
                    StaticPressureUnit = Convert.ToUInt32(Convert.ToUInt16(writeResponseInfo[3].Value.Value, System.Globalization.CultureInfo.InvariantCulture)),
                    ExternalTemperatureUnit = Convert.ToUInt32(Convert.ToUInt16(writeResponseInfo[5].Value.Value, System.Globalization.CultureInfo.InvariantCulture)),
                }
            };
            return getCloseSimulationUnitsResponseMessage;
        }
    }
}
