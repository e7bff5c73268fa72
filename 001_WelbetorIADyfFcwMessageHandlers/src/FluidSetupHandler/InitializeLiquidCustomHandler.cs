/*
 * Routes a custom-liquid initialization request to the calculation layer with the message's fluid
 * setup, and replies with an empty response once InitializeLiquidCustom returns. Messages of other
 * types are passed down the handler chain, which yields null if there is no successor. The handler
 * keeps no state between calls.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.FluidSetupHandler
{
    public class InitializeLiquidCustomHandler : RequestHandler
    {
        public InitializeLiquidCustomHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            InitializeLiquidCustomRequestMessage initializeLiquidCustomRequestMessage = requestMessage as InitializeLiquidCustomRequestMessage;

            if (initializeLiquidCustomRequestMessage == null)
            {
                return Successor != null ? Successor.ProcessDtmMessage(requestMessage) : null;
            }

            FcwCalculations.InitializeLiquidCustom(initializeLiquidCustomRequestMessage.FluidSetupInfo);

            return new InitializeLiquidCustomResponseMessage();
        }
    }
}
