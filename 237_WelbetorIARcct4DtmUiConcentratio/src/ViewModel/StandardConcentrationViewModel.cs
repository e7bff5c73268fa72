using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using System;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct.Common.Interfaces;
using Welbetor.IA.Rcct4.Dtm.Ui.Concentration.UiFunction;
using Welbetor.IA.Rcct4.Dtm.Ui.Concentration.UiHandler;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Concentration.ViewModel
{
    /// <summary>
    /// Provides functions to operate standard concentration data.
    /// </summary>
    class StandardConcentrationViewModel : ConcentrationViewModelBase, IConcentrationFunction
    {
        /// <summary>
        /// Contains standard function provider.
        /// </summary>
        IFunctionProvider standardFunctionProvider;

        /// <summary>
        /// Contains user interface function component.
        /// </summary>
        IUserInterfaceFunctionComponent dtmFunctionComponent;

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
                // The chain is built lazily on the first message, so the handlers are created only
                // when needed.
                if (uiHandler == null)
                {
                    //Get Ui handler
                    uiHandler = GetHandlers();
                    // The handler chain gets DtmInfo once, at creation; later changes to the base
                    // class value are not pushed to the chain.
                    uiHandler.DtmInfo = DtmInfo;
                }
                return uiHandler;
            }
        }

        /// <summary>
        /// Gets standard function provider.
        /// </summary>
        public IFunctionProvider StandardFunctionProvider
        {
            get
            {
                return standardFunctionProvider;
            }
        }

        /// <summary>
        /// Initializes an instance of StandardConcentrationViewModel
        /// </summary>
        /// <param name="dtmFunctionComponent">User interface function component which contains user interface services.</param>
        internal StandardConcentrationViewModel(IUserInterfaceFunctionComponent dtmFunctionComponent)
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
            // The handler keeps a back reference to this view model, so it can call into it.
            this.ConcentrationHandler.ConcentrationFunction = this;
            // Throws if GetDeviceRevision returns null, for example when the device type has no
            // revision mapping.
            this.ConcentrationHandler.Revision = GetDeviceRevision().Name;
            this.standardFunctionProvider = concentrationHandler.FunctionProvider;
        }

        /// <summary>
        /// Gets the UI handlers.
        /// </summary>
        private BaseUiHandler GetHandlers()
        {
            //Create handler chain to handle different UI process requests.
            GetSetInfoUiHandler getSetInfoUiHandler = new GetSetInfoUiHandler(dtmFunctionComponent);
            CalculationUiHandler calculationUiHandler = new CalculationUiHandler(dtmFunctionComponent);
            // Requests pass along the chain in this order: get/set info, calculation, standard
            // download, online state; the order decides which handler sees a request first.
            getSetInfoUiHandler.SetSuccessor(calculationUiHandler);

            StandardDownloadUiHandler standardDownloadUiHandler = new StandardDownloadUiHandler(dtmFunctionComponent);
            calculationUiHandler.SetSuccessor(standardDownloadUiHandler);

            DtmOnlineStateUiHandler dtmOnlineStateUiHandler = new DtmOnlineStateUiHandler(dtmFunctionComponent);
            // Online state is the last link; it is given no successor here.
            standardDownloadUiHandler.SetSuccessor(dtmOnlineStateUiHandler);

            // The head of the chain is returned so every request enters at the get/set info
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
            // The callback is optional and is passed to the chain unchanged, including when it is
            // null.
            UiHandler.ProcessMessage(rcctRequestMessage, callback);
        }
    }
}
