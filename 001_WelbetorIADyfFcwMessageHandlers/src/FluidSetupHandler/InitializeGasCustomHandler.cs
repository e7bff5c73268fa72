/*
 * Handles the request that initializes a custom gas. The fluid setup from the message is handed to
 * the calculation layer's InitializeGasCustom, and an empty response is returned afterwards. Other
 * request types are delegated to the successor, and the result is null if none is linked. No
 * result of the calculation is inspected or reported.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.FluidSetupHandler
{
    public class InitializeGasCustomHandler : RequestHandler
    {
        public InitializeGasCustomHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            InitializeGasCustomRequestMessage initializeGasCustomRequestMessage = requestMessage as InitializeGasCustomRequestMessage;

            if (initializeGasCustomRequestMessage == null)
            {
                return Successor != null ? Successor.ProcessDtmMessage(requestMessage) : null;
            }

            FcwCalculations.InitializeGasCustom(initializeGasCustomRequestMessage.FluidSetupInfo);

            return new InitializeGasCustomResponseMessage();
        }
    }
}
