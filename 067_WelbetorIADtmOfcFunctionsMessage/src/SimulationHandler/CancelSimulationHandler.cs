/*
 * Handles CancelSimulationRequestMessage by writing the request's three simulated values through
 * the adaptor. The write results are returned inside a CancelSimulationResponseMessage, and other
 * requests go to the successor.
 */
using System.Linq;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.SimulationHandler
{
    public class CancelSimulationHandler : RequestHandler
    {
        public CancelSimulationHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }

        public override OfcResponseMessage ProcessDtmMessage(OfcRequestMessage requestMessage)
        {
            var cancelSimulationRequestMessage = requestMessage as CancelSimulationRequestMessage;

            if (cancelSimulationRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            // The write list fetched for the request id is read by position. Only entries 2, 4 and
            // 6 are overwritten, so entry 0 and the unit entries 1, 3 and 5 keep the values the
            // list came with.
            var writeRequestInfo = this.OfcFunctionAdaptor
                .GetWriteRequestInfo(cancelSimulationRequestMessage.RequestId).ToList();
            writeRequestInfo[2].Value.Value = cancelSimulationRequestMessage.SimulateInfo.DifferentialPressure;
            writeRequestInfo[4].Value.Value = cancelSimulationRequestMessage.SimulateInfo.StaticPressure;
            writeRequestInfo[6].Value.Value = cancelSimulationRequestMessage.SimulateInfo.ExternalTemperature;

            return new CancelSimulationResponseMessage(this.OfcFunctionAdaptor.BeginWrite(writeRequestInfo, null, null, null).ToList());
        }
    }
}
