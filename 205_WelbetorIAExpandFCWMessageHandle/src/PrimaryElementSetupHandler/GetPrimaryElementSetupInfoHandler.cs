/*
 * Answers primary-element setup info requests with the calculations object's current setup info
 * and forwards every other message to the successor, or returns null at the end of the chain.
 */
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using GetPrimaryElementSetupInfoRequestMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.GetPrimaryElementSetupInfoRequestMessage;
using GetPrimaryElementSetupInfoResponseMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.GetPrimaryElementSetupInfoResponseMessage;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.PrimaryElementSetupHandler
{
    public class GetPrimaryElementSetupInfoHandler : RequestHandler
    {
        public GetPrimaryElementSetupInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            if (requestMessage is GetPrimaryElementSetupInfoRequestMessage)
            {
                // The `as` cast gives a response carrying null if the returned object is not this
                // namespace's PrimaryElementSetupInformation.
                PrimaryElementSetupInformation info = this.FcwCalculations.GetPrimaryElementSetupInfo() as PrimaryElementSetupInformation;
                return new GetPrimaryElementSetupInfoResponseMessage(info);
            }

            return base.Successor == null ? null : base.Successor.ProcessDtmMessage(requestMessage);
        }
    }
}
