/*
 * Forwards a custom-fluid density and viscosity initialization request to the calculations layer
 * and acknowledges it with an empty InitializeDensityandViscosityForCustomResponseMessage; any
 * other message goes to the successor, or yields null when there is none.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.FluidSetupHandler
{
    public class InitializeDensityandViscosityForCustomHandler : RequestHandler
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fcwCalculations">IFcwCalculations</param>
        /// <param name="iFcwExternalMessageHandler">IFcwExternalMessageHandler</param>
        public InitializeDensityandViscosityForCustomHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) : base(fcwCalculations, iFcwExternalMessageHandler)
        {
            // Do Nothing
        }

        /// <summary>
        /// Method to process the incoming InitializeDensityandViscosityForCustomRequestMessage
        /// </summary>
        /// <param name="requestMessage">FcwRequestMessage</param>
        /// <returns>
        /// Returns InitializeDensityandViscosityForCustomResponseMessage For success case.
        /// Otherwise pass successive request to next handler.
        /// </returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var getInitializeDensityandViscosityForCustomRequestMessage = requestMessage as InitializeDensityandViscosityForCustomRequestMessage;

            // The downcast doubles as the type test: a null result, which also covers a null
            // request, sends the message down the chain.
            if (getInitializeDensityandViscosityForCustomRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // No result is read back from this call, and an exception it throws is not caught
            // here, so it reaches the caller instead of producing a response.
            FcwCalculations.InitializeDensityandViscosityForCustom(getInitializeDensityandViscosityForCustomRequestMessage.FluidSetupInfo);

            // The acknowledgement is built only after the initialization call has returned
            // normally.
            return new InitializeDensityandViscosityForCustomResponseMessage();
        }
    }
}
