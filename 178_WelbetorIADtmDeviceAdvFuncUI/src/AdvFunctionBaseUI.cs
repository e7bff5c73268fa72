using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Ui;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;

namespace Welbetor.IA.Dtm.Device.AdvFunc.UI
{
    /// <summary>
    /// Provide the base logic of the UI Function section, and it should be inherited by the each AdvanceDevice's UI Function section.
    /// </summary>
    public abstract class AdvFunctionBaseUI : IUserInterfaceFunction, IUIDataAccessAgent, IUIFunction
    {
        /// <summary>
        /// UI Function component of Master DTM
        /// </summary>
        protected IUserInterfaceFunctionComponent uiFunctionComponent;

        /// <summary>
        /// Function provider for Master DTM
        /// </summary>
        protected IFunctionProvider functionProvider;

        #region create IProgressUi
        /// <summary>
        /// call Ui function,create IProgressUi.
        /// </summary>
        /// <param name="message">IProgressUi message.</param>
        /// <param name="cancelCallback">canceled event handler</param>
        /// <returns>IProgressUi,return null if cannot create.</returns>
        public IProgressUi ShowProgress(String message,CancelEventHandler cancelCallback)
        {
            // Always returns null, so callers must cope with having no progress UI.
            return null;
        }
        #endregion

        #region ShowMessageBox
        /// <summary>
        /// Displays a window that displays a message and returns a result.
        /// </summary>
        /// <param name="messageBoxText">A <see cref="T:System.String"/> that specifies the text displayed by the message box.</param>
        /// <param name="caption">A <see cref="T:System.String"/> that specifies the title bar caption displayed by the message box.</param>
        /// <param name="button">A <see cref="T:System.Windows.MessageBoxButton"/> that specifies the buttons that are displayed on the message box.</param>
        /// <param name="icon">A <see cref="T:System.Windows.MessageBoxImage"/> that specifies the icon that is displayed by the message box.</param>
        /// <param name="defaultResult">A <see cref="T:System.Windows.MessageBoxResult"/> that specifies the default result of the message box.</param>
        /// <returns>A <see cref="T:System.Windows.MessageBoxResult"/> that specifies which message box button is clicked by the user.Retrun None if no one was found.</returns>
        public MessageBoxResult ShowMessageBox(String messageBoxText, String caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            // None is the result whenever the component or its frame UI is missing, so no dialog
            // is shown.
            MessageBoxResult result = MessageBoxResult.None;
            if (this.uiFunctionComponent != null && this.uiFunctionComponent.FrameUi != null)
            {
                result = this.uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption, button, icon, defaultResult);
            }
            return result;
        }

