/*
 * Answers a request for primary element setup information as one link in a chain of request
 * handlers. A message of the matching type is served by reading the data from the calculations
 * object and wrapping it in a response message. Any other message is passed on to the successor.
 */
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.PrimaryElementSetupHandler
{
    public class GetPrimaryElementSetupInfoHandler : RequestHandler
    {
        
        public GetPrimaryElementSetupInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            GetPrimaryElementSetupInfoRequestMessage concreteMessage = requestMessage as GetPrimaryElementSetupInfoRequestMessage;
            // The as cast also gives null for a null requestMessage, so that is forwarded too.
            // With no successor the chain ends here and an unmatched request yields null, so
            // callers must expect null.
            if (concreteMessage == null)
            {
                if (Successor != null)
                    return Successor.ProcessDtmMessage(requestMessage);
                else
                    return null;
            }

            PrimaryElementSetupInformation primaryElementSetupInfo =  FcwCalculations.GetPrimaryElementSetupInfo();

            return new GetPrimaryElementSetupInfoResponseMessage(primaryElementSetupInfo);
        }
    }
}
