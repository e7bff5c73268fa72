/*
 * Applies a set-flow-coefficient-setup request by handing its FlowCoefficientSetupInfo to the
 * calculation object through IFcwCalculations2, then answers with a plain acknowledgement. Other
 * messages go on to the successor.
 */
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.FlowCoefficientAndGasExpansionSetupHandler
{
    public class SetFlowCoefficientSetupInfoHandler : RequestHandler
    {
        public SetFlowCoefficientSetupInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var setFlowCoefficientSetupInfoRequestMessage = requestMessage as SetFlowCoefficientSetupInfoRequestMessage;
            if (setFlowCoefficientSetupInfoRequestMessage != null)
            {
                (FcwCalculations as IFcwCalculations2).SetFlowCoefficientInfo(setFlowCoefficientSetupInfoRequestMessage.FlowCoefficientSetupInfo);
                // The reply is built with no arguments, so an exception from the setter propagates
                // out of this method rather than being reported in the response.
                return new SetFlowCoefficientSetupInfoResponseMessage();
            }
            return Successor?.ProcessDtmMessage(requestMessage);
        }
    }
}