        /// <summary>
        /// Displays a window that displays a message and returns a result.
        /// </summary>
        /// <param name="messageBoxText">A <see cref="T:System.String"/> that specifies the text displayed by the message box.</param>
        /// <param name="caption">A <see cref="T:System.String"/> that specifies the title bar caption displayed by the message box.</param>
        /// <param name="button">A <see cref="T:System.Windows.MessageBoxButton"/> that specifies the buttons that are displayed on the message box.</param>
        /// <param name="icon">A <see cref="T:System.Windows.MessageBoxImage"/> that specifies the icon that is displayed by the message box.</param>
        /// <returns>A <see cref="T:System.Windows.MessageBoxResult"/> that specifies which message box button is clicked by the user.Retrun None if no one was found.</returns>
        public MessageBoxResult ShowMessageBox(String messageBoxText, String caption, MessageBoxButton button, MessageBoxImage icon)
        {
            MessageBoxResult result = MessageBoxResult.None;
            if (this.uiFunctionComponent != null && this.uiFunctionComponent.FrameUi != null)
            {
                // The default result passed to the frame is None, since this overload takes none
                // from the caller.
                result = this.uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption, button, icon, result);
            }
            return result;
        }

        /// <summary>
        /// Displays a window that displays a message and returns a result.
        /// </summary>
        /// <param name="messageBoxText">A <see cref="T:System.String"/> that specifies the text displayed by the message box.</param>
        /// <param name="caption">A <see cref="T:System.String"/> that specifies the title bar caption displayed by the message box.</param>
        /// <param name="button">A <see cref="T:System.Windows.MessageBoxButton"/> that specifies the buttons that are displayed on the message box.</param>
        /// <returns>A <see cref="T:System.Windows.MessageBoxResult"/> that specifies which message box button is clicked by the user.Retrun None if no one was found.</returns>
        public MessageBoxResult ShowMessageBox(String messageBoxText, String caption, MessageBoxButton button)
        {
            return this.uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption, button);
        }

        /// <summary>
        /// Displays a window that displays a message and returns a result.
        /// </summary>
        /// <param name="messageBoxText">A <see cref="T:System.String"/> that specifies the text displayed by the message box.</param>
        /// <param name="caption">A <see cref="T:System.String"/> that specifies the title bar caption displayed by the message box.</param>
        /// <returns>A <see cref="T:System.Windows.MessageBoxResult"/> that specifies which message box button is clicked by the user.Retrun None if no one was found.</returns>
        public MessageBoxResult ShowMessageBox(String messageBoxText, String caption)
        {
            MessageBoxResult result = MessageBoxResult.None;
            if (this.uiFunctionComponent != null && this.uiFunctionComponent.FrameUi != null)
            {
                result = this.uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption);
            }
            return result;
        }

        /// <summary>
        /// Displays a window that displays a message and returns a result.
        /// </summary>
        /// <param name="messageBoxText">A <see cref="T:System.String"/> that specifies the text displayed by the message box.</param>
        /// <returns>A <see cref="T:System.Windows.MessageBoxResult"/> that specifies which message box button is clicked by the user.Retrun None if no one was found.</returns>
        public MessageBoxResult ShowMessageBox(String messageBoxText)
        {
            MessageBoxResult result = MessageBoxResult.None;
            if (this.uiFunctionComponent != null && this.uiFunctionComponent.FrameUi != null)
            {
                result = this.uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText);
            }
            return result;
        }
        #endregion

        #region Dtm properties
        /// <summary>
        /// Gets or sets the dtm system GUI label.
        /// </summary>
        /// <value>The dtm system GUI label.</value>
        public string DtmSystemGuiLabel { get; set; }


        /// <summary>
        /// Gets the operation mode of the DTM.
        /// </summary>
        /// <value>The operation mode.</value>
        public UiOperationMode OperationMode { get { return UiOperationMode.OnlineWithoutLiveList; } }
        #endregion

        #region InvokeStandardAction
        /// <summary>
        /// Invokes a standard function.
        /// </summary>
        /// <param name="action">The action.</param>
        public void InvokeStandardAction(StandardActionId action)
        {
            if (this.functionProvider != null)
            {
                this.functionProvider.InvokeStandardAction((YStandardActionId)action);
            }
        }
        #endregion

        #region InvokeCustomAction
        /// <summary>
        /// Handles the invocation of a custom action.
        /// </summary>
        /// <param name="actionId">The action.</param>
        public void InvokeCustomAction(int actionId)
        {
            if (this.functionProvider != null)
            {
                this.functionProvider.InvokeCustomAction(actionId);
            }
        }
        #endregion

        #region PossibleDeadlockDetected
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }
        #endregion

        #region BeginInitialize
        /// <summary>
        /// Begins the initialization of the user interface function.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">The DTM user interface function component. Use this parameter to get the DTM UI messaging component, see <see cref="T:Fdt.Dtm.CommonComponent.IUserInterfaceFunctionComponent"/>.</param>
        /// <param name="progress">The delegate implemented by the client tool. This delegate is used by the user control if it executes a long running task.</param><param name="callback">An optional asynchronous callback to be called when the initialization is complete.</param><param name="asyncState">A user-provided object that distinguishes this particular asynchronous request from other requests.</param>
        /// <returns>
        /// Returns an IAsyncResult that represents an asynchronous operation.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The client tool provides this method with the IUserInterfaceFunctionComponent object. The client tool will call AsyncCallback delegate after the initialization process has been completed. This method has to perform the initialization process asynchronously.
        /// </para>
        /// <para>
        /// The IUserInterfaceFunctionComponent provides a DtmUiMessaging component that the DTM can use to notify the client tool of such events as refresh messages.
        /// </para>
        /// </remarks>
        /// <exception cref="T:System.ObjectDisposedException">The DTM is disposed.</exception>
        public virtual IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The component must be stored before the operation starts, because the queued lambda
            // reads it from the field.
            this.uiFunctionComponent = userInterfaceFunctionComponent;
            DtmOperation dtmOperation = new DtmOperation("BeginInitialize",
                context =>
                {
                    // The subscription is made inside the linear operation, so it runs on the
                    // frame's operation sequence rather than on the caller's thread.
                    this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += OnDtmSpecificEventOccured;
                },
                callback,
                asyncState);
            // Linear execution orders this step with the other operations the frame runs for this
            // DTM.
            this.uiFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Linear);
            // This hook runs right after the operation is queued. It does not wait for the
            // subscription to finish, so overrides must not depend on it.
            DoBeginInitializeOperation();
            return dtmOperation;
        }

        /// <summary>
        /// Do begin initialize operation. Can be override in sub class.
        /// </summary>
        protected virtual void DoBeginInitializeOperation()
        {
        }
        #endregion

        #region EndInitialize
        /// <summary>
        /// Ends the initialization of the user interface function.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        /// <returns>
        /// Returns Nothing.
        /// </returns>
        /// <remarks>
        /// The client tool provides this method with the IAsyncResult that was passed to the callback delegate.
        /// </remarks>
        /// <exception cref="T:System.ArgumentException">
        /// Thrown when the IAsyncResult pointing to the wrong AsyncResult or when the client is trying to call EndInitialize more than once for a given IAsyncResult.
        /// </exception>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            // The frame requires EndInitialize once for each BeginInitialize, with the same
            // IAsyncResult it returned.
            DtmOperation.End(asyncResult);
        }
        #endregion

        #region BeginClose
        /// <summary>
        /// Begins the closing of the user interface function.
        /// </summary>
        /// <param name="progress">The progress delegate implemented by the client tool.</param><param name="callback">An optional asynchronous callback to be called when the closing is complete.</param><param name="asyncState">A user-provided object that distinguishes this particular asynchronous request from other requests.</param>
        /// <returns>
        /// Returns an IAsyncResult that represents an asynchronous operation.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The client tool calls this method when the user closes the user interface. The client tool provides an AsyncCallback delegate to be called after the closing process has been performed.
        /// </para>
        /// <para>
        /// The DTM performs its own closing process asynchronously. The DTM always completes the closing process independent of the client tool waiting for the close to complete - even if the client tool does not provide an asynchronous callback.
        /// </para>
        /// See Also <see cref="M:Fdt.Dtm.CommonComponent.IUserInterfaceFunction.EndClose(System.IAsyncResult)"/>
        /// </remarks>
        /// <exception cref="T:System.ObjectDisposedException">The DTM is disposed.</exception>
        public virtual IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // This runs first and blocks until the close provider allows closing, so the
            // unsubscription and the clearing of the component come only after that.
            DoBeginCloseOperation();
            // The lambda uses functionProvider and not uiFunctionComponent, so clearing the
            // component below does not affect it.
            var begin = new DtmOperation("BeginClose", context =>
            {
                if (this.functionProvider != null)
                {
                    this.functionProvider.OnFunctionChanged -= OnFunctionChanged;
                }
            },
            callback,
            asyncState);

            if (uiFunctionComponent != null)
            {
                if (uiFunctionComponent.DtmUiMessaging != null)
                {
                    // The event handler is removed here, at once, rather than inside the
                    // operation.
                    uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= OnDtmSpecificEventOccured;
                }
                if (uiFunctionComponent.DtmOperation != null)
                {
                    // The component is captured here, before the field is set to null below.
                    uiFunctionComponent.DtmOperation.Start(begin, DtmOperationExecutionType.Linear);
                }
                // After this point every method guarded by a null component check becomes a no-op.
                this.uiFunctionComponent = null;
            }
            return begin;
        }

        /// <summary>
        /// Do begin close operation. Can be overwrite in sub class.
        /// </summary>
        protected virtual void DoBeginCloseOperation()
        {
            try
            {
                // When no close provider exists, closing goes ahead without waiting.
                if (BeginCloseOperation != null)
                {
                    BeginCloseOperation.BeginClose();
                    // The loop checks CanClose at least once after BeginClose, and keeps going
                    // until it returns true.
                    do
                    {
                        // Pumping messages keeps the UI thread processing while this call blocks
                        // it. Each poll waits 100 ms.
                        System.Windows.Forms.Application.DoEvents();
                        Thread.Sleep(100);
                    }
                    while (!BeginCloseOperation.CanClose());
                }
            }
            catch
            {
            }
        }
        #endregion

        #region SendCloseRequest
        /// <summary>
        /// Sends a close request to the frame application through the user interface function component.
        /// </summary>
        public virtual void SendCloseRequest()
        {
            try
            {
                if (this.uiFunctionComponent != null && this.uiFunctionComponent.Function != null)
                {
                    // Any exception from the frame is swallowed, so a close request that fails
                    // leaves the UI open without an error.
                    this.uiFunctionComponent.Function.SendCloseRequest();
                }
            }
            catch
            {
            }
        }
        #endregion

        #region EndClose
        /// <summary>
        /// Ends the close.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public void EndClose(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }
        #endregion

        #region CreateControl
        /// <summary>
        /// Creates user control for master DTM.
        /// </summary>
        /// <returns></returns>
        public object CreateControl()
        {
            // The provider is fetched before the control is created, so changes to its actions
            // reach the frame from the start.
            this.functionProvider = this.UserControlAgent.GetFunctionProvider();
            if (this.functionProvider != null)
            {
                this.functionProvider.OnFunctionChanged += OnFunctionChanged;
            }
            // The actual view is built by the agent; this method only wires up the function
            // provider.
            return this.UserControlAgent.CreateControl();
        }
        #endregion

        #region ControlLoaded
        /// <summary>
        /// Gets the function provider and listens to its function changes when the control has been loaded.
        /// </summary>
        public virtual void ControlLoaded()
        {
            if (this.UserControlAgent != null)
            {
                // The provider field is replaced with the agent's current provider on every load.
                this.functionProvider = this.UserControlAgent.GetFunctionProvider();
                if (this.functionProvider != null)
                {
                    this.functionProvider.OnFunctionChanged += OnFunctionChanged;
                }
            }
        }
        #endregion

        /// <summary>
        /// Userconrol agent which is used to create controls.
        /// </summary>
        protected abstract IUserControlAgent UserControlAgent { get; }

        /// <summary>
        /// Begin close operation data provider
        /// </summary>
        protected abstract IBeginCloseOperation BeginCloseOperation { get; }

        /// <summary>
        /// Implements pefered processing by the UI to process the messages and update its controls. Can be override by sub class if we want to chang the processing logic.
        /// </summary>
        /// <param name="requests">The messages to be processed.</param>
        /// <param name="callback">Callback method which will be called after the processing has been finished.</param>
        /// <remarks>Messages are expected to be processed in FIFO manner. Within the callback method, UI controls need to be updated according to the messages' content.</remarks>
        public virtual void ProcessMessage(List<AdvanceFunctionRequestMessage> requests, Action<List<AdvanceFunctionResponseMessage>> callback)
        {
            // For null or empty input, the callback receives null at once and nothing is sent.
            if (requests == null || requests.Count == 0)
            {
                if (callback != null)
                {
                    callback(null);
                }
                return;
            }

            if (requests != null && requests.Count > 0)
            {
                var requestMessages = new FdtList<DtmRequestMessage>();
                // Every request is tagged with the function's current InvokeId, so the frame can
                // tie the replies to this UI function.
                requests.ForEach(r => requestMessages.Add(this.CreateDtmRequestMessage(uiFunctionComponent.Function.InvokeId, r)));

                IAsyncResult resultAsync = null;
                // The callback is passed as the async state and cast back in the completion
                // lambda, so it must be an Action of the response list.
                resultAsync = this.uiFunctionComponent.DtmUiMessaging.BeginSendMessages(requestMessages, null, 
                    (result) => 
                    {
                        FdtList<DtmResponseMessage> response = null;
                        try
                        {
                            // The result handed to the completion is used, so a completion that
                            // runs before BeginSendMessages returns still ends the right operation.
                            response = this.uiFunctionComponent.DtmUiMessaging.EndSendMessages(result);
                        }
                        catch (Exception)
                        { }
                        // The callback receives null, not an empty list, when there are no
                        // responses.
                        if (response != null && response.Count > 0)
                        {
                            List<AdvanceFunctionResponseMessage> list = new List<AdvanceFunctionResponseMessage>();
                            foreach (var resMsg in response)
                            {
                                // Parsed replies keep the order of the frame's response list.
                                list.Add(this.ParseDtmResponseMessage(resMsg));
                            }
                            ((Action<List<AdvanceFunctionResponseMessage>>)(result.AsyncState)).Invoke(list);
                        }
                        else
                        {
                            ((Action<List<AdvanceFunctionResponseMessage>>)(result.AsyncState)).Invoke(null);
                        }
                    }, callback);
            }
        }

        #region Unknow
        #region OnFunctionChanged
        /// <summary>
        /// Mirrors the provider's current standard and custom actions into the frame each time the
        /// provider reports a change.
        /// </summary>
        private void OnFunctionChanged(object sender, EventArgs e)
        {
            // Nothing is pushed once BeginClose has cleared the component.
            if (uiFunctionComponent != null)
            {
                FdtList<StandardActionItem> standardActionItems = new FdtList<StandardActionItem>();
                if (this.functionProvider != null)
                {
                    foreach (var item in this.functionProvider.StandardActions)
                    {
                        standardActionItems.Add(new StandardActionItem(item.Enabled, (StandardActionId)item.ActionId));
                    }
                    // An empty action list is sent to the frame as null.
                    this.uiFunctionComponent.Function.SetStandardActions(standardActionItems.Count == 0 ? null : standardActionItems);
                    FdtList<ApplicationSpecificActionItem> applicationSpecificActionItems = new FdtList<ApplicationSpecificActionItem>();
                    foreach (var item in this.functionProvider.CustomActions)
                    {
                        applicationSpecificActionItems.Add(new ApplicationSpecificActionItem(item.Enabled, item.ID, item.Label, item.Descriptor));
                    }
                    // Custom actions follow the same rule: when there are none, null is sent.
                    this.uiFunctionComponent.Function.SetCustomActions(applicationSpecificActionItems.Count == 0 ? null : applicationSpecificActionItems);
                }
            }
        }
        #endregion

        #region OnDtmSpecificEventOccured
        protected void OnDtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
        }
        #endregion

        #region ParseDtmResponseMessage
        /// <summary>
        /// Parse DTM response message to AdvanceFunctionResponseMessage
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        protected abstract AdvanceFunctionResponseMessage ParseDtmResponseMessage(DtmResponseMessage response);
        #endregion


        /// <summary>
        /// Create Dtm request message corresponding to message will be processed.
        /// </summary>
        /// <param name="request">The UI request message.</param>
        /// <returns></returns>
        protected abstract AdvFuncDtmRequestMessage CreateDtmRequestMessage(Guid invokeId, AdvanceFunctionRequestMessage request);
        #endregion
    }
}
