using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;


namespace Welbetor.IA.Fcw.MessageHandlers.FluidSetupHandler
{   
    /// <summary>
    /// Stores the fluid setup edited in the UI into the engine.
    /// </summary>
    public class SetFluidSetupInfoHandler : RequestHandler
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fcwCalculations">IFcwCalculations</param>
        /// <param name="iFcwExternalMessageHandler">IFcwExternalMessageHandler</param>
        public SetFluidSetupInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) : base(fcwCalculations, iFcwExternalMessageHandler)
        {
            // Do Nothing
        }

        /// <summary>
        /// Method to process the incoming SetFluidSetupInfoRequestMessage
        /// </summary>
        /// <param name="requestMessage">FcwRequestMessage</param>
        /// <returns>Return FcwResponseMessage if the request message is of type SetFluidSetupInfoRequestMessage,
        /// Otherwise pass successive request to next handler.</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var getFluidSetupInfoRequestMessage = requestMessage as SetFluidSetupInfoRequestMessage;

            // Forwarded when the message is of another type. Null means the chain ended unmatched.
            if (getFluidSetupInfoRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // Nothing is checked or caught here. Exceptions from the engine reach the caller.
            FcwCalculations.SetFluidSetupInfo(getFluidSetupInfoRequestMessage.FluidSetupInfo);

            // An empty response that only acknowledges the call.
            return new SetFluidSetupInfoResponseMessage();
        }
    }
}
