using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.FluidSetupHandler
{
    /// <summary>
    /// Passes the fluid setup to the engine to initialize a custom gas.
    /// </summary>
    public class InitializeGasCustomHandler : RequestHandler
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fcwCalculations">IFcwCalculations</param>
        /// <param name="iFcwExternalMessageHandler">IFcwExternalMessageHandler</param>
        public InitializeGasCustomHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) : base(fcwCalculations, iFcwExternalMessageHandler)
        {
            // Do Nothing
        }

        /// <summary>
        /// Method to process the incoming InitializeGasCustomRequestMessage
        /// </summary>
        /// <param name="requestMessage">FcwRequestMessage</param>
        /// <returns>
        /// Returns InitializeGasCustomResponseMessage For success case.
        /// Otherwise pass successive request to next handler.
        /// </returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var getInitializeGasCustomRequestMessage = requestMessage as InitializeGasCustomRequestMessage;

            // Not this handler's type, so it is forwarded. Null is returned when no successor
            // exists.
            if (getInitializeGasCustomRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // No error handling here. Exceptions from the engine reach the caller.
            FcwCalculations.InitializeGasCustom(getInitializeGasCustomRequestMessage.FluidSetupInfo);

            // An empty reply that only marks the call as done.
            return new InitializeGasCustomResponseMessage();            
        }
    }
}
