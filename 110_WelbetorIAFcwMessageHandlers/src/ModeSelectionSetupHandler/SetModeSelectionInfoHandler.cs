using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.ModeSelectionSetupHandler
{
    /// <summary>
    /// Class to handle the incoming SetModeSelectionInfoRequestMessage from the UI.
    /// </summary>
    public class SetModeSelectionInfoHandler : RequestHandler
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fcwCalculations">IFcwCalculations</param>
        /// <param name="iFcwExternalMessageHandler">IFcwExternalMessageHandler</param>
        public SetModeSelectionInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
            // Do Nothing
        }

        /// <summary>
        /// Method to process the incoming SetModeSelectionInfoRequestMessage
        /// </summary>
        /// <param name="requestMessage">FcwRequestMessage</param>
        /// <returns>Return FcwResponseMessage if the request message is of type SetModeSelectionInfoRequestMessage,
        /// Otherwise pass successive request to next handler.</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var getModeSelectionInfoRequestMessage = requestMessage as SetModeSelectionInfoRequestMessage;

            // Messages of other types go to the successor. Null is returned when the chain ends.
            if (getModeSelectionInfoRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // No result check or exception handling here. Failures from the engine reach the
            // caller.
            FcwCalculations.SetModeSelectionInfo(getModeSelectionInfoRequestMessage.ModeSelectionInfo);

            // An empty response that confirms the call returned.
            return new SetModeSelectionInfoResponseMessage();
        }
    }
}
