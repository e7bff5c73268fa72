/*
 * Answers a get-flow-coefficient-setup request with the setup read from the calculation object
 * through IFcwCalculations2. Every other message is passed to the successor, which yields null if
 * there is none.
 */
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.FlowCoefficientAndGasExpansionSetupHandler
{
    public class GetFlowCoefficientSetupInfoHandler : RequestHandler
    {
        public GetFlowCoefficientSetupInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            if (requestMessage is GetFlowCoefficientSetupInfoRequestMessage)
            {
                // The as cast result is used without a check, so the calculation object must
                // implement IFcwCalculations2 here.
                return new GetFlowCoefficientSetupInfoResponseMessage((FcwCalculations as IFcwCalculations2).GetFlowCoefficientSetupInfo());
            }
            return Successor?.ProcessDtmMessage(requestMessage);
        }
    }
}
