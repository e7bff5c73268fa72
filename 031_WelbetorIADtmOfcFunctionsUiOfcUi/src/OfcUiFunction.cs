using System;
using System.Windows;
using System.Windows.Controls;
using Fdt;
using Fdt.Deployment;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Ui;
using Welbetor.IA.Dtm.LicenseManagement.Interface;
using Welbetor.IA.Dtm.LicenseManagement.Overview;
using Welbetor.IA.Dtm.Ofc.Functions.Datatypes.Messages;
using Welbetor.IA.Ofc.Common.Utility;
using Welbetor.IA.Ofc.Datatypes.Actions;
using Welbetor.IA.Ofc.Datatypes.Messages;
using Welbetor.IA.Ofc.Interfaces;

namespace Welbetor.IA.Dtm.Ofc.Functions.Ui.OfcUiFunction {

    [DtmUserInterfaceFunctionControlAttribute(UiControlType.Native, IsModal = false)]
    [DtmUserInterfaceFunctionAttribute(20006)]
    public class OfcUiFunction : IUserInterfaceFunction, IUiDataAccessProxyAgent, IOfcUiFunction {

        #region Attributes

        private IUiUserControlAgent uiUserControlAgent;
        private IFunctionProvider functionProvider;
        private IUserInterfaceFunctionComponent uiFunctionComponent;

        #endregion

        #region Properties

        /// <summary>
        /// Get/Set DTM system GUI label.
        /// </summary>
        public string DtmSystemGuiLabel { get; set; }

        /// <summary>
        /// Get operational mode supported by function.
        /// </summary>
        public UiOperationMode OperationMode { get { return UiOperationMode.SingleObservation; } }

        #endregion

        #region Constructors

        /// <summary>
        /// Initialize OfcUiFunction.
        /// </summary>
        public OfcUiFunction() {
            // The agent is fetched before the resolve handler below is added, so its loading does
            // not rely on that handler.
            uiUserControlAgent = GetUiUserControlAgent();
            // The handler is added once for each instance and never removed in the shown code, so
            // each new instance adds it to the domain again.
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyUtil.OnAssemblyResolve;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A method for closing function, the asynchronous version.
        /// </summary>
        /// <param name="progress">progress callback</param>
        /// <param name="callback">called when operation is complete </param>
        /// <param name="asyncState">user object that defines asynchronous operation</param>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState) {
            var op = new DtmOperation("BeginClose", context => {
                //Before close operation completes, unregister the event in case the User Interface Function hangs.
                if (functionProvider != null) {
                    // The handler is removed only when a provider was loaded, because
                    // CreateControl may never have been called.
                    functionProvider.OnFunctionChanged -= functionProvider_OnFunctionChanged;
                }

            }, callback, asyncState);

            // The event is removed here, before the operation starts, while the provider handler
            // is removed inside the operation itself.
            uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= OnDtmSpecificEventOccured;

            uiFunctionComponent.DtmOperation.Start(op, DtmOperationExecutionType.SimulateThreadPoolOperation);

            return op;
        }

        /// <summary>
        /// Initialize a DTM User Interface Function instance. Shall be called by DTM HOST.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">DtmUserInterfaceFunctionComponent instance.</param>
        /// <param name="progress">progress callback</param>
        /// <param name="callback">called when operation is complete </param>
        /// <param name="asyncState">user object that defines asynchronous operation</param>
        public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent,
            ProgressCallback progress, AsyncCallback callback, object asyncState) {
            // The component is stored before the operation starts because the operation body and
            // every later member read it.
            uiFunctionComponent = userInterfaceFunctionComponent;

            var op = new DtmOperation("BeginInitialize", context => {
                // The event subscription runs inside the host operation, so it is in place only
                // after the operation completes, and it is undone in BeginClose.
                uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += OnDtmSpecificEventOccured;
            }, callback, asyncState);

            uiFunctionComponent.DtmOperation.Start(op, DtmOperationExecutionType.SimulateThreadPoolOperation);

            return op;
        }

