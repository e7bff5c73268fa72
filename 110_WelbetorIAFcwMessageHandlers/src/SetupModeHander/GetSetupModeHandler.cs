/*
 * Returns the current setup mode information from the calculations object for a matching request,
 * and hands any other request to its successor, with null meaning the chain ran out.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Calculations.Datatypes;

namespace Welbetor.IA.Fcw.MessageHandlers.SetupModeHander
{
    public class GetSetupModeHandler : FcwMessageHandler.RequestHandler
    {
        public GetSetupModeHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) 
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override Datatypes.Messages.FcwResponseMessage ProcessDtmMessage(Datatypes.Messages.FcwRequestMessage requestMessage)
        {
            var request = requestMessage as GetSetupModeInfoRequestMessage;
            if (request == null)
            {
                return Successor == null ? null : Successor.ProcessDtmMessage(requestMessage);
            }
            var setupModeInformation = FcwCalculations.GetSetupModeInfo();
            // Only the request's type matters, and the response wraps whatever the calculations
            // object returns.
            return new GetSetupModeInfoResponseMessage(setupModeInformation);
        }
    }
}
