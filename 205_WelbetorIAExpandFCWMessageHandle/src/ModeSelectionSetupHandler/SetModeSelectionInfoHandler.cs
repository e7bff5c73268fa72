/*
 * Handles set-mode-selection requests by passing the message's mode-selection info to the shared
 * calculations object and replying with an empty response message. Any other request goes to the
 * successor, or yields null when there is none.
 */
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using SetModeSelectionInfoRequestMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.SetModeSelectionInfoRequestMessage;
using SetModeSelectionInfoResponseMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.SetModeSelectionInfoResponseMessage;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;
using Welbetor.IA.Fcw.Calculations.Interfaces;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.ModeSelectionSetupHandler
{
    public class SetModeSelectionInfoHandler : RequestHandler
    {
        public SetModeSelectionInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            SetModeSelectionInfoRequestMessage message = requestMessage as SetModeSelectionInfoRequestMessage;
            if (message != null)
            {
                // The info is passed exactly as received, null included; if SetModeSelectionInfo
                // throws, the exception propagates and no response is built.
                this.FcwCalculations.SetModeSelectionInfo(message.ModeSelectionInfo);
                // The reply carries no data, so receiving it only shows that the call above
                // returned.
                return new SetModeSelectionInfoResponseMessage();
            }
            else
            {
                return base.Successor == null ? null : base.Successor.ProcessDtmMessage(requestMessage);
            }
        }

    }
}
