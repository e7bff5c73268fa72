/*
 * Handles set-primary-element requests by passing the message's primary element info to the shared
 * calculations object and replying with an empty response message. Any other request goes to the
 * successor, or yields null when there is none.
 */
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using SetPrimaryElementInfoRequestMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.SetPrimaryElementInfoRequestMessage;
using SetPrimaryElementInfoResponseMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.SetPrimaryElementInfoResponseMessage;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;
using Welbetor.IA.Fcw.Calculations.Interfaces;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.PrimaryElementSetupHandler
{
    public class SetPrimaryElementInfoHandler : RequestHandler
    {
        public SetPrimaryElementInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            SetPrimaryElementInfoRequestMessage message = requestMessage as SetPrimaryElementInfoRequestMessage;
            if (message != null)
            {
                // The info is passed exactly as received; an exception from SetPrimaryElementInfo
                // propagates and no response is built.
                this.FcwCalculations.SetPrimaryElementInfo(message.PrimaryElementInfo);
                return new SetPrimaryElementInfoResponseMessage();
            }
            else
            {
                // Unmatched messages continue down the chain; at the tail the result is null.
                return base.Successor == null ? null : base.Successor.ProcessDtmMessage(requestMessage);
            }
        }
    }
}
