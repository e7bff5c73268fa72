/*
 * Writes the setup mode information from a matching request into the calculations object and
 * answers with an empty confirmation; other request types move on down the chain.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.Fcw.MessageHandlers.SetupModeHander
{
    public class SetSetupModeInfoHandler : FcwMessageHandler.RequestHandler
    {
        public SetSetupModeInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) 
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override Datatypes.Messages.FcwResponseMessage ProcessDtmMessage(Datatypes.Messages.FcwRequestMessage requestMessage)
        {
            var request = requestMessage as SetSetupModeInfoRequestMessage;
            if (request == null)
            {
                return Successor == null ? null : Successor.ProcessDtmMessage(requestMessage);
            }
            // Nothing is checked here, so whatever SetupModeInfo holds, null included, is passed
            // straight to the calculations object.
            FcwCalculations.SetSetupModeInfo(request.SetupModeInfo);
            return new SetSetupModeInfoResponseMessage();
        }
    }
}
