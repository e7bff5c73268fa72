namespace Welbetor.IA.Dtm.ExpandFcw.Functions.Ui.FcwUiFunction
{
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
    using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
    using Welbetor.IA.Dtm.ExpandFcw.Functions.Datatypes.Messages;
    using Welbetor.IA.Dtm.LicenseManagement.Interface;
    using Welbetor.IA.Dtm.LicenseManagement.Overview;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes.Actions;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Interfaces;
    using Welbetor.IA.Fcw.Resource.Properties;
    using Welbetor.IA.Fcw.UI.Common.Utility;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using UserControl = System.Windows.Controls.UserControl;

    /// <summary>
    /// FlowNavigator User interface function class
    /// </summary>
    [DtmUserInterfaceFunction(20007)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf, IsModal = false)]
    public class FcwUiFunction : IUserInterfaceFunction, IUiDataAccessProxyAgent, IFcwUiFunction
    {
        /// <summary>
        /// ContainerViewModel
        /// </summary>
        private FcwContainerViewModel fcwContainerViewModel;

        /// <summary>
        /// This interface provides a entry point for DTMs to manage the behavior of a <see cref="IUserInterfaceFunction"/>.
        /// </summary>
        private IFunctionProvider functionProvider;

        /// <summary>
        /// IUserInterface function component interface.
        /// </summary>
        private IUserInterfaceFunctionComponent uiFunctionComponent;

        /// <summary>
        /// IUiUserControlAgent component interface.
        /// </summary>
        private IUiUserControlAgent uiUserControlAgent;

        /// <summary>
        /// Initializes a new instance of the <see cref="FcwUiFunction"/> class.
        /// </summary>
        public FcwUiFunction()
        {
            // Hooked up before anything else runs so that dependent assemblies loaded later by
            // this function can be resolved through AssemblyUtil; the handler is never removed, so
            // each instance adds another subscription to the app domain.
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyUtil.OnAssemblyResolve;
        }

        /// <summary>
        /// Frames the show messageBox ex.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="image">The image.</param>
        /// <param name="defaultResult">The default result.</param>
        /// <returns>
        /// message box result.
        /// </returns>
        public MessageBoxResult ShowFrameMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult = MessageBoxResult.OK)
        {
            return this.ShowMessageBoxEx(message, caption, button, image, defaultResult);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="image">The image.</param>
        /// <param name="defaultResult">The default result.</param>
        /// <returns>message box result.</returns>
        public MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult = MessageBoxResult.OK)
        {
            return this.ShowMessageBoxEx(message, caption, button, image, defaultResult);
        }

        /// <summary>
        /// Sends the close request.
        /// </summary>
        public void SendCloseRequest()
        {
            this.uiFunctionComponent.Function.SendCloseRequest();
        }

        /// <summary>
        /// Sends the massage.
        /// </summary>
        /// <param name="requests">The requests.</param>
        /// <param name="callback">The callback.</param>
        public void ProcessMessage(List<FcwRequestMessage> requests, Action<List<FcwResponseMessage>> callback = null)
        {
            // A null request list still completes the call by invoking the callback with null,
            // synchronously and on the caller's thread.
            if (requests == null)
            {
                if (callback != null)
                {
                    callback(null);
                }

                return;
            }

            var requestMessage = new FdtList<DtmRequestMessage>();
            foreach (var request in requests)
            {
                // Each request is wrapped with the current function's invoke id so the device
                // logic can attribute it to this UI function.
                requestMessage.Add(this.CreateRequestMessage(this.uiFunctionComponent.Function.InvokeId, request));
            }

            // The caller's callback travels as the async state rather than being captured, and is
            // read back from asyncResult.AsyncState when the responses are delivered.
            this.uiFunctionComponent.DtmUiMessaging.BeginSendMessages(requestMessage, null, asyncResult =>
                {
                    FdtList<DtmResponseMessage> responseList = null;
                    try
                    {
                        // Any failure while ending the send leaves responseList null, and the
                        // callback is then invoked with null on the view's dispatcher.
                        responseList = this.uiFunctionComponent.DtmUiMessaging.EndSendMessages(asyncResult);
                    }
                    catch (Exception)
                    {
                        this.fcwContainerViewModel.ContentControlView.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => (asyncResult.AsyncState as Action<List<FcwResponseMessage>>)?.Invoke(null)));
                    }

                    if (responseList != null)
                    {
                        var fcwResponseList = new List<FcwResponseMessage>();
                        // The foreach cast assumes every response is an
                        // ExpandFcwDtmResponseMessage; a null entry passes the cast and is kept as
                        // a null slot, so the result list has one entry per response, in the same
                        // order.
                        foreach (ExpandFcwDtmResponseMessage message in responseList)
                        {
                            FcwResponseMessage fcwResponseMessage = null;
                            if (message != null)
                            {
                                fcwResponseMessage = message.FcwResponseMessage;
                            }

                            fcwResponseList.Add(fcwResponseMessage);
                        }

                        // Marshals the callback onto the view's dispatcher at background priority
                        // so it runs on the UI thread; this needs CreateControl to have run first,
                        // or fcwContainerViewModel is null.
                        this.fcwContainerViewModel.ContentControlView.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => (asyncResult.AsyncState as Action<List<FcwResponseMessage>>)?.Invoke(fcwResponseList)));
                    }
                }, callback);
        }

        /// <summary>
        /// This interface holds functionality for the Communication DTM GUI.
        /// </summary>
        public string DtmSystemGuiLabel { get; set; }

        /// <summary>
        /// This interface holds functionality for the Communication DTM GUI.
        /// </summary>
        public UiOperationMode OperationMode => UiOperationMode.Exclusive;

        /// <summary>
        /// Gets the BusID of the protocol.
        /// </summary>
        /// <value>
        /// The BusID of the protocol.
        /// </value>
        public string BusID => "HART";

        /// <summary>
        /// Begins close.
        /// </summary>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the asynchronous.</param>
        /// <returns>
        /// asynchronous result object.
        /// </returns>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var dtmOperation = new DtmOperation("BeginClose", context =>
                {
                    if (this.functionProvider != null)
                    {
                        // Detaches the toolbar refresh handler so a provider that outlives this
                        // function no longer pushes actions to a closed frame.
                        this.functionProvider.OnFunctionChanged -= this.functionProvider_OnFunctionChanged;
                    }
                }, callback, asyncState);

            // Unsubscribed before the synchronous operation starts, mirroring the subscription
            // made in BeginInitialize.
            this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= this.OnDtmSpecificEventOccured;
            this.uiFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Synchronous);

            return dtmOperation;
        }

        /// <summary>
        /// Begins initialize.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">The user interface function component.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the asynchronous.</param>
        /// <returns>
        /// asynchronous result object.
        /// </returns>
        public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Stored before the operation starts because the operation body and every later member
            // use this component.
            this.uiFunctionComponent = userInterfaceFunctionComponent;

            var dtmOperation = new DtmOperation("BeginInitialize", context =>
                {
                    this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += this.OnDtmSpecificEventOccured;
                }, callback, asyncState);

            this.uiFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Synchronous);

            return dtmOperation;
        }

        /// <summary>
        /// Controls loaded.
        /// </summary>
        public void ControlLoaded()
        {
            // CreateControl sets the agent; if the control is loaded before that, no function
            // provider is attached and toolbar actions stay unchanged.
            if (this.uiUserControlAgent == null)
            {
                return;
            }

            this.functionProvider = this.uiUserControlAgent.GetFunctionProvider();
            if (this.functionProvider != null)
            {
                this.functionProvider.OnFunctionChanged += this.functionProvider_OnFunctionChanged;
            }
        }

        /// <summary>
        /// Creates the control.
        /// </summary>
        /// <returns>
        /// ContainerView.
        /// </returns>
        public object CreateControl()
        {
            this.uiUserControlAgent = this.GetUiUserControlAgent();

            var calculationMismatchMessage = string.Empty;

            // A calculation library that lacks this class is treated as too old; the view model
            // then gets a non-empty message naming the minimum release, and an empty message
            // otherwise.
            if ( AssemblyUtil.CalculationsClassNotExistInCalculationDll(this.CalculationsTypeName) )
            {
                calculationMismatchMessage = string.Format(
                        CultureInfo.CurrentCulture,
                        ResourceUtil.GetResource( typeof( Errors ), "FlowNaviResourceError", false) as string,
                        "R2.02" );
            }

            // The license agent wraps the same user-control agent, so the licensed content is
            // created only after ValidateAndRedirect decides what to show.
            this.fcwContainerViewModel = new FcwContainerViewModel(new UILicenseControlAgent(this.uiUserControlAgent));
            this.fcwContainerViewModel.CalculationInterfaceMisMatchMessage = calculationMismatchMessage;
            this.fcwContainerViewModel.ValidateAndRedirect();

            return new ContainerView { DataContext = this.fcwContainerViewModel };
        }

        /// <summary>
        /// Ends close.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        /// <exception cref="Fdt.FdtOperationFailedException"></exception>
        public void EndClose(IAsyncResult asyncResult)
        {
            try
            {
                DtmOperation.End(asyncResult);
            }
            catch (Exception e)
            {
                // Any failure is rethrown as the FDT operation-failed exception, with the original
                // kept as the inner exception.
                throw new FdtOperationFailedException("DtmOperation.End() failed.", e);
            }
        }

        /// <summary>
        /// Ends initialize.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        /// <exception cref="Fdt.FdtOperationFailedException"></exception>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            try
            {
                DtmOperation.End(asyncResult);
            }
            catch (Exception e)
            {
                // Same wrapping as EndClose, so the host sees a single exception type for
                // initialize failures.
                throw new FdtOperationFailedException("DtmOperation.End() failed.", e);
            }
        }

        /// <summary>
        /// This method invokes a custom action on the <see cref="T:Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunction" />.
        /// </summary>
        /// <param name="actionId">The action id.</param>
        public void InvokeCustomAction(int actionId)
        {
            // Ignored when no function provider has been attached yet by ControlLoaded.
            this.functionProvider?.InvokeCustomAction(actionId);
        }

        /// <summary>
        /// <para>This method invokes a standard action, e.g. Help or Print, on the <see cref="T:Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunction" />.</para>
        /// <para>If <see cref="T:Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunction" /> is a modal dialog this standard action can be executed after the execution of
        /// this method. If <see cref="T:Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunction" /> is a non-modal dialog the method must return so the <see cref="T:Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunction" />
        /// can be displayed.</para>
        /// </summary>
        /// <param name="action">The action.</param>
        public void InvokeStandardAction(StandardActionId action)
        {
            this.functionProvider?.InvokeStandardAction((FcwStandardActionId)action);
        }

        /// <summary>
        /// Indicate the <see cref="T:Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunction" /> that a deadlock might occur.
        /// </summary>
        /// <param name="diagnosticInformation">The diagnostic information.</param>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }

        /// <summary>
        /// functions the provider on function changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void functionProvider_OnFunctionChanged(object sender, EventArgs e)
        {
            // The lists are rebuilt from scratch on every change; with no provider, both empty
            // lists are still sent, which clears the frame's toolbar.
            var standardActions = new FdtList<StandardActionItem>();
            var customActions = new FdtList<ApplicationSpecificActionItem>();
            if (this.functionProvider != null)
            {
                if (this.functionProvider.StandardActions != null)
                {
                    // The foreach cast requires every non-null standard action to be an
                    // FcwStandardActionItem; any other type throws here.
                    foreach (FcwStandardActionItem item in this.functionProvider.StandardActions)
                    {
                        if (item != null)
                        {
                            // Null items are skipped, so the frame can receive fewer actions than
                            // the provider lists.
                            standardActions.Add(new StandardActionItem(item.Enabled, (StandardActionId)item.ActionId));
                        }
                    }
                }

                if (this.functionProvider.CustomActions != null)
                {
                    // Custom actions must likewise be FcwApplicationSpecificActionItem instances.
                    foreach (FcwApplicationSpecificActionItem item in this.functionProvider.CustomActions)
                    {
                        if (item != null)
                        {
                            customActions.Add(new ApplicationSpecificActionItem(item.Enabled, item.ActionId, item.Label, item.Descriptor));
                        }
                    }
                }
            }

            this.uiFunctionComponent.Function.SetStandardActions(standardActions);
            this.uiFunctionComponent.Function.SetCustomActions(customActions);
        }

        /// <summary>
        /// Called when [event occurred].
        /// </summary>
        /// <param name="eventMessages">The event messages.</param>
        protected void OnDtmSpecificEventOccured(List<DtmEventMessage> eventMessages)
        {
        }

        /// <summary>
        /// Shows the message box ex.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="image">The image.</param>
        /// <param name="defaultResult">The default result.</param>
        /// <returns>message box result.</returns>
        private MessageBoxResult ShowMessageBoxEx(string message, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult)
        {
            // Holds the default result, which is returned unchanged if the frame call never
            // assigns a result.
            var showMessageBoxResult = defaultResult;
            // The frame call runs through ThreadUtility.DoEvents, and its result comes back
            // through the captured variable.
            ThreadUtility.DoEvents(
                new Action(() =>
                    {
                        showMessageBoxResult = this.uiFunctionComponent.FrameUi.ShowMessageBox(message, caption, button, image, defaultResult);
                    }));

            return showMessageBoxResult;
        }

        /// <summary>
        /// The DTM request that carries a wizard request to this function's DTM function.
        /// </summary>
        protected virtual ExpandFcwDtmRequestMessage CreateRequestMessage(Guid invokeId, FcwRequestMessage request)
        {
            return new ExpandFcwDtmRequestMessage(invokeId, request);
        }

        /// <summary>
        /// The calculations class that the wizard needs in the calculation library.
        /// </summary>
        protected virtual string CalculationsTypeName
        {
            get { return "Welbetor.IA.Fcw.Calculations.FcwCalculations2"; }
        }

        /// <summary>
        /// Gets the user control agent.
        /// </summary>
        /// <returns>IUiUserControlAgent Interface.</returns>
        protected virtual IUiUserControlAgent GetUiUserControlAgent()
        {
            // This object is passed twice, once in each of its two roles toward the created UI
            // instance.
            return AssemblyUtil.GetUiInstance2(this, this);
        }
    }
}
