namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification
{
    using Fdt;
    using Fdt.Deployment;
    using Fdt.Dtm.CommonComponent.Contract;
    using Fdt.Dtm.CommonComponent.Contract.Configuration;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Dtm.CommonComponent.Contract.UserInterface;
    using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Fdt.Dtm.Functions;
    using Fdt.Dtm.Ui;
    using Fdt.Frame.Ui;
    using System;
    using System.Threading;
    using Welbetor.IA.Rcct.Common.Utilities;
    using Welbetor.IA.Rcct.Dtm.Message;
    using Welbetor.IA.Rcct4.Dtm.Ui.Verification.Properties;
    using Welbetor.IA.Rcct4.Dtm.Ui.Verification.View;
    using Welbetor.IA.Rcct4.Dtm.Ui.Verification.ViewModel;
    using System.Windows;
    using Fdt.Dtm;
    using System.ComponentModel;
    using Welbetor.IA.Rcct.Dtm.Message.EventMessage;

    /// <summary>
    /// The user interface function class responsible for initializing the user interface
    /// </summary>
    /// <seealso cref="IUserInterfaceFunction" />
    [DtmUserInterfaceFunctionAttribute(7002)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf, IsModal = false)]
    public class VerificationUiFunction : IUserInterfaceFunction, IDisposable
    {
        #region Private Variables

        /// <summary>
        /// Set when the view model starts a job and cleared when it completes. BeginClose waits
        /// only while this is true.
        /// </summary>
        private bool isActionExecutionInProgress;
        private VerificationView view;
        private VerificationViewModel viewModel;
        private IUserInterfaceFunctionComponent uiFunctionComponent;
        private IProgressUi progress;
        /// <summary>
        /// Created by BeginClose, and signalled by the completion handler so the close can go
        /// ahead.
        /// </summary>
        private AutoResetEvent notifyComplete;
        /// <summary>
        /// Once true, the completion handler only clears the flag and signals notifyComplete. It
        /// leaves the menu actions alone, because the function is about to be disposed.
        /// </summary>
        private bool isClosing;
        /// <summary>
        /// One instance is reused for every progress update after the progress dialog is first
        /// shown.
        /// </summary>
        private ProgressInfo progInfo = new ProgressInfo();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the function context
        /// </summary>
        /// <value>
        /// The function context.
        /// </value>
        public FunctionContext Context
        {
            get
            {
                // Created lazily so the view model (at init) and the view (at creation and on
                // load) all get the same instance.
                if (context == null)
                {
                    context = new FunctionContext();
                }

                return context;
            }
        }

        private FunctionContext context;

        /// <summary>
        /// Gets or sets the DTM system GUI label.
        /// </summary>
        public string DtmSystemGuiLabel { get; set; }

        #endregion

        #region Interface Functions

        /// <summary>
        /// Ends the close.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        public void EndClose(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Ends the initialize.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Invokes the custom action.
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        public void InvokeCustomAction(int actionId)
        {
            // These ids must match the ids given to the custom actions in GetCustomActions: 1
            // activates, 2 refreshes. Any other id is ignored.
            switch (actionId)
            {
                case 1:
                    this.viewModel.ActivateVM.OnActivate();
                    break;
                case 2:
                    this.viewModel.ReportVM.OnRefresh();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Invokes the standard action.
        /// </summary>
        /// <param name="action">The action.</param>
        public void InvokeStandardAction(StandardActionId action)
        {
            // Only Close is handled. Help is always offered disabled, so it never reaches here.
            if (action == StandardActionId.Close)
            {
                this.CloseVerficationFunction();
            }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Closes the Verification Function.
        /// </summary>
        void CloseVerficationFunction()
        {
            // This asks the frame to close, and the frame then drives BeginClose. Nothing is torn
            // down here directly.
            uiFunctionComponent.Function.SendCloseRequest();
        }

        /// <summary>
        /// Gets the operation mode.
        /// </summary>
        public UiOperationMode OperationMode
        {
            get { return UiOperationMode.Modeless; }
        }

        /// <summary>
        /// Possible deadlock of the DTM has been detected using this method. Customize your response to this event.
        /// </summary>
        /// <param name="diagnosticInformation">Diagnostic information provided by the DTM framework</param>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Property Changed event handler of VerificationViewModel
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of CurrentState rebuilds the menu actions. A null or empty property
            // name (all properties changed) is ignored.
            if (!string.IsNullOrEmpty(e.PropertyName) && e.PropertyName.Equals("CurrentState"))
            {
                this.SetCustomActions(this.GetCustomActions(true, this.viewModel.CurrentState));
                this.SetStandardActions(this.GetStandardActions(true));
            }
        }

        /// <summary>
        /// Gets the standard actions.
        /// </summary>
        /// <returns>Standard Action List</returns>
        private FdtList<StandardActionItem> GetStandardActions(bool canExecute = true)
        {
            FdtList<StandardActionItem> standardActions = new FdtList<StandardActionItem>();
            standardActions.Add(new StandardActionItem(canExecute, StandardActionId.Close));
            // Help is always listed but never enabled. Only Close follows canExecute.
            standardActions.Add(new StandardActionItem(false, StandardActionId.Help));
            return standardActions;
        }

        /// <summary>
        /// Add custom actions based on the view
        /// </summary>
        private FdtList<ApplicationSpecificActionItem> GetCustomActions(bool canExeute, VerificationState state)
        {
            FdtList<ApplicationSpecificActionItem> customActions = new FdtList<ApplicationSpecificActionItem>();
            // Activate offers action 1, and both report states offer action 2. GenerateReport and
            // any other state give an empty list, which clears the custom actions.
            switch (state)
            {
                case VerificationState.Activate:
                    customActions.Add(new ApplicationSpecificActionItem(canExeute, 1, Resources.Activate, Resources.Activate));
                    break;
                case VerificationState.ReportViewer:
                case VerificationState.ReportViewerStandard:
                    customActions.Add(new ApplicationSpecificActionItem(canExeute, 2, Resources.Refresh, Resources.Refresh));
                    break;
                default:
                    break;
            }

            return customActions;
        }

        /// <summary>
        /// Sets the custom actions.
        /// </summary>
        /// <param name="customActions">The custom actions.</param>
        private void SetCustomActions(FdtList<ApplicationSpecificActionItem> customActions)
        {
            if (customActions == null)
            {
                return;
            }

            // Frame errors are logged and not rethrown. The previous menu then stays in place.
            try
            {
                uiFunctionComponent.Function.SetCustomActions(customActions);
            }
            catch (FdtInvalidStateException exception)
            {
                uiFunctionComponent.Logger.LogError(this, exception.Message);
            }
            catch (FdtOperationFailedException exception)
            {
                uiFunctionComponent.Logger.LogError(this, exception.Message);
            }
        }

        /// <summary>
        /// Sets the standard actions.
        /// </summary>
        /// <param name="standardActions">The standard actions.</param>
        private void SetStandardActions(FdtList<StandardActionItem> standardActions)
        {
            if (standardActions == null) return;

            try
            {
                uiFunctionComponent.Function.SetStandardActions(standardActions);
            }
            catch (FdtInvalidStateException exception)
            {
                uiFunctionComponent.Logger.LogError(this, exception.Message);
            }
            catch (FdtOperationFailedException exception)
            {
                uiFunctionComponent.Logger.LogError(this, exception.Message);
            }
        }

        #endregion

        #region Asynchronous Methods

        /// <summary>
        /// Delegate method to invoke start the close process. This function enables a DTM user interface to inform the
        /// DTM component that the DTM user interface wants to close the DTM user interface function. The DTM cannot
        /// guarantee that the user interface will be closed at the exact moment this function is called because the DTM
        /// may have to cancel running operations. Therefore the DTM informs the user interface that it will be closed
        /// with the CloseSync(CloseReason closeReason) method. The DTM component must ensure this function limits it's
        /// use of CPU, IO, network resources, and storage resources to at most 10% for a minimum of 50000 ticks (5 ms).
        /// <note type="fdt12">
        /// The timeout mechanism was changed from 50 ms to 5 ms. Please check timeout values.
        /// </note>
        /// </summary>
        /// <param name="progress">Callback which can used from the DTM Component to report its progress for the current operation.</param>
        /// <param name="callback">Callback function that is invoked when the initialization has ended.</param>
        /// <param name="asyncState">Contains the DTM-specific information of the operation being ended.</param>
        /// <returns>end status of the operation</returns>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            DtmOperation operation = new DtmOperation(
                "BeginClose",
                (context) =>
                {
                    // Unsubscribed first so state changes during the wait below cannot put menu
                    // actions back on a function that is closing.
                    this.viewModel.PropertyChanged -= new PropertyChangedEventHandler(this.OnPropertyChanged);

                    // isClosing is set before the wait starts, so the completion handler
                    // signals instead of restoring the menu.
                    this.notifyComplete = new AutoResetEvent(false);
                    this.isClosing = true;
                    Thread.MemoryBarrier();
                    if (this.isActionExecutionInProgress)
                    {
                        // Waits at most 50000 ms (50 s) for the running job to report completion.
                        // On timeout it goes on and disposes anyway.
                        this.notifyComplete.WaitOne(50000);//Max wait time 50 s 
                    }

                    // Reached both after a completed job and after a timed-out wait.
                    this.Dispose();
                },
                callback,
                asyncState);

            uiFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous);
            return operation;
        }
        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // Assumes BeginInitialize created the view model and hooked the event. Calling it
            // earlier throws.
            this.viewModel.Dispose();
            this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= new DtmUiEventOccuredEventHandler(OnDtmSpecificEventOccured);
            if (this.progress != null)
            {
                // Driven to 100 percent before disposal so the frame's progress display finishes
                // rather than being cut off mid-way.
                this.progress.UpdateProgress((new ProgressInfo(100)));
                this.progress.Dispose();
                this.progress = null;
            }
        }


        #endregion

        #region Synchronous_Methods

        /// <summary>
        /// Delegate method to start the initialization. This function is called by the fdt after it has provided the
        /// user interface with the required DTM component interfaces (IFunctionComponent for a functional component and
        /// DtmUserInterfaceFunction for a user interface) and before the user interface window is shown.
        /// <note type="fdt12">
        /// The timeout mechanism was changed from 50 ms to 5 ms. Please check timeout values.
        /// </note>
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">The user interface function component.</param>
        /// <param name="progress">Callback which can be used from the DTM Component to report its progress for the current operation.</param>
        /// <param name="callback">Callback function that is invoked when the initialization has ended.</param>
        /// <param name="asyncState">Contains the DTM-specific information of the operation being ended.</param>
        /// <returns>
        /// end status of the operation
        /// </returns>
        public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Stored before the operation starts, because both the lambda and the Start call below
            // read it.
            this.uiFunctionComponent = userInterfaceFunctionComponent;
            DtmOperation operation = new DtmOperation(
                "BeginInitialize",
                (context) =>
                {
                    // The view model exists only after this asynchronous step. CreateControl,
                    // ControlLoaded and Dispose all depend on it.
                    this.viewModel = new VerificationViewModel(this.uiFunctionComponent.Function.InvokeId, this.uiFunctionComponent) { FunctionContext = this.Context };
                    uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += OnDtmSpecificEventOccured;
                },
                callback,
                asyncState);

            uiFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous);
            return operation;
        }

        /// <summary>
        ///  Handles the DTM specific events.
        /// </summary>
        /// <param name="eventMessages">List of Event Messages in the DTM specific evnet</param>
        private void OnDtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
            // A null or empty list is ignored.
            if (eventMessages != null && eventMessages.Count > 0)
            {
                eventMessages.ForEach(eventMessage =>
                {
                    // An enable message carrying error information switches the view to the report
                    // viewer. The return skips only this message, and ForEach moves on to the next
                    // one.
                    if (eventMessage is TuCHEnableEventMessage && ((TuCHEnableEventMessage)eventMessage).ErrorInformation != null)
                    {
                        this.viewModel.CurrentState = VerificationState.ReportViewer;
                        return;
                    }

                    if (eventMessage is ProgressUpdateEventMessage)
                    {
                        ProgressUpdateEventMessage progressEventMessage = (ProgressUpdateEventMessage)eventMessage;
                        // The first progress message only opens the dialog, and its percentage is
                        // not applied. If that message has no text, no dialog opens and the next
                        // message tries again.
                        if (progress == null)
                        {
                            if (progressEventMessage.Message != null)
                            {
                                progress = this.uiFunctionComponent.FrameUi.ShowProgress(progressEventMessage.Message, null);
                            }
                        }
                        else
                        {
                            progInfo.PercentComplete = progressEventMessage.Percentage;
                            progInfo.Message = progressEventMessage.Message;
                            progress.UpdateProgress(progInfo);
                            // At 100 the dialog is closed and cleared, so the next job opens a
                            // fresh one. Clearing it also keeps Dispose from updating a closed
                            // dialog.
                            if (progInfo.PercentComplete == 100)
                            {
                                progress.Dispose();
                                progress = null;
                            }
                        }

                    }
                });
            }
        }

        /// <summary>
        /// This method is called when the control is loaded
        /// </summary>
        public void ControlLoaded()
        {
            // Checks the activation state once the control is shown.
            viewModel.ActivateVM.CheckValidation();
        }

        /// <summary>
        /// Creates this instance.
        /// </summary>
        /// <returns>The created instance</returns>
        public object CreateControl()
        {
            // Requires BeginInitialize to have finished, since the view model is used directly.
            this.view = new VerificationView();
            this.viewModel.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
            this.viewModel.OnVerificationActionExecutionStarted += viewModel_OnVerificationActionExecutionStarted;
            this.viewModel.OnVerificationActionExecutionCompleted += viewModel_OnVerificationActionExecutionCompleted;
            this.view.DataContext = this.viewModel;
            this.Context.Dispatcher = this.view.Dispatcher;
            this.Context.DisplayVisual = this.view;
            // Loaded can fire more than once. Each time it re-sets the dispatcher and visual and
            // hands the same context back to the view model, which received it at init before
            // these were set.
            this.view.Loaded += (s, e) =>
            {
                this.Context.Dispatcher = this.view.Dispatcher;
                this.Context.DisplayVisual = this.view;
                this.viewModel.FunctionContext = this.Context;
            };
            return this.view;
        }

        /// <summary>
        /// Event will invoke when VerificationActionExecutionStarted event is triggered in viewModel
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        void viewModel_OnVerificationActionExecutionStarted(object sender, VerificationActionExecutionEventArgs e)
        {
            // Set before the menu changes, so a close that arrives during them still waits for the
            // job.
            this.isActionExecutionInProgress = true;
            try
            {
                // While a job runs, Close is disabled and the custom action for the state is shown
                // disabled.
                this.uiFunctionComponent.Function.SetStandardActions(this.GetStandardActions(false));
                this.uiFunctionComponent.Function.SetCustomActions(this.GetCustomActions(false, e.State));
            }
            catch (FdtInvalidStateException exception)
            {
                this.uiFunctionComponent.Logger.LogError(this, exception.Message);
            }
            catch (FdtOperationFailedException exception)
            {
                this.uiFunctionComponent.Logger.LogError(this, exception.Message);
            }
        }

        /// <summary>
        /// Event will invoke when VerificationActionExecutionCompleted event is triggered in viewModel
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        void viewModel_OnVerificationActionExecutionCompleted(object sender, VerificationActionExecutionEventArgs e)
        {
            // During a close, this only releases BeginClose. Menus are not restored on a function
            // being disposed.
            this.isActionExecutionInProgress = false;
            Thread.MemoryBarrier();
            if (this.isClosing && this.notifyComplete != null)
            {
                this.notifyComplete.Set();
                return;
            }

            // Re-enables Close and the custom action for the state the job ended in.
            try
            {
                this.uiFunctionComponent.Function.SetStandardActions(this.GetStandardActions());
                this.uiFunctionComponent.Function.SetCustomActions(this.GetCustomActions(true, e.State));
            }
            catch (FdtInvalidStateException exception)
            {
                this.uiFunctionComponent.Logger.LogError(this, exception.Message);
            }
            catch (FdtOperationFailedException exception)
            {
                this.uiFunctionComponent.Logger.LogError(this, exception.Message);
            }
        }

        #endregion
    }
}
