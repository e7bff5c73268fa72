using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using System;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct.Common.Interfaces;
using Welbetor.IA.Rcct4.Dtm.Ui.Concentration.UiFunction;
using Welbetor.IA.Rcct4.Dtm.Ui.Concentration.UiHandler;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Concentration.ViewModel
{
    /// <summary>
    /// Provides functions to operate advanced concentration data.
    /// </summary>
    class AdvancedConcentrationViewModel : ConcentrationViewModelBase, IConcentrationFunction
    {
        /// <summary>
        /// Contains user interface function component.
        /// </summary>
        IUserInterfaceFunctionComponent dtmFunctionComponent;

        /// <summary>
        /// Contains advanced function provider.
        /// </summary>
        IFunctionProvider advancedFunctionProvider;

        /// <summary>
        /// Contains UI handler which will handle UI related response message.
        /// </summary>
        BaseUiHandler uiHandler;

        /// <summary>
        /// Gets UiHandler object which will handle UI related response message.
        /// </summary>
        private BaseUiHandler UiHandler
        {
            get
            {
                // The chain is created lazily on the first ProcessMessage call.
                if (uiHandler == null)
                {
                    //Get Ui handler
                    uiHandler = GetHandlers();
                    // The handler chain gets DtmInfo once, when it is built; it is not refreshed
                    // afterwards.
                    uiHandler.DtmInfo = DtmInfo;
                }
                return uiHandler;
            }
        }

        /// <summary>
        /// Gets advanced function provider.
        /// </summary>
        public IFunctionProvider AdvancedFunctionProvider
        {
            get
            {
                return advancedFunctionProvider;
            }
        }

        /// <summary>
        /// Initializes an instance of AdvancedConcentrationViewModel
        /// </summary>
        /// <param name="dtmFunctionComponent">User interface function component which contains user interface services.</param>
        internal AdvancedConcentrationViewModel(IUserInterfaceFunctionComponent dtmFunctionComponent)
            : base(dtmFunctionComponent)
        {
            this.dtmFunctionComponent = dtmFunctionComponent;
        }

        /// <summary>
        /// Sets concentration handler which initializes standard and advanced processors.
        /// </summary>
        /// <param name="concentrationHandler"> Concentration handler object.</param>
        public void SetConcentrationHandler(IConcentrationHandler concentrationHandler)
        {
            this.ConcentrationHandler = concentrationHandler;
            // The handler keeps a back reference to this view model as its concentration function.
            ConcentrationHandler.ConcentrationFunction = this;
            // Throws if GetDeviceRevision returns null, when no revision mapping matches the
            // device type.
            ConcentrationHandler.Revision = GetDeviceRevision().Name;
            this.advancedFunctionProvider = concentrationHandler.FunctionProvider;
        }

        /// <summary>
        /// Gets the UI handlers.
        /// </summary>
        private BaseUiHandler GetHandlers()
        {
            //Create handler chain to handle different UI process requests.
            GetSetInfoUiHandler getSetInfoUiHandler = new GetSetInfoUiHandler(dtmFunctionComponent);
            CalculationUiHandler calculationUiHandler = new CalculationUiHandler(dtmFunctionComponent);
            // Requests pass along the chain in this order: get/set info, calculation, advanced
            // download, online state; only the download link differs from the standard screen.
            getSetInfoUiHandler.SetSuccessor(calculationUiHandler);

            AdvancedDownloadUiHandler advancedDownloadUiHandler = new AdvancedDownloadUiHandler(dtmFunctionComponent);
            calculationUiHandler.SetSuccessor(advancedDownloadUiHandler);

            DtmOnlineStateUiHandler dtmOnlineStateUiHandler = new DtmOnlineStateUiHandler(dtmFunctionComponent);
            // Online state ends the chain; no successor is set for it.
            advancedDownloadUiHandler.SetSuccessor(dtmOnlineStateUiHandler);

            // The head of the chain is returned so every request starts at the get/set info
            // handler.
            return getSetInfoUiHandler;
        }

        /// <summary>
        /// Provides access to concentration data.
        /// </summary>
        public IConcentrationHandler ConcentrationHandler { get; set; }

        /// <summary>
        /// Sends process request message.
        /// </summary>
        /// <param name="rcctRequestMessage">Request message.</param>
        /// <param name="callback">Callback process of action to process the response message.</param>
        public void ProcessMessage(RcctBaseRequestMessage rcctRequestMessage, Action<RcctBaseResponseMessage> callback = null)
        {
            // The callback is optional and is handed to the chain as given, even when null.
            UiHandler.ProcessMessage(rcctRequestMessage, callback);
        }
    }
}
