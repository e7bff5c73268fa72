/*
 * Answers a request for primary element setup information as one link in a chain of request
 * handlers: a matching request is served from the calculations object, and any other request is
 * handed to the successor.
 */
using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.Fcw.MessageHandlers.PrimaryElementSetupHandler
{
    public class GetPrimaryElementSetupInfoHandler : FcwMessageHandler.RequestHandler
    {
        public GetPrimaryElementSetupInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) 
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override Datatypes.Messages.FcwResponseMessage ProcessDtmMessage(Datatypes.Messages.FcwRequestMessage requestMessage)
        {
            // The cast is only a type test, since no member of the request is read before the
            // response is built.
            var request = requestMessage as GetPrimaryElementSetupInfoRequestMessage;
            if (request == null)
            {
                // With no successor the chain ends here, and null tells the caller that no handler
                // took the message.
                return Successor == null ? null : Successor.ProcessDtmMessage(requestMessage);
            }
            var primaryElementSetupInformation = FcwCalculations.GetPrimaryElementSetupInfo();
            return new GetPrimaryElementSetupInfoResponseMessage(primaryElementSetupInformation);
        }
    }
}
