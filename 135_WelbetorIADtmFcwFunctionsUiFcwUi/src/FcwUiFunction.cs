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
using System;
using System.Collections.Generic;
using System.Windows;
using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
using Welbetor.IA.Dtm.LicenseManagement.Interface;
using Welbetor.IA.Dtm.LicenseManagement.Overview;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.Actions;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.Dtm.Fcw.Functions.Ui.FcwUiFunction
{
    /// <summary>
    /// UI function class of FCW function DTM.
    /// </summary>
    [DtmUserInterfaceFunctionControlAttribute(UiControlType.Windows, IsModal = false)]
    [DtmUserInterfaceFunction(20005)]
    public class FcwUiFunction : IUserInterfaceFunction, IUiDataAccessProxyAgent, IFcwUiFunction
    {
        #region private member variables

        /// <summary>
        /// User control agent interface of UI side
        /// </summary>
        private IUiUserControlAgent uiUserControlAgent = null;

        /// <summary>
        /// Called fcwFunction interface of DtmFcwFunction side.
        /// </summary>
        private IFunctionProvider functionProvider = null;

        /// <summary>
        /// The user interface function component of DTM used by callback methods.
        /// </summary>
        private IUserInterfaceFunctionComponent uiFunctionComponent;

        /// <summary>
        /// Container View Model view model.
        /// </summary>
        private FcwContainerViewModel fcwContainerViewModel = null;

        #endregion

        #region public member variables
        #region IUserInterfaceFunction

        /// <summary>
        /// Gets or sets the DTM system GUI label.
        /// </summary>
        /// <value>
        /// The DTM system GUI label.
        /// </value>
        public string DtmSystemGuiLabel { get; set; }

        /// <summary>
        /// Gets the operation mode of the UI function.
        /// </summary>
        /// <value>
        /// The operation mode of the UI function.
        /// </value>
        public UiOperationMode OperationMode
        {
            // The UI function always reports online mode, so the frame opens it only in an online
            // context.
            get { return UiOperationMode.Online; }
        }

        #endregion

        #region IFcwUiFunction

        /// <summary>
        /// Bus ID of module
        /// </summary>
        public string BusID
        {
            get
            {
                // Fixed value: every instance reports the same bus regardless of the connected
                // device.
                return "HART";
            }
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the FcwUiFunction class.
        /// </summary>
        public FcwUiFunction()
        {
            // Registered before any other member runs so that assemblies resolved by AssemblyUtil
            // are found when the control is created; the handler is never removed, so each
            // instance adds one more subscription to the process-wide event.
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyUtil.OnAssemblyResolve;
        }

        #endregion

        #region private member methods

        /// <summary>
        /// [Event handler]The function of function DTM is updated.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event Data.</param>
        private void functionProvider_OnFunctionChanged(object sender, EventArgs e)
        {
            // Read all the StandardActions and deals with proper refreshment
            FdtList<StandardActionItem> standardActionList = new FdtList<StandardActionItem>();

            // Read all the CustomActions and deals with proper refreshment
            FdtList<FcwApplicationSpecificActionItem> customActionList = new FdtList<FcwApplicationSpecificActionItem>();

            // To UI, it needs previous types, like StandardActionItem, etc.
            FdtList<ApplicationSpecificActionItem> appActionList = new FdtList<ApplicationSpecificActionItem>();

            // Until ControlLoaded has obtained a provider, both lists stay empty and the frame and
            // inner UI are told there are no actions.
            if (functionProvider != null)
            {
                if (functionProvider.StandardActions != null)
                {
                    // Null entries are skipped, so the lists passed on may be shorter than the
                    // provider's collections but never contain null.
                    foreach (var action in functionProvider.StandardActions)
                    {
                        if (action != null)
                        {
                            // A new StandardActionItem is built per action so the inner UI and
                            // frame receive a snapshot of Enabled and ActionId at this moment.
                            standardActionList.Add(new StandardActionItem(action.Enabled, (StandardActionId)action.ActionId));
                        }
                    }
                }

                if (functionProvider.CustomActions != null)
                {
                    foreach (var action in functionProvider.CustomActions)
                    {
                        if (action != null)
                        {
                            // The inner UI keeps the original custom action objects, while the
                            // frame receives converted ApplicationSpecificActionItem copies built
                            // from the same four fields, so both lists have the same count and
                            // order.
                            customActionList.Add(action);
                            //
                            // To UI, it needs previous types, like StandardActionItem, etc.
                            //
                            appActionList.Add(new ApplicationSpecificActionItem(
                                action.Enabled, action.ActionId, action.Label, action.Descriptor));
                        }
                    }
                }
            }

            // inner UI
            uiUserControlAgent.SetCurrentActions(standardActionList, customActionList);

            // Frame
            this.uiFunctionComponent.Function.SetStandardActions(standardActionList);
            // The inner UI is updated before the frame; uiUserControlAgent and uiFunctionComponent
            // must both be set by now, since neither is checked for null here.
            this.uiFunctionComponent.Function.SetCustomActions(appActionList);
        }

        #endregion

        #region public member methods

        #region IUserInterfaceFunction

        /// <summary>
        /// This callback method is invoked by the DTM architecture when the user interface function
        /// for the DTM should close its connection to the DTM and finally completely shut down.
        /// </summary>
        /// <param name="progress">DTM progress callback. Not used.</param>
        /// <param name="callback">Callback called when the operation is completed.</param>
        /// <param name="asyncState">User defined object passed to the callback.</param>
        /// <returns>Async object which holds information about the async operation.</returns>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Instantiate DtmOperation as need to start a new thread
            var dtmOperation = new DtmOperation("BeginClose", context =>
            {
                // Unsubscribing runs on the background operation, so a change event may still
                // arrive between BeginClose returning and this handler being removed.
                if (functionProvider != null)
                {
                    functionProvider.OnFunctionChanged -= functionProvider_OnFunctionChanged;
                }
            }, callback, asyncState);

            // The DTM-specific event is detached synchronously, before the background operation
            // starts, unlike the provider event above.
            this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= OnDtmSpecificEventOccured;

            // The operation object is returned so EndClose can complete it and surface any
            // exception from the background work.
            this.uiFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.BackgroundThread);

            return dtmOperation;
        }

        /// <summary>
        /// This callback method is invoked by the DTM architecture when the user interface function
        /// should start its initialization. The method is the first method called in the user
        /// interface function.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">
        /// Interface which should be remembered and later be used by the function to call back to FDT.
        /// </param>
        /// <param name="progress">DTM progress callback. Not used.</param>
        /// <param name="callback">Callback called when the operation is completed.</param>
        /// <param name="asyncState">User defined object passed to the callback.</param>
        /// <returns>Async object which holds information about the async operation.</returns>
        public IAsyncResult BeginInitialize(
            IUserInterfaceFunctionComponent userInterfaceFunctionComponent,
            ProgressCallback progress,
            AsyncCallback callback,
            object asyncState)
        {
            // Stored before starting the operation because the background work and every later
            // call reach the frame through this field.
            this.uiFunctionComponent = userInterfaceFunctionComponent;

            // Instantiate DtmOperation as need to start a new thread
            var dtmOperation = new DtmOperation("BeginInitialize", context =>
            {
                // Subscription happens on the background thread, so events raised before the
                // operation runs are not received.
                this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += OnDtmSpecificEventOccured;
            }, callback, asyncState);

            // This is where things happen
            this.uiFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.BackgroundThread);

            return dtmOperation;
        }

        /// <summary>
        /// Control loaded
        /// </summary>
        public void ControlLoaded()
        {
            if (this.uiUserControlAgent != null)
            {
                // Only succeeds after CreateControl has set uiUserControlAgent; called earlier,
                // the provider stays null and the action methods do nothing.
                this.functionProvider = this.uiUserControlAgent.GetFunctionProvider();

                if (functionProvider != null)
                {
                    this.functionProvider.OnFunctionChanged += functionProvider_OnFunctionChanged;
                }
            }
        }

        /// <summary>
        /// Create user control. It will be set to the frame section of the FDT frame window.
        /// </summary>
        /// <returns>Instance of user control.</returns>
        public object CreateControl()
        {
            // The agent must exist before the license agent, which wraps it and creates the actual
            // user control through it.
            this.uiUserControlAgent = GetUiUserControlAgent();

            var uiLicenseControlAgnet = new UILicenseControlAgent(this.uiUserControlAgent);
            this.fcwContainerViewModel = new FcwContainerViewModel(uiLicenseControlAgnet);
            // License validation runs before the view is built, so the view model decides which
            // content is shown before it is bound.
            this.fcwContainerViewModel.ValidateAndRedirect();
            var containerView = new ContainerView() { DataContext = fcwContainerViewModel };

            return containerView;
        }

        /// <summary>
        /// This callback method is invoked as a result of the completion of the FdtDtmBase.BeginClose
        /// async callback method. The FdtDtmBase.EndClose should be used to complete the async operation.
        /// </summary>
        /// <param name="asyncResult">
        /// Async object which holds information about the async operation.
        /// </param>
        public void EndClose(IAsyncResult asyncResult)
        {
            try
            {
                // Rethrows any exception captured by the background close operation, wrapped so
                // callers see a single FDT failure type.
                Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation.End(asyncResult);
            }
            catch (Exception e)
            {
                throw new FdtOperationFailedException("DtmOperation.End() failed.", e);
            }
        }

        /// <summary>
        /// This callback method is invoked as a result of the completion of the FdtDtmBase.BeginInitialize
        /// async callback method. The FdtDtmBase.EndInitialize should be used to complete the async operation.
        /// </summary>
        /// <param name="asyncResult">
        /// Async object which holds information about the async operation.
        /// </param>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            try
            {
                // Same wrapping as EndClose, for exceptions raised while subscribing during
                // initialization.
                Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation.End(asyncResult);
            }
            catch (Exception e)
            {
                throw new FdtOperationFailedException("DtmOperation.End() failed.", e);
            }
        }

        /// <summary>
        /// Invoke custom action.
        /// </summary>
        /// <param name="actionId">Action ID.</param>
        public void InvokeCustomAction(int actionId)
        {
            // Calls made before ControlLoaded found a provider are silently ignored.
            if (functionProvider != null)
            {
                this.functionProvider.InvokeCustomAction(actionId);
            }
        }

        /// <summary>
        /// Invoke standard action.
        /// </summary>
        /// <param name="action">Standatd action.</param>
        public void InvokeStandardAction(StandardActionId action)
        {        
            if (functionProvider != null)
            {
                this.functionProvider.InvokeStandardAction((FcwStandardActionId)action);
            }
        }

        /// <summary>
        /// Called by the DTM Architecture when a possible deadlock is detected. It notifies the
        /// function DTM that a possible deadlock exists.
        /// </summary>
        /// <param name="diagnosticInformation">
        /// Contains information about the events leading to this notification.
        /// </param>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
            //Nothing to do.
        }

        /// <summary>
        /// Sends a request message to the device.
        /// </summary>
        /// <param name="requests">List of the messages to be sent.</param>
        /// <param name="callback">Method to be called on completion of a process. If null, complete synchronously.</param>
        public void ProcessMessage(List<FcwRequestMessage> requests, Action<List<FcwResponseMessage>> callback = null)
        {
            // A null request list still answers the callback, with null, so callers waiting on it
            // are not left hanging.
            if (requests == null)
            {
                if (callback != null)
                {
                    callback(null);
                }
                return;
            }

            // Parse Request
            // Create argument
            var dtmRequestList = new FdtList<DtmRequestMessage>();
            foreach (var fcwReq in requests)
            {
                // Every request is tagged with the function's current InvokeId so the frame can
                // route it back to this UI function.
                dtmRequestList.Add(new FcwDtmRequestMessage(this.uiFunctionComponent.Function.InvokeId, fcwReq));
            }

            // Send
            this.uiFunctionComponent.DtmUiMessaging.BeginSendMessages(dtmRequestList, null, asyncResult =>
            {
                // Any failure in EndSendMessages leaves this null, and then the caller's callback
                // is invoked with null on the view's dispatcher.
                FdtList<DtmResponseMessage> dtmResponse = null;
                try
                {
                    // Get Response
                    dtmResponse = this.uiFunctionComponent.DtmUiMessaging.EndSendMessages(asyncResult);
                }
                catch(Exception)
                {
                    // No response
                    this.fcwContainerViewModel.ContentControlView.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => (asyncResult.AsyncState as Action<List<FcwResponseMessage>>)?.Invoke(null)));
                }
                FcwDtmResponseMessage fcwDtmRes;
                FcwResponseMessage fcwRes;

                // If response exists
                if (dtmResponse != null)
                {
                    List<FcwResponseMessage> fcwResponseList = new List<FcwResponseMessage>();

                    // Recieve each DtmResponse
                    foreach (var dtmRes in dtmResponse)
                    {
                        // Parse Response
                        fcwDtmRes = dtmRes as FcwDtmResponseMessage;

                        // Get FmwResponse
                        fcwRes = null;
                        // Responses of another type keep their slot as a null entry, so the result
                        // list matches the order and count of the frame's responses.
                        if (fcwDtmRes != null)
                        {
                            fcwRes = fcwDtmRes.FcwResponseMessage;
                        }

                        fcwResponseList.Add(fcwRes);
                    }

                    // The caller's callback travels as AsyncState and is invoked on the view's
                    // dispatcher, so it runs on the UI thread; without a callback nothing is
                    // called and the responses are dropped.
                    this.fcwContainerViewModel.ContentControlView.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                    {
                        if (asyncResult.AsyncState != null)
                        {
                            // Call back of callers            
                            (asyncResult.AsyncState as Action<List<FcwResponseMessage>>)(fcwResponseList);
                        }
                    }));
                }
            }, callback);
        }

        /// <summary>
        /// This callback method is invoked by the DTM architecture when one or more DTM-specific
        /// events have occurred. It is a general way to inform a user interface function
        /// about pending events, errors, and other messages.
        /// </summary>
        /// <param name="eventMessages">
        /// List of event messages of a specific type for a particular callback.
        /// </param>
        protected void OnDtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
        }

        /// <summary>
        /// Show FDT frame message box.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="caption">Caption.</param>
        /// <param name="button">Button.</param>
        /// <param name="image">Image.</param>
        /// <param name="defaultResult">Default result.</param>
        /// <returns>Message box result.</returns>
        public MessageBoxResult ShowFrameMessageBox(
            string message,
            string caption,
            System.Windows.MessageBoxButton button,
            System.Windows.MessageBoxImage image,
            MessageBoxResult defaultResult = MessageBoxResult.OK)
        {
           // Frame and DTM message boxes share one implementation and are both shown by the frame.
           return this.ShowMessageBoxEx(message, caption, button, image, defaultResult);
        }

        /// <summary>
        /// Show DTM message box.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="caption">Caption.</param>
        /// <param name="button">Button.</param>
        /// <param name="image">Image.</param>
        /// <param name="defaultResult">Default result.</param>
        /// <returns>Message box result.</returns>
        public MessageBoxResult ShowMessageBox(
            string message,
            string caption,
            System.Windows.MessageBoxButton button,
            System.Windows.MessageBoxImage image,
            MessageBoxResult defaultResult = MessageBoxResult.OK)
        {
            return this.ShowMessageBoxEx(message, caption, button, image, defaultResult);
        }

        /// <summary>
        /// Show MassageBox.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="caption">Caption.</param>
        /// <param name="button">Button.</param>
        /// <param name="image">Image.</param>
        /// <param name="defaultResult">Default result.</param>
        /// <returns>Message box result.</returns>
        private MessageBoxResult ShowMessageBoxEx(
            string message,
            string caption,
            System.Windows.MessageBoxButton button,
            System.Windows.MessageBoxImage image,
            MessageBoxResult defaultResult)
        {
            // If the frame call does not run or throws before assigning, the supplied default is
            // returned.
            MessageBoxResult result = defaultResult;

            // show message box.
            ThreadUtility.DoEvents(new Action(() =>
            {
                // Shown through DoEvents so the UI thread keeps handling messages while the frame
                // dialog is open.
                result = this.uiFunctionComponent.FrameUi.ShowMessageBox(message, caption, button, image, defaultResult);
            }));

            return result;
        }

        /// <summary>
        /// Get UI user control agent
        /// </summary>
        private IUiUserControlAgent GetUiUserControlAgent()
        {
            // This instance is passed as both arguments, so the returned agent calls back into
            // this class for data access and UI services.
            return AssemblyUtil.GetUiInstance(this, this);
        }

        #endregion
        #endregion

        /// <summary>
        /// Send close request res to FCW UI Function
        /// </summary>
        public void SendCloseRequest()
        {
            // Assumes BeginInitialize has already stored uiFunctionComponent; otherwise this
            // throws.
            this.uiFunctionComponent.Function.SendCloseRequest();
        }
    }
}
