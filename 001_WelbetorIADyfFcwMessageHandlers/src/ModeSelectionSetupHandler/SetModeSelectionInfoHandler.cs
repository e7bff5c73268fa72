using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.FlowConfigurationMode;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.ModeSelectionSetupHandler
{
    /// <summary>
    /// Class used to process SetModeSelectionInfo message from DYF.
    /// </summary>
    public class SetModeSelectionInfoHandler : RequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetModeSelectionInfoHandler"/> class.
        /// </summary>
        /// <param name="fcwCalculations">FCW calculation.</param>
        /// <param name="iFcwExternalMessageHandler">Sends and receives messages from DYF interface.</param>
        public SetModeSelectionInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        /// <summary>
        /// Handles the request message from DYF host adapter and return response.
        /// </summary>
        /// <param name="requestMessage">DYF host adapter message.</param>
        /// <returns>
        /// Response message of <see cref="FcwResponseMessage" />.
        /// </returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            SetModeSelectionInfoRequestMessage setModeSelectionInfoRequestMessage = requestMessage as SetModeSelectionInfoRequestMessage;

            // Only SetModeSelectionInfo requests are handled here. Any other request goes down the
            // chain.
            if (setModeSelectionInfoRequestMessage == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            ModeSelectionInformation modeSelectionInfo = this.ConvertModeSelectionInfo(setModeSelectionInfoRequestMessage.ModeSelectionInfo);
            // The selection goes to the calculation engine only. Nothing is written to the device
            // here.
            this.FcwCalculations.SetModeSelectionInfo(modeSelectionInfo);

            // The response is empty and returned whatever the engine did with the selection.
            SetModeSelectionInfoResponseMessage responseMessage = new SetModeSelectionInfoResponseMessage();

            return responseMessage;
        }

        /// <summary>
        /// Converts the mode selection information.
        /// </summary>
        /// <param name="modeSelectionInfo">Mode selection information.</param>
        /// <returns>Mode selection information.</returns>
        private ModeSelectionInformation ConvertModeSelectionInfo(ModeSelectionInfo modeSelectionInfo)
        {
            ModeSelectionInformation info = new ModeSelectionInformation();
            info.DYF_ArithType = modeSelectionInfo.ArithmeticType;

            // With no selected unit the field keeps its default in the new object, so the stored
            // unit is not carried over.
            if (modeSelectionInfo.VolumetricFlow.SelectedUnit != null)
            {
                // The Index is cast to int to match the engine's field type.
                info.DYF_VolumetricFlowUnit = (int)modeSelectionInfo.VolumetricFlow.SelectedUnit.Index;
            }

            if (modeSelectionInfo.OutputRange.SelectedUnit != null)
            {
                info.DYF_OutRangeUnit = (int)modeSelectionInfo.OutputRange.SelectedUnit.Index;
            }

            return info;
        }
    }
}
