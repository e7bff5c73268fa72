/*
 * Answers a get-gas-expansion-setup request with the setup read from the calculation object
 * through IFcwCalculations2. Any other message goes to the successor, or yields null when there is
 * none.
 */
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.FlowCoefficientAndGasExpansionSetupHandler
{
    public class GetGasExpansionSetupInfoHandler : RequestHandler
    {
        public GetGasExpansionSetupInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            if (requestMessage is GetGasExpansionSetupInfoRequestMessage)
            {
                // The as cast is used unchecked, so this relies on the calculation object
                // implementing IFcwCalculations2.
                return new GetGasExpansionSetupInfoResponseMessage((FcwCalculations as IFcwCalculations2).GetGasExpansionSetupInfo());
            }
            return Successor?.ProcessDtmMessage(requestMessage);
        }
    }
}
