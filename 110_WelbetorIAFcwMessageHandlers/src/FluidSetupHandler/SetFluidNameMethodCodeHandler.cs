using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;


namespace Welbetor.IA.Fcw.MessageHandlers.FluidSetupHandler
{
    
    /// <summary>
    /// Turns a fluid name into its method code through the engine and returns that code to the UI.
    /// </summary>
    public class SetFluidNameMethodCodeHandler : RequestHandler
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fcwCalculations">IFcwCalculations</param>
        /// <param name="iFcwExternalMessageHandler">IFcwExternalMessageHandler</param>
        public SetFluidNameMethodCodeHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) : base(fcwCalculations, iFcwExternalMessageHandler)
        {
            // Do Nothing
        }

        /// <summary>
        /// Method to process the incoming SetFluidNameMethodCodeRequestMessage
        /// </summary>
        /// <param name="requestMessage">FcwRequestMessage</param>
        /// <returns>Return SetFluidNameMethodCodeResponseMessage if the request message is of type SetFluidNameMethodCodeRequestMessage,
        /// Otherwise pass successive request to next handler.</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var getSetFluidNameMethodCodeRequestMessage = requestMessage as SetFluidNameMethodCodeRequestMessage;

            // Other types go to the successor. Null is returned at the end of the chain.
            if (getSetFluidNameMethodCodeRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // 0 is what the UI receives if the engine leaves the ref value unchanged.
            int fluidNameMethodCode = 0;
            // The engine's return value, if any, is discarded, so the UI cannot tell a failure
            // from a code of 0.
            FcwCalculations.SetFluidNameMethodCode(getSetFluidNameMethodCodeRequestMessage.FluidName, ref fluidNameMethodCode);
            return new SetFluidNameMethodCodeResponseMessage(fluidNameMethodCode); 
        }
    }
}
