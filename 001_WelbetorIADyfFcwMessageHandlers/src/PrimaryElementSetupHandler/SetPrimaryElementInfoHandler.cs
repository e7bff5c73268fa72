/*
 * Stores primary element information carried by a request into the calculations object, as one
 * link in a chain of request handlers. Messages of any other type go to the successor, or yield
 * null at the end of the chain.
 */
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.PrimaryElementSetupHandler
{
    public class SetPrimaryElementInfoHandler : RequestHandler
    {

        public SetPrimaryElementInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            SetPrimaryElementInfoRequestMessage concreteMessage = requestMessage as SetPrimaryElementInfoRequestMessage;
            if (concreteMessage == null)
            {
                if (Successor != null)
                    return Successor.ProcessDtmMessage(requestMessage);
                else
                    return null;
            }

            // The message's PrimaryElementInfo is handed over as it is. The empty response is
            // built only after this call returns, so it confirms the call did not throw.
            FcwCalculations.SetPrimaryElementInfo(concreteMessage.PrimaryElementInfo);

            return new SetPrimaryElementInfoResponseMessage();
        }
    }
}
