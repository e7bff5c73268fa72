namespace Welbetor.IA.Dtm.DRS.UI
{
    using System;
    using System.Collections.Generic;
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
    using Welbetor.IA.DRS.UI;
    using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
    using Welbetor.IA.Dtm.DRS.Datatypes.Messages;

    /// <summary>
    /// Ui Function
    /// </summary>
    [DtmUserInterfaceFunctionAttribute(8000)]
    [DtmUserInterfaceFunctionControlAttribute(Fdt.Deployment.UiControlType.Wpf, IsModal = false)]
    public class DRSUiFunction : IUserInterfaceFunction, IUIDataAccessAgent, IUIFunction
    {
        /// <summary>
        /// user control
        /// </summary>
        private UserControlAgent userControlAgent;

        /// <summary>
        /// function provider
        /// </summary>
        private IFunctionProvider functionProvider;

        /// <summary>
        /// function component
        /// </summary>
        private IUserInterfaceFunctionComponent uiFunctionComponent;

        /// <summary>
        /// Initialize member fields
        /// </summary>
        public DRSUiFunction()
        {
            // The same instance is passed twice, as data access agent and as UI function, so the
            // agent routes both requests and actions back into this class.
            this.userControlAgent = new UserControlAgent(this, this);

            // The call itself does nothing; touching the class runs its static constructor, which
            // hooks assembly resolution before any dependent type is loaded.
            AssemblyResolve.Resolve();

            // Stays false until BeginClose runs; once set it is never reset, so a closed function
            // stops pushing action lists to the frame.
            this.IsFunctionIsClosing = false;
        }

        /// <summary>
        /// Gets a value indicating whether is function is closing
        /// </summary>
        public bool IsFunctionIsClosing
        {
            get; private set;
        }

        /// <summary>
        /// Function clos
        /// </summary>  
        private void FunctionClose()
        {
            // Set before waiting for progress so that function-changed events raised during
            // shutdown are ignored.
            this.IsFunctionIsClosing = true;
        }

        /// <summary>
        /// Opens the external function editor.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">The user interface function component.</param>
        /// <param name="progress">Callback function which shall be invoked when the progress of the operation changed.</param>
        /// <param name="callback">Callback function which shall be invoked when the operation was finished.</param>
        /// <param name="asyncState">User-defined state object that is to be associated with the operation.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns>
        /// <seealso cref="M:Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunction.BeginInitialize(Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunctionComponent,Fdt.ProgressCallback,System.AsyncCallback,System.Object)" />
        public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Stored before the operation starts because the operation body, ProcessMessage and
            // the message box helpers all read this field.
            this.uiFunctionComponent = userInterfaceFunctionComponent;

            var opt = new DtmOperation("BeginInitialize", (context) =>
            {
                // Subscribes on the operation's own context rather than on the calling thread;
                // BeginClose removes the same handler.
                this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += new DtmUiEventOccuredEventHandler(this.OnDtmSpecificEventOccured);
            }, callback, asyncState);

            // The returned operation doubles as the IAsyncResult that EndInitialize must receive.
            this.uiFunctionComponent.DtmOperation.Start(opt);

            return opt;
        }

        /// <summary>
        /// Control loaded.
        /// </summary>     
        public void ControlLoaded()
        {
            // Guards against a missing agent; CreateControl has no such check and throws if the
            // provider is null.
            if (this.userControlAgent != null)
            {
                this.functionProvider = userControlAgent.GetFunctionProvider();

                if (this.functionProvider != null)
                {
                    // CreateControl also subscribes this handler, so calling both adds it twice
                    // and each change is pushed twice, while BeginClose removes only one
                    // subscription.
                    functionProvider.OnFunctionChanged += new FunctionChangedEventHandler(functionProvider_OnFunctionChanged);

                    // Forces an immediate change notification so the frame receives the current
                    // standard and custom actions without waiting for the first real change.
                    userControlAgent.InvalidateFunctionProviders();
                }
            }
        }

        /// <summary>
        /// Create control.
        /// </summary>
        /// <returns>wpf user control.</returns>
        public object CreateControl()
        {
            // The provider is taken before the view model is built so that action changes reach
            // the frame from the start.
            this.functionProvider = this.userControlAgent.GetFunctionProvider();
            this.functionProvider.OnFunctionChanged += new FunctionChangedEventHandler(this.functionProvider_OnFunctionChanged);

            // The view model keeps the agent and builds its action lists lazily on first binding.
            var vm = new DRSFunctionViewModel(userControlAgent);
            var view = new DRSFunctionView()
            {
                DataContext = vm,
            };

            return view;
        }

        /// <summary>
        /// Gets the DTM system GUI label.
        /// </summary>
        /// <value></value>
        /// <seealso cref="Fdt.Dtm.Ui.IDtmUiControl.DtmSystemGuiLabel" />
        public string DtmSystemGuiLabel
        {
            get;
            set;
        }

        /// <summary>
        /// Begins a request to close the external function editor.
        /// </summary>
        /// <param name="progress">Callback function which shall be invoked when the progress of the operation changed.</param>
        /// <param name="callback">Callback function which shall be invoked when the operation was finished.</param>
        /// <param name="asyncState">User-defined state object that is to be associated with the operation.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns>
        /// <seealso cref="M:Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunction.BeginClose(Fdt.ProgressCallback,System.AsyncCallback,System.Object)" />
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Unsubscribing from the provider is deferred into the operation, so it runs on the
            // operation context after the steps below.
            var opt = new DtmOperation("BeginClose", (context) => 
            {
                if (this.functionProvider != null)
                {
                    this.functionProvider.OnFunctionChanged -= new FunctionChangedEventHandler(functionProvider_OnFunctionChanged);
                }
            }, callback, asyncState);

            // Any failure while flagging the close or waiting for progress is swallowed so that
            // closing always goes on.
            try
            {
                this.FunctionClose();
                if (this.userControlAgent != null)
                {
                    // Blocks until running progress operations complete, so no progress update
                    // reaches a frame that is closing.
                    this.userControlAgent.FunctionContext.WaitProgressCompleted();
                }              
            }
            catch
            {               
            }

            // The component is null if BeginClose runs twice or before BeginInitialize; both cases
            // still return an operation.
            if (this.uiFunctionComponent != null)
            {
                if (this.uiFunctionComponent.DtmUiMessaging != null)
                {
                    this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= new DtmUiEventOccuredEventHandler(this.OnDtmSpecificEventOccured);
                }

                if (this.uiFunctionComponent.DtmOperation != null)
                {
                    // If DtmOperation is null the operation never starts, and EndClose on the
                    // result may then not complete.
                    this.uiFunctionComponent.DtmOperation.Start(opt);
                }

                // Cleared last, so later message box, progress or message calls on this instance
                // throw instead of reaching a closed frame.
                this.uiFunctionComponent = null;
            }

            return opt;
        }

        /// <summary>
        /// Ends the asynchronous operation of the BeginClose method.
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult that stores the state information and any user defined data for this asynchronous operation. </param>
        /// <seealso cref="M:Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunction.EndClose(System.IAsyncResult)" />
        public void EndClose(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Ends the asynchronous operation of the BeginInitialize method.
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult that stores the state information and any user defined data for this asynchronous operation. </param>
        /// <seealso cref="M:Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunction.EndInitialize(System.IAsyncResult)" />
        public void EndInitialize(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Invokes the application specific custom action with the action Id.
        /// </summary>
        /// <param name="actionId">The Id of the application specific custom action.</param>
        /// <exception cref="Fdt.Dtm.Ui.UiFunctionNotAvailableException">Function not available in this situation.</exception>
        /// <exception cref="Fdt.Dtm.Ui.UiInternalErrorException">Function can't be called because of internal error. The open customization should write an entry into a dedicated log file.</exception>
        /// <seealso cref="M:Fdt.Dtm.Ui.IUiFunction.InvokeCustomAction(System.Int32)" />
        public void InvokeCustomAction(int actionId)
        {
            // Throws if no provider was obtained, that is, if neither CreateControl nor
            // ControlLoaded found one.
            this.functionProvider.InvokeCustomAction(actionId);
        }

        /// <summary>
        /// Invokes the standard action.
        /// </summary>
        /// <param name="action">action id</param>
        /// <exception cref="Fdt.Dtm.Ui.UiFunctionNotAvailableException">Function not available in this situation.</exception>
        /// <exception cref="Fdt.Dtm.Ui.UiInternalErrorException">Function can't be called because of internal error. The open customization should write an entry into a dedicated log file.</exception>
        /// <seealso cref="M:Fdt.Dtm.Ui.IUiFunction.InvokeStandardAction(Fdt.Dtm.Functions.StandardActionId)" />
        public void InvokeStandardAction(StandardActionId action)
        {
            this.functionProvider.InvokeStandardAction((Welbetor.IA.AdvanceFunction.UI.DataTypes.YStandardActionId)action);
        }

        /// <summary>
        /// Gets the operation mode.
        /// </summary>
        /// <value></value>
        /// <seealso cref="Fdt.Dtm.Ui.IUiControl.OperationMode" />
        public UiOperationMode OperationMode
        {
            get
            {
                // Always user mode whatever the frame state.
                return UiOperationMode.User;
            }
        }

        /// <summary>
        /// Possibles the deadlock detected.
        /// </summary>
        /// <param name="diagnosticInformation">The diagnostic information.</param>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }

        /// <summary>
        /// Process the requests sent from UiSever, and invoke the callback after the process completed.
        /// </summary>
        /// <param name="requests">The requests.</param>
        /// <param name="callback">The callback.</param>
        public virtual void ProcessMessage(List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionRequestMessage> requests, Action<List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage>> callback)
        {
            // Null or empty input answers the callback with null at once, without sending anything
            // to the device manager.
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
                FdtList<DtmRequestMessage> requestMessages = new FdtList<DtmRequestMessage>();
                requests.ForEach((r) =>
                {
                    // Each request is wrapped with the invoke id of this function instance so
                    // responses are routed back to it.
                    requestMessages.Add(new DRSDtmRequestMessage(this.uiFunctionComponent.Function.InvokeId, r));
                });

                // The caller's callback rides along as the async state and is read back from the
                // result below.
                this.uiFunctionComponent.DtmUiMessaging.BeginSendMessages(requestMessages, null, (result) =>
                   {
                       FdtList<DtmResponseMessage> responseMessages = null;
                       // A failed send answers the caller's callback with null.
                       try
                       {
                           responseMessages = this.uiFunctionComponent.DtmUiMessaging.EndSendMessages(result);
                       }
                       catch (Exception)
                       {
                           if (callback != null)
                           {
                               callback(null);
                           }

                           return;
                       }

                       // An empty response list also skips the callback.
                       if (responseMessages != null && responseMessages.Count > 0)
                       {
                           List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage> rmessages = new List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage>();

                           foreach (var i in responseMessages)
                           {
                               // Every response must be a DRSDtmResponseMessage; any other type
                               // causes a null reference here.
                               rmessages.Add((i as DRSDtmResponseMessage).ResponseMessage);
                           }

                           var action = new Action(() =>
                           {
                               var callBackAction = result.AsyncState as Action<List<Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage>>;
                               callBackAction(rmessages);
                           });

                           // Runs the callback on a thread-pool thread so the messaging completion
                           // thread is released; callers must marshal to the UI thread themselves.
                           action.BeginInvoke(null, null);
                       }
                   }, callback);

            }
        }

        /// <summary>
        /// Sends the close request.
        /// </summary>
        public virtual void SendCloseRequest()
        {
            // Asks the frame to close this function; the frame is then expected to call
            // BeginClose.
            this.uiFunctionComponent.Function.SendCloseRequest();
        }

        #region AdvanceFunctionHostAgent

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="defaultResult">The default result.</param>
        /// <returns></returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return this.uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption, button, icon, defaultResult);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="icon">The icon.</param>
        /// <returns></returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            // Passing None as default makes this overload behave like the five-argument one with
            // no preselected button.
            MessageBoxResult defaultResult = MessageBoxResult.None;
            defaultResult = this.uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption, button, icon, defaultResult);
            return defaultResult;
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <returns></returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button)
        {
            return this.uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption, button);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <returns></returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
        {
            return this.uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText, caption);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <returns></returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText)
        {
            return this.uiFunctionComponent.FrameUi.ShowMessageBox(messageBoxText);
        }

        /// <summary>
        /// Shows the progress.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="cancelCallback">The cancel callback.</param>
        /// <returns></returns>
        public IProgressUi ShowProgress(string message, Welbetor.IA.Dtm.AdvanceFunction.UI.Interface.CancelEventHandler cancelCallback)
        {
            var progress = this.uiFunctionComponent.FrameUi.ShowProgress(message, (sender, e) =>
            {
                // The frame calls this when the user cancels; a missing cancel callback means
                // there is nobody to tell.
                if (cancelCallback != null)
                {
                    cancelCallback();
                }
            });

            // Wraps the frame progress so callers see the library's progress interface instead of
            // the FDT one.
            return new DRSProgressUI() { FdtProgress = progress };
        }
        #endregion

        #region Function provider event handler

        /// <summary>
        /// Functions the provider_ on function changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void functionProvider_OnFunctionChanged(object sender, EventArgs e)
        {
            // Changes are ignored before initialization, after close, and while closing.
            if (this.uiFunctionComponent != null && !this.IsFunctionIsClosing)
            {
                FdtList<StandardActionItem> standardActions = new FdtList<StandardActionItem>();
                {
                    foreach (var a in this.functionProvider.StandardActions)
                    {
                        standardActions.Add(new StandardActionItem(a.Enabled, (StandardActionId)a.ActionId));
                    }
                }

                // An empty list is sent as null, for example zero standard actions gives
                // SetStandardActions(null).
                this.uiFunctionComponent.Function.SetStandardActions(standardActions.Count == 0 ? null : standardActions);

                FdtList<ApplicationSpecificActionItem> customActions = new FdtList<ApplicationSpecificActionItem>();
                {
                    foreach (var c in this.functionProvider.CustomActions)
                    {
                        customActions.Add(new ApplicationSpecificActionItem(c.Enabled, c.ID, c.Label, c.Descriptor));
                    }
                }

                // Same rule for custom actions: none gives null.
                this.uiFunctionComponent.Function.SetCustomActions(customActions.Count == 0 ? null : customActions);
            }
        }
        #endregion

        protected void OnDtmSpecificEventOccured(FdtList<Fdt.Dtm.DtmEventMessage> eventMessages)
        {

        }
    }
}
