using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Welbetor.IA.AdvanceFunction.UI;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.Dtm.VerificationTool.Datatypes;
using Welbetor.IA.Dtm.VerificationTool.Datatypes.Messages;
using VerificationToolDtmRequestMessage = Welbetor.IA.Dtm.VerificationTool.Datatypes.Messages.VerificationToolDtmRequestMessage;
using VerificationToolDtmResponseMessage = Welbetor.IA.Dtm.VerificationTool.Datatypes.Messages.VerificationToolDtmResponseMessage;
using Fdt;
using Fdt.Datatypes;
using Fdt.Deployment;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Ui;
using Welbetor.IA.VerificationTool.Datatypes.TraceLog;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART
{
    /// <summary>
    /// The class which is interface with VerificationTool UI function user controls DTM
    /// </summary>
    [DtmUserInterfaceFunctionControl(UiControlType.Unparented, IsModal = false)]
    [DtmUserInterfaceFunction((uint)10001)]
    public class VerificationToolUIFunction : IUserInterfaceFunction, IUIDataAccessAgent, IUIFunction
    {
        /// <summary>
        /// Agent of user control
        /// </summary>
        private UserControlAgent userControlAgent;

        /// <summary>
        /// The function provider.
        /// </summary>
        private IFunctionProvider functionProvider;

        /// <summary>
        /// The DtmClient UserInterface function component.
        /// </summary>
        private IUserInterfaceFunctionComponent uiFunctionComponent;

        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationToolUIFunction"/> class.
        /// </summary>
        public VerificationToolUIFunction()
        {
            // The same instance is passed to the agent in both roles, as the data-access agent and
            // as the UI function it reports to.
            this.userControlAgent = new UserControlAgent(this, this);
            AssemblyResolve.Resolve();
            //TraceLog define
            TraceLog.Instance = new VerificationToolTraceLog();
        }

        /// <summary>
        /// Start the closing of the DtmUserControl.
        /// </summary>
        /// <param name="progress">Callback method used for all progress/
        /// cancellation report/request during the operation.</param>
        /// <param name="callback">Callback method invoked when the asynchronous operation completed.</param>
        /// <param name="asyncState">An optional caller-defined argument uninterpreted by the DTM.</param>
        /// <returns>An Object that implements IAsyncResult and represents
        /// an asynchronous operation in progress. To be passed to EndClose.</returns>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, Object asyncState)
        {
            // The deregistration inside this operation runs only if the operation is started
            // further down. That happens only when a UI function component with a DtmOperation is
            // present.
            DtmOperation asyncResult = new DtmOperation(
                "BeginClose",
                (context) =>
                {
                    // Deregister the following events
                    if (this.functionProvider != null)
                    {
                        this.functionProvider.OnFunctionChanged -= this.OnFunctionChanged;
                    }
                },
                callback,
                asyncState);
            try
            {
                // A new identifier is assigned on every close, so each save made here is stored
                // under its own GUID.
                VerificationToolResult.Instance.SaveDataGUID = System.Guid.NewGuid();
                VerificationResultsAccess verificationResultsAcces = null;
                verificationResultsAcces = new VerificationResultsAccess();
                var isBusy = true;
                // The callback only clears the busy flag. The result and the message from the save
                // are ignored.
                verificationResultsAcces.SaveToDataset((bool result, string message) =>
                {
                    isBusy = false;
                });
                // Polls every 100 ms for at most 30 seconds, about 300 checks. The do-while always
                // sleeps at least once, so closing takes at least 100 ms. If the save callback
                // never fires, closing goes on after the timeout anyway.
                var t = DateTime.Now;
                do
                {
                    System.Threading.Thread.Sleep(100);
                } while (isBusy && DateTime.Now - t <= new TimeSpan(0, 0, 30));

                // The function close is raised only after the save has finished or timed out. Any
                // exception earlier in this block skips it and is swallowed, so closing still
                // continues.
                FunctionContext.Instance.RaiseFunctionClose();
                FunctionContext.Instance.WaitProgressCompleted();
            }
            catch
            {
            }

            // The event is removed before the operation starts. The component is cleared
            // afterwards, so later OnFunctionChanged calls do nothing. ShowMessageBox,
            // ProcessMessage and SendCloseRequest need it and cannot be used after this point.
            if (this.uiFunctionComponent != null)
            {
                // Deregister the following events
                if (this.uiFunctionComponent.DtmUiMessaging != null)
                {
                    this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= this.OnDtmSpecificEventOccured;
                }
                if (this.uiFunctionComponent.DtmOperation != null)
                {
                    // Started with the synchronous execution type, so the provider handler is
                    // detached as part of closing.
                    this.uiFunctionComponent.DtmOperation.Start(asyncResult, DtmOperationExecutionType.Synchronous);
                }

                this.uiFunctionComponent = null;
            }

            // TraceLogStop
            try
            {
                // Stopped last so the steps above can still write to the trace log. A failure here
                // does not stop closing.
                TraceLog.Instance.Stop();
            }
            catch
            {
            }

            // The same operation object is returned whether or not it was started above. EndClose
            // receives it.
            return asyncResult;
        }

        /// <summary>
        /// Initiates the initialization of the DtmClient with the given
        /// application specific functionality of the UI.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">Functionality of
        /// the application for the UI.</param>
        /// <param name="progress">Callback method used for all progress/
        /// cancellation report/request during the operation.</param>
        /// <param name="callback">Callback method invoked when the
        /// asynchronous operation completed.</param>
        /// <param name="asyncState">An optional caller-defined argument
        /// uninterpreted by the DTM.</param>
        /// <returns>An Object that implements IAsyncResult and represents an
        /// asynchronous operation in progress. To be passed to EndInitialize.</returns>
        public IAsyncResult BeginInitialize(
            // The UI function provides the interface to the backend assembly of the DTM
            // and is used to check the state of the UserControl
            IUserInterfaceFunctionComponent userInterfaceFunctionComponent,
            ProgressCallback progress,
            AsyncCallback callback,
            Object asyncState)
        {
            // Stored first because the operation lambda and the later steps read the field, not
            // the parameter. A null component throws at the Start call below.
            this.uiFunctionComponent = userInterfaceFunctionComponent;
            DtmOperation asyncResult = new DtmOperation(
                "BeginInitialize",
                (context) =>
                {
                    // Register and notify for the required events
                    this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += this.OnDtmSpecificEventOccured;
                },
                callback,
                asyncState);

            // The shared function context is initialized before the backend operation starts.
            FunctionContext.Instance.Initialize();
            this.uiFunctionComponent.DtmOperation.Start(asyncResult, DtmOperationExecutionType.Synchronous);

            // TraceLogStart
            try
            {
                // The trace log is started after initialization. A logging failure is swallowed
                // and does not fail initialization.
                TraceLog.Instance.Start("VerificationTool");
                TraceLog.Instance.Write("*****************  Start VerificationTool  **************");
            }
            catch
            {
            }

            return asyncResult;
        }

        /// <summary>
        /// Invoked when the control has been loaded.
        /// </summary>
        public void ControlLoaded()
        {
            if (this.userControlAgent != null)
            {
                // ControlLoaded and CreateControl each add a separate subscription. BeginClose
                // removes only one.
                this.functionProvider = this.userControlAgent.GetFunctionProvider();
                if (this.functionProvider != null)
                {
                    this.functionProvider.OnFunctionChanged += this.OnFunctionChanged;
                }

                // Called even when no provider was returned, so the function state is refreshed in
                // both cases.
                FunctionProvider.InvalidateFunctions();
            }
        }

        /// <summary>
        /// Requested to create and initialize a control for this DtmUserControl.
        /// </summary>
        /// <returns>An Object for the display (i.e. GUI toolkit specific).</returns>
        public object CreateControl()
        {
            // The agent is always set by the constructor, so no null check is needed here.
            this.functionProvider = this.userControlAgent.GetFunctionProvider();
            if (this.functionProvider != null)
            {
                this.functionProvider.OnFunctionChanged += this.OnFunctionChanged;
            }

            return this.userControlAgent.CreateControl();
        }

        /// <summary>
        /// Gets DTM function system GUI label.
        /// </summary>
        public string DtmSystemGuiLabel { get; set; }

        /// <summary>
        /// Waits for the pending asynchronous DtmClient close operation to complete. Ends a close operation,
        /// without this call memory allocation increases progressively each time the DtmUserControl is opened/closed.
        /// </summary>
        /// <param name="asyncResult">The asyncResult returned from the corresponding BeginClose call.</param>
        public void EndClose(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Waits for the pending asynchronous process to complete.
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult that represents an asynchronous
        /// Initialize operation.</param>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Invokes an application specific action.
        /// </summary>
        /// <param name="actionId">Application specific identification number.</param>
        public void InvokeCustomAction(int actionId)
        {
            // Does nothing until a function provider has been obtained from the user control
            // agent.
            if (this.functionProvider != null)
            {
                this.functionProvider.InvokeCustomAction(actionId);
            }
        }

        /// <summary>
        /// Invokes the standard action that has the same number as the specified number.
        /// </summary>
        /// <param name="action">Action identifier.</param>
        public void InvokeStandardAction(StandardActionId action)
        {
            if (this.functionProvider != null)
            {
                this.functionProvider.InvokeStandardAction((YStandardActionId)action);
            }
        }

        /// <summary>
        ///  Gets the mode the UI is operated in.
        /// </summary>
        /// <returns>Mode the UI operated in.</returns>
        public UiOperationMode OperationMode
        {
            // Always reports configuration mode, whatever screen is shown.
            get { return UiOperationMode.Configuration; }
        }

        /// <summary>
        /// Occurs when a possible deadlock is detected.
        /// This may occur typically after 3 seconds of a dead lock situation.
        /// An UI could hook up its own implementation of this function that should
        /// typically provide appropriate logs and a remediation solution such as
        /// twiggling some switches in the Quick Release mode.
        /// All parameters that can be specific for the end user using this UI are reported
        /// as part of the diagnosticInformation object.
        /// Providing the information to the technical support team of DTM provider
        /// will highly improve the investigation.
        /// The information called here are complementary to the interface DtmEvents.DeadlockDetected
        /// that must be raised by the DTM that inform on sub components of the DTM embedded
        /// in the executable and not consumable outside of this executable without
        /// appropriate tools and dependencies.
        /// </summary>
        /// <param name="diagnosticInformation">The diagnosticInformation.</param>
        public void PossibleDeadlockDetected(Fdt.Dtm.CommonComponent.Contract.DtmDiagnosticInformation diagnosticInformation)
        {
        }

        /// <summary>
        /// The processes the request messasges from GUI.
        /// </summary>
        /// <param name="requests">The requests.</param>
        /// <param name="callback">The callback.</param>
        public virtual void ProcessMessage(List<AdvanceFunctionRequestMessage> requests, Action<List<AdvanceFunctionResponseMessage>> callback)
        {
            // A null or empty request list is answered at once, with a null list, on the caller's
            // thread. Callers must accept null.
            if (null == requests || requests.Count == 0)
            {
                if (callback != null)
                {
                    callback(null);
                }

                return;
            }

            if (requests != null && requests.Count > 0)
            {
                FdtList<DtmRequestMessage> requestMessages = new FdtList<DtmRequestMessage>();
                requests.ForEach((r) =>
                {
                    // Each request is wrapped with the invoke id of the current function, so the
                    // backend can match it to this UI function.
                    requestMessages.Add(new VerificationToolDtmRequestMessage(this.uiFunctionComponent.Function.InvokeId, r));
                });

                // The caller's callback travels as the async state and is read back from
                // result.AsyncState when the send completes.
                this.uiFunctionComponent.DtmUiMessaging.BeginSendMessages(requestMessages, null, (result) =>
                {
                    FdtList<DtmResponseMessage> responsesMessage = null;
                    try
                    {
                        responsesMessage = this.uiFunctionComponent.DtmUiMessaging.EndSendMessages(result);
                    }
                    catch (Exception)
                    {
                        // If the send fails, the caller's callback receives an empty list.
                        var failedCallback = result.AsyncState as Action<List<AdvanceFunctionResponseMessage>>;
                        if (failedCallback != null)
                        {
                            failedCallback(new List<AdvanceFunctionResponseMessage>());
                        }

                        return;
                    }

                    // A null or empty reply also leaves the callback uninvoked, unlike an empty
                    // request, which gets a null list.
                    if (responsesMessage != null && responsesMessage.Count > 0)
                    {
                        List<AdvanceFunctionResponseMessage> responses = new List<AdvanceFunctionResponseMessage>();
                        foreach (DtmResponseMessage m in responsesMessage)
                        {
                            // Every response is expected to be a
                            // VerificationToolDtmResponseMessage. The response order follows the
                            // backend's reply.
                            responses.Add((m as VerificationToolDtmResponseMessage).Message);
                        }

                        ((Action<List<AdvanceFunctionResponseMessage>>)result.AsyncState)(responses);
                    }
                }, callback);
            }
        }

        /// <summary>
        /// Sends the close request.
        /// </summary>
        public virtual void SendCloseRequest()
        {
            // Needs the component set by BeginInitialize. It is null before initialization and
            // after close.
            this.uiFunctionComponent.Function.SendCloseRequest();
        }

        /// <summary>
        /// Displays a message box that has a message, title bar caption, button, icon, and default result.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <param name="caption">A System.String that specifies the title bar caption to display.</param>
        /// <param name="button">A System.Windows.MessageBoxButton value that specifies which button or buttons to display.</param>
        /// <param name="icon">A System.Windows.MessageBoxImage value that specifies the icon to display.</param>
        /// <param name="defaultResult">A System.Windows.MessageBoxResult value that specifies the default result of the message box.</param>
        /// <returns>Value corresponding to the user's selection.</returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            // All message boxes go through the host frame, so they are owned by the host window.
            // They require an initialized, not yet closed function.
            return this.uiFunctionComponent.FrameUi.ShowMessageBox(
                    messageBoxText,
                    caption,
                    button,
                    icon,
                    defaultResult);
        }

        /// <summary>
        /// Displays a message box that has a message, title bar caption, button, and icon.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <param name="caption">A System.String that specifies the title bar caption to display.</param>
        /// <param name="button">A System.Windows.MessageBoxButton value that specifies which button or buttons to display.</param>
        /// <param name="icon">A System.Windows.MessageBoxImage value that specifies the icon to display.</param>
        /// <returns>Value corresponding to the user's selection.</returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            // None is passed as the default result, so no particular button is preselected by this
            // overload.
            var defaultResult = MessageBoxResult.None;
            return this.uiFunctionComponent.FrameUi.ShowMessageBox(
                    messageBoxText,
                    caption,
                    button,
                    icon,
                    defaultResult);
        }

        /// <summary>
        /// Displays a message box that has a message, title bar caption and button.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <param name="caption">A System.String that specifies the title bar caption to display.</param>
        /// <param name="button">A System.Windows.MessageBoxButton value that specifies which button or buttons to display.</param>
        /// <returns>Value corresponding to the user's selection.</returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button)
        {
            return this.uiFunctionComponent.FrameUi.ShowMessageBox(
                    messageBoxText,
                    caption,
                    button);
        }

        /// <summary>
        /// Displays a message box that has a message and title bar caption.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <param name="caption">A System.String that specifies the title bar caption to display.</param>
        /// <returns>Value corresponding to the user's selection.</returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
        {
            return this.uiFunctionComponent.FrameUi.ShowMessageBox(
                    messageBoxText,
                    caption);
        }

        /// <summary>
        /// Displays a message box that has a message and title bar caption.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <returns>Value corresponding to the user's selection.</returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText)
        {
            return this.uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText);
        }

        public IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback)
        {
            return null;
        }

        #region Private Methods

        /// <summary>
        /// The on function changed callback
        /// </summary>
        /// <param name="sender">the object which send the event</param>
        /// <param name="e">event parameter</param>
        private void OnFunctionChanged(object sender, EventArgs e)
        {
            // Ignored after BeginClose has cleared the component. Late provider events then do not
            // reach the host.
            if (this.uiFunctionComponent != null)
            {
                FdtList<StandardActionItem> standardActions = new FdtList<StandardActionItem>();
                if (this.functionProvider != null)
                {
                    foreach (YStandardActionItem yAction in this.functionProvider.StandardActions)
                    {
                        // Only the enabled flag and action id are copied to the host's standard
                        // action list.
                        standardActions.Add(new StandardActionItem(yAction.Enabled, (StandardActionId)yAction.ActionId));
                    }

                    // An empty list is sent as null. For example, a provider with no standard
                    // actions gives SetStandardActions(null).
                    this.uiFunctionComponent.Function.SetStandardActions(standardActions.Count == 0 ? null : standardActions);

                    FdtList<ApplicationSpecificActionItem> customActions = new FdtList<ApplicationSpecificActionItem>();
                    foreach (YApplicationSpecificActionItem yAction in this.functionProvider.CustomActions)
                    {
                        customActions.Add(new ApplicationSpecificActionItem(
                            yAction.Enabled,
                            yAction.ID,
                            yAction.Label,
                            yAction.Descriptor));
                    }

                    // As with standard actions, no custom actions are sent as null rather than as
                    // an empty list.
                    this.uiFunctionComponent.Function.SetCustomActions(customActions.Count == 0 ? null : customActions);
                }
            }
        }

        /// <summary>
        /// Processes DTM specific events sent from the backend assembly.
        /// </summary>
        /// <param name="eventMessages">Event messages sent by the responder</param>
        protected void OnDtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
        }
        #endregion
    }
}
