/*
 * Applies setup mode information carried by a request to the calculations object, as one link in a
 * chain of request handlers, and confirms with an empty response. Messages of other types are
 * forwarded to the successor, or yield null at the chain's end.
 */
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.SetupModeHander
{
    public class SetSetupModeInfoHandler: RequestHandler
    {
        public SetSetupModeInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            SetSetupModeInfoRequestMessage concreteMessage = requestMessage as SetSetupModeInfoRequestMessage;
            if (concreteMessage == null)
            {
                if (Successor != null)
                    return Successor.ProcessDtmMessage(requestMessage);
                else
                    return null;
            }

            // The response is built only after SetSetupModeInfo returns, so an exception there
            // reaches the caller instead of a reply.
            FcwCalculations.SetSetupModeInfo(concreteMessage.SetupModeInfo);

            return new SetSetupModeInfoResponseMessage();
        }
    }
}
