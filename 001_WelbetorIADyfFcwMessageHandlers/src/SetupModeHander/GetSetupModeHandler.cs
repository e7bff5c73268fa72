/*
 * Serves a request for setup mode information as one link in a chain of request handlers. It reads
 * the data from the calculations object and wraps it in a response. Requests of other types go to
 * the successor, and null comes back when there is no successor.
 */
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.SetupModeHander
{
    public class GetSetupModeHandler:RequestHandler
    {
        public GetSetupModeHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            :base(fcwCalculations, iFcwExternalMessageHandler)
        {        
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            GetSetupModeInfoRequestMessage concreteMessage = requestMessage as GetSetupModeInfoRequestMessage;
            // The as cast also yields null for a null requestMessage, so that too is forwarded
            // rather than handled here.
            if (concreteMessage == null)
            {
                if (Successor != null)
                    return Successor.ProcessDtmMessage(requestMessage);
                else
                    return null;
            }

            SetupModeInformation setupModeInfo = FcwCalculations.GetSetupModeInfo();

            return new GetSetupModeInfoResponseMessage(setupModeInfo);
        }
    }
}