        /// <summary>
        /// Called by the host when the control has been loaded.
        /// </summary>
        public void ControlLoaded() { /* Not used */ }

        /// <summary>
        /// Called to create or retrieve the control displayed 
        /// by the Frame window that the user is interacting with. 
        /// </summary>
        /// <returns>
        /// A user control visible to the user
        /// </returns>
        public object CreateControl()
        {
            // The provider is only loaded here, so InvokeCustomAction, InvokeStandardAction and
            // the action change handler all need CreateControl to have run first.
            functionProvider = uiUserControlAgent.LoadFunctionProvider();
            // This subscription is removed in BeginClose. Calling CreateControl again loads a new
            // provider and leaves the handler on the earlier one.
            functionProvider.OnFunctionChanged += functionProvider_OnFunctionChanged;

            // The license view model gets the function's control only through this agent, so the
            // licensed user control is created only when the view model asks for it.
            FcwContainerViewModel licenseVM = new FcwContainerViewModel(new UILicenseControlAgent(uiUserControlAgent));
            // The license check runs before the view is built, so the view model has already
            // chosen what to show by the time the control is returned.
            licenseVM.ValidateAndRedirect();
            ContainerView extensioncardView = new ContainerView { DataContext = licenseVM };

            return extensioncardView;
        }

