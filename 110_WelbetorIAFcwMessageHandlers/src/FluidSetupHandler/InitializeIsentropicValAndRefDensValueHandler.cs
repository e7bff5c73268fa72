/*
 * Passes the fluid setup info of an isentropic value and reference density initialization request
 * to the calculations layer, then replies with an empty
 * InitializeIsentropicValAndRefDensValueResponseMessage; messages of other types move on to the
 * successor handler.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.FluidSetupHandler
{
    public class InitializeIsentropicValAndRefDensValueHandler : RequestHandler
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fcwCalculations">IFcwCalculations</param>
        /// <param name="iFcwExternalMessageHandler">IFcwExternalMessageHandler</param>
        public InitializeIsentropicValAndRefDensValueHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) : base(fcwCalculations, iFcwExternalMessageHandler)
        {
            // Do Nothing
        }

        /// <summary>
        /// Method to process the incoming InitializeIsentropicValAndRefDensValueRequestMessage
        /// </summary>
        /// <param name="requestMessage">FcwRequestMessage</param>
        /// <returns>
        /// Returns InitializeIsentropicValAndRefDensValueResponseMessage For success case.
        /// Otherwise pass successive request to next handler.
        /// </returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var getInitializeIsentropicValAndRefDensValueRequestMessage = requestMessage as InitializeIsentropicValAndRefDensValueRequestMessage;

            if (getInitializeIsentropicValAndRefDensValueRequestMessage == null)
            {
                // Not this handler's message: it goes to the next handler, and null comes back
                // only when this handler is the chain's tail.
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // The calculation returns nothing and no exception is caught, so a failure surfaces as
            // an exception to the caller, not as a failed response.
            FcwCalculations.InitializeIsentropicValAndRefDensValue(getInitializeIsentropicValAndRefDensValueRequestMessage.FluidSetupInfo);

            return new InitializeIsentropicValAndRefDensValueResponseMessage();
        }
    }
}
