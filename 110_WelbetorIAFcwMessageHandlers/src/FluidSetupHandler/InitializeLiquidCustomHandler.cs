using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.FluidSetupHandler
{
    /// <summary>
    /// Passes the fluid setup to the engine to initialize a custom liquid.
    /// </summary>
    public class InitializeLiquidCustomHandler : RequestHandler
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fcwCalculations">IFcwCalculations</param>
        /// <param name="iFcwExternalMessageHandler">IFcwExternalMessageHandler</param>
        public InitializeLiquidCustomHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) : base(fcwCalculations, iFcwExternalMessageHandler)
        {
            // Do Nothing
        }

        /// <summary>
        /// Method to process the incoming InitializeLiquidCustomRequestMessage
        /// </summary>
        /// <param name="requestMessage">FcwRequestMessage</param>
        /// <returns>
        /// Returns InitializeLiquidCustomResponseMessage For success case.
        /// Otherwise pass successive request to next handler.
        /// </returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var getInitializeLiquidCustomRequestMessage = requestMessage as InitializeLiquidCustomRequestMessage;

            // Forwarded when the type does not match. Null means no handler in the chain took it.
            if (getInitializeLiquidCustomRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // No error handling here. Engine exceptions reach the caller.
            FcwCalculations.InitializeLiquidCustom(getInitializeLiquidCustomRequestMessage.FluidSetupInfo);

            // An empty response meaning the call completed.
            return new InitializeLiquidCustomResponseMessage();
        }
    }
}