        /// <summary>
        /// An method for closing function, asynchronous version.
        /// </summary>
        /// <param name="asyncResult">Asynchronous result.</param>
        public void EndClose(IAsyncResult asyncResult) {
            // Ends the operation started in BeginClose and waits for it to finish if it is still
            // running.
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// A method for initializing of DTM User Interface Function instance, asynchronous version.
        /// </summary>
        /// <param name="asyncResult">Asynchronous result.</param>
        public void EndInitialize(IAsyncResult asyncResult) {
            // Ends the operation started in BeginInitialize and waits for it to finish if it is
            // still running.
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Invoke custom action from DTM.
        /// </summary>
        public void InvokeCustomAction(int actionId) {
            functionProvider.InvokeCustomAction(actionId);
        }

        /// <summary>
        /// Invoke standard action from DTM.
        /// </summary>
        /// <param name="action">Standard action ID.</param>
        public void InvokeStandardAction(StandardActionId action) {
            functionProvider.InvokeStandardAction((OfcStandardActionId)action);
        }

        /// <summary>
        /// Called by the host when the host detects a possible deadlock or other long-lived condition. 
        /// </summary>
        /// <param name="diagnosticInformation">Information about which operation is believed to have caused the deadlock.</param>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation) { /* Not used */ }

        /// <summary>
        /// Process request messages by asynchronous way. 
        /// </summary>
        /// <param name="requests">Multiple request message, ref <see cref="OfcRequestMessage"/>.</param>
        /// <param name="callback">A delegate that is executed when method is completed.</param>
        public void ProcessMessage(System.Collections.Generic.List<OfcRequestMessage> requests, Action<System.Collections.Generic.List<OfcResponseMessage>> callback = null)
        {
            // Null or empty input sends nothing and never calls the callback.
            if (requests != null && requests.Count > 0)
            {
                FdtList<DtmRequestMessage> dtmRequests = new FdtList<DtmRequestMessage>();
                foreach (OfcRequestMessage request in requests)
                {
                    // Each request is tagged with the invoke id of this function instance so the
                    // device manager can match it to this instance.
                    dtmRequests.Add(new OfcDtmRequestMessage(uiFunctionComponent.Function.InvokeId, request));
                }
                uiFunctionComponent.DtmUiMessaging.BeginSendMessages(dtmRequests, null, (result) =>
                {
                    var dtmResponses = uiFunctionComponent.DtmUiMessaging.EndSendMessages(result);
                    // A null or empty response list never calls the caller's callback, so a caller
                    // waiting on it gets no reply.
                    if (dtmResponses != null && dtmResponses.Count > 0)
                    {
                        var ofcResponses = new System.Collections.Generic.List<OfcResponseMessage>();
                        foreach (var dtmResponse in dtmResponses)
                        {
                            // A response that is not an OfcDtmResponseMessage makes the cast yield
                            // null, and reading OfcResponseMessage from it throws inside the send
                            // callback.
                            ofcResponses.Add((dtmResponse as OfcDtmResponseMessage).OfcResponseMessage);
                        }
                        // The caller's callback travels as the async state of BeginSendMessages,
                        // so it is read back from the result here rather than captured in the
                        // lambda.
                        var responseCallback = result.AsyncState as Action<System.Collections.Generic.List<OfcResponseMessage>>;
                        if (responseCallback != null)
                        {
                            responseCallback(ofcResponses);
                        }
                    }
                }, callback);
            }
        }

        /// <summary>
        /// Dtm specific event occured handler.
        /// </summary>
        /// <param name="eventMessages">Event messages.</param>
        protected void OnDtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages) { /* Not used */ }

        /// <summary>
        /// Load the ui user control agent.
        /// </summary>
        /// <returns></returns>
        private IUiUserControlAgent GetUiUserControlAgent() {
            return AssemblyUtil.GetUiInstance(this, this);
        }

        /// <summary>
        /// Show a message box
        /// </summary>
        /// <param name="messageBoxText">The string message to be displayed in the message box</param>
        /// <param name="caption">The title of the message box</param>
        /// <param name="button">One of the MessageBoxButton values that specifies which button or buttons to display in the message box</param>
        /// <param name="icon">One of the MessageBoxImage values that specifies the icon to display in the message box</param>
        /// <param name="defaultResult">One of the MessageBoxResult values that specifies the default result of the message box</param>
        /// <returns>Return one of the MessageBoxResult values, which specifies which message box button is clicked by the user</returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            // Uses the frame's message box, so it needs BeginInitialize to have set the component
            // first.
            return uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption, button, icon, defaultResult);
        }

        /// <summary>
        /// Send close request to Fdt 
        /// </summary>
        public void SendCloseRequest()
        {
            uiFunctionComponent.Function.SendCloseRequest();
        }

        /// <summary>
        /// Occurs when functions changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event data.</param>
        private void functionProvider_OnFunctionChanged(object sender, EventArgs e)
        {
            // The lists are rebuilt in full each time the provider reports a change, so the host
            // always gets the provider's current enabled state and not a difference.
            var standardActions = new FdtList<StandardActionItem>();
            foreach (var action in functionProvider.StandardActions)
            {
                standardActions.Add(new StandardActionItem(action.Enabled, (StandardActionId)action.ActionId));
            }

            // Standard actions are pushed before custom actions, and each set call replaces the
            // host's list of that kind.
            uiFunctionComponent.Function.SetStandardActions(standardActions);

            var customActions = new FdtList<ApplicationSpecificActionItem>();
            foreach (var action in functionProvider.CustomActions)
            {
                customActions.Add(new ApplicationSpecificActionItem(action.Enabled, action.ActionId, action.Label, action.Descriptor));
            }

            uiFunctionComponent.Function.SetCustomActions(customActions);
        }

        #endregion
    }

    /// <summary>
    /// Hands the license view the means to create the function's user control without exposing the
    /// whole control agent.
    /// </summary>
    public class UILicenseControlAgent : IUiLicenseAgent
    {
        private IUiUserControlAgent uiUserControlAgent;
        public UILicenseControlAgent(IUiUserControlAgent uiUserControlAgent)
        {
            this.uiUserControlAgent = uiUserControlAgent;
        }

        public UserControl CreateUIFunction()
        {
            // A control that is not a UserControl becomes null here.
            return uiUserControlAgent.CreateControl() as UserControl;
        }
    }
}
