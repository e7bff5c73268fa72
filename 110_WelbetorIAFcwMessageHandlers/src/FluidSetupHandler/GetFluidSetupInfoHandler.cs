using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.FluidSetupHandler
{
    /// <summary>
    /// Returns the engine's current fluid setup to the UI.
    /// </summary>
    public class GetFluidSetupInfoHandler : RequestHandler
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fcwCalculations">IFcwCalculations</param>
        /// <param name="iFcwExternalMessageHandler">IFcwExternalMessageHandler</param>
        public GetFluidSetupInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) :
            base(fcwCalculations, iFcwExternalMessageHandler)
        {
            // Do Nothing
        }
        #endregion

        #region Methods

        /// <summary>
        /// Method to process the incoming GetFluidSetupInfoRequestMessage
        /// </summary>
        /// <param name="requestMessage">FcwRequestMessage</param>
        /// <returns>Return GetFluidSetupInfoResponseMessage if the request message is of type GetFluidSetupInfoRequestMessage,
        /// Otherwise pass successive request to next handler.</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var getFluidSetupInfoRequestMessage = requestMessage as GetFluidSetupInfoRequestMessage;

            // Any other message type goes down the chain. Null means no handler took it.
            if (getFluidSetupInfoRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // The request carries no data, so the engine's stored state alone decides the result.
            Welbetor.IA.Fcw.Calculations.Datatypes.FluidSetupInformation fluidSetupInformationCalculationsDatatype = FcwCalculations.GetFluidSetupInfo();

            // Returned as received from the engine, with no check for null.
            return new GetFluidSetupInfoResponseMessage(fluidSetupInformationCalculationsDatatype);
        }
        #endregion
    }
}
