/*
 * Passes the fluid setup from an isentropic-value and reference-density initialization request to
 * the matching calculation method, then acknowledges with an empty response message. As a chain
 * link, it hands any other request type to its successor and returns null when the chain ends
 * here. The response carries no data, so a caller learns only that the call returned without
 * throwing.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.FluidSetupHandler
{
    public class InitializeIsentropicValAndRefDensValueHandler : RequestHandler
    {
        public InitializeIsentropicValAndRefDensValueHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            InitializeIsentropicValAndRefDensValueRequestMessage initializeIsentropicValueRequestMessage = requestMessage as InitializeIsentropicValAndRefDensValueRequestMessage;

            if (initializeIsentropicValueRequestMessage == null)
            {
                return Successor != null ? Successor.ProcessDtmMessage(requestMessage) : null;
            }

            FcwCalculations.InitializeIsentropicValAndRefDensValue(initializeIsentropicValueRequestMessage.FluidSetupInfo);

            return new InitializeIsentropicValAndRefDensValueResponseMessage();
        }
    }
}
