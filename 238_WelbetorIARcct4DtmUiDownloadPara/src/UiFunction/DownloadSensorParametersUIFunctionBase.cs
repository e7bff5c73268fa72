/*
 * Runs the sensor-parameter download user interface inside the FDT frame. BeginInitialize must run
 * first: it stores the component, builds the view model and subscribes to DTM-specific events.
 * CreateControl then builds the view, binds it to the view model and hooks the view model's action
 * and property events. Progress-update event messages drive a frame progress display. A change of
 * ContinueDownload optionally downloads and then requests closing. BeginClose waits for any
 * running action through isActionExecutionInProgress, isClosing and notifyComplete, then disposes
 * the view model and progress display and unsubscribes.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.UiFunction
{
    using System;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows;
    using Fdt;
    using Fdt.Dtm;
    using Fdt.Dtm.CommonComponent.Contract;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Dtm.CommonComponent.Contract.UserInterface;
    using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Fdt.Dtm.Functions;
    using Fdt.Dtm.Ui;
    using Welbetor.IA.Rcct.Common.Utilities;
    using Welbetor.IA.Rcct.Dtm.Message.EventMessage;
    using Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.UiFunction;

    /// <summary>
    /// User Interface Function Base class for Download Sensor Parameters UiFunction
    /// </summary>
    public class DownloadSensorParametersUIFunctionBase : IUserInterfaceFunction
    {
        #region Fields

        /// <summary>
        /// Assigned in BeginInitialize and used by nearly every other member, so calls made before
        /// initialization would hit a null reference.
        /// </summary>
        private IUserInterfaceFunctionComponent uiFunctionComponent;
        /// <summary>
        /// Reused for every progress update after the first; its fields are overwritten rather than
        /// a new object being built each time.
        /// </summary>
        private Fdt.ProgressInfo progInfo = new ProgressInfo();
        private View.DownloadSensorParametersView view;
        private ViewModel.DownloadSensorParametersViewModel viewModel;
        /// <summary>
        /// Null while no progress display is shown; created by the first progress event and
        /// disposed at 100 percent or on close.
        /// </summary>
        private Fdt.Frame.Ui.IProgressUi progress;
        private bool isClosing = false;
        /// <summary>
        /// Set when the view model starts an action and cleared when it completes; BeginClose reads
        /// it to decide whether to wait.
        /// </summary>
        private bool isActionExecutionInProgress = false;
        /// <summary>
        /// Created only by BeginClose while an action runs; the completion handler signals it to
        /// release the waiting close.
        /// </summary>
        private AutoResetEvent notifyComplete;
        private FunctionContext context;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the FunctionContext.
        /// </summary>
        /// <value>The FunctionContext.</value>
        public FunctionContext Context
        {
            get
            {
                // Created lazily and kept, so the view model and the view's Loaded handler share
                // one FunctionContext instance.
                if (context == null)
                {
                    context = new FunctionContext();
                }

                return context;
            }
        }

        /// <summary>
        /// Gets or sets the system GUI label of the DTM.
        /// </summary>
        public string DtmSystemGuiLabel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the operation mode of the user interface.
        /// </summary>
        public UiOperationMode OperationMode
        {
            get
            {
                return UiOperationMode.Exclusive;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// BeginClose
        /// </summary>
        /// <param name="progress">Progress</param>
        /// <param name="callback">Callback function pointer</param>
        /// <param name="asyncState">asyncState</param>
        /// <returns>IAsyncResult</returns>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            DtmOperation dtmOperation = new DtmOperation(
                "BeginClose",
                (context) =>
                {
                    // If an action is running, closing waits for it to finish before disposing the
                    // view model it uses.
                    if (this.isActionExecutionInProgress)
                    {
                        this.isClosing = true;
                        this.notifyComplete = new AutoResetEvent(false);
                        // The barrier publishes isClosing and the new event before the flag is
                        // read again, so the completion handler sees both once it has cleared the
                        // flag.
                        Thread.MemoryBarrier();
                        // The second check skips waiting if the action finished between the
                        // checks; WaitOne is in milliseconds, so close waits at most 1000000 ms,
                        // about 16.7 minutes, then continues anyway.
                        if (this.isActionExecutionInProgress) this.notifyComplete.WaitOne(1000000);
                    }

                    this.viewModel.Dispose();

                    if (this.progress != null)
                    {
                        // The display is pushed to 100 percent before it is disposed.
                        this.progress.UpdateProgress(new ProgressInfo(100));
                        this.progress.Dispose();
                        this.progress = null;
                    }

                    // Removes the handler added in BeginInitialize so no further events reach this
                    // closed instance.
                    this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -=
                    new DtmUiEventOccuredEventHandler(this.DtmUiMessaging_DtmSpecificEventOccured);
                },
                callback,
                asyncState);
            this.uiFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Synchronous);
            return dtmOperation;
        }

        /// <summary>
        /// EndClose
        /// </summary>
        /// <param name="asyncResult">Result of BeginClose</param>
        public void EndClose(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// BeginInitialize
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">User Interface function component.</param>
        /// <param name="progress">Progress</param>
        /// <param name="callback">Call Back</param>
        /// <param name="asyncState">async state</param>
        /// <returns>Synchronous interface object</returns>
        public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            this.uiFunctionComponent = userInterfaceFunctionComponent;
            // The work runs inside a DtmOperation started synchronously; the operation itself is
            // returned as the IAsyncResult that EndInitialize completes.
            DtmOperation dtmOperation = new DtmOperation(
                "BeginInitialize",
                (context) =>
                {
                    // The view model is built with the same component and the function's invoke
                    // id, and it shares this instance's FunctionContext.
                    this.viewModel = new ViewModel.DownloadSensorParametersViewModel(this.uiFunctionComponent, this.uiFunctionComponent.Function.InvokeId)
                    {
                        FunctionContext = this.Context
                    };
                    this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += new DtmUiEventOccuredEventHandler(this.DtmUiMessaging_DtmSpecificEventOccured);
                },
                callback,
                asyncState);
            this.uiFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Synchronous);
            return dtmOperation;
        }

        /// <summary>
        /// EndInitialize
        /// </summary>
        /// <param name="asyncResult">Result of BeginInitialize</param>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// This method is called when DTMSpecific event e.g Intermediate Response, Confirmation Request etc. is received.
        /// </summary>
        /// <param name="eventMessages">Event Messages</param>
        private void DtmUiMessaging_DtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
            // A null or empty event list is ignored.
            if (eventMessages != null && eventMessages.Count > 0)
            {
                eventMessages.ForEach(eventMessage =>
                {
                    if (eventMessage is ProgressUpdateEventMessage)
                    {
                        ProgressUpdateEventMessage eventMessageData = (ProgressUpdateEventMessage)eventMessage;
                        if (eventMessageData != null)
                        {
                            // The first progress event only opens the display with its message;
                            // its percentage is not applied. Example: events at 10, 50 and 100
                            // open the display, update it to 50, then update to 100 and dispose
                            // it, and a later event opens a new one.
                            if (this.progress == null)
                            {
                                this.progress = this.uiFunctionComponent.FrameUi.ShowProgress(eventMessageData.Message, null);
                            }
                            else
                            {
                                this.progInfo.PercentComplete = eventMessageData.Percentage;
                                this.progInfo.Message = eventMessageData.Message;
                                this.progress.UpdateProgress(this.progInfo);
                                // Only exactly 100 closes the display; a value above 100 leaves it
                                // open.
                                if (progInfo.PercentComplete == 100)
                                {
                                    this.progress.Dispose();
                                    this.progress = null;
                                }
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Called when the control has been loaded; disables the standard actions.
        /// </summary>
        public void ControlLoaded()
        {
            // Once loaded, Apply and Cancel are both reported to the frame as not executable.
            this.SetStandardActions(this.GetSetandardActions(false));
        }

        /// <summary>
        /// This method is called when create Control for our Ui.
        /// </summary>
        /// <returns>User control object</returns>
        public object CreateControl()
        {
            
            this.view = new View.DownloadSensorParametersView();
            // Binds the view to the view model created in BeginInitialize, so CreateControl must
            // come after initialization.
            this.view.DataContext = this.viewModel;
            this.viewModel.PropertyChanged += this.viewModel_PropertyChanged;
            this.viewModel.OnActionExecutionStarted += this.viewModel_OnActionExecutionStarted;
            this.viewModel.OnActionExecutionCompleted += this.viewModel_OnActionExecutionCompleted;
            // The dispatcher and visual are set here and again when the view loads, and the view
            // model receives the context again on load.
            this.Context.Dispatcher = this.view.Dispatcher;
            this.Context.DisplayVisual = this.view;
            this.view.Loaded += (s, e) =>
            {
                this.Context.Dispatcher = this.view.Dispatcher;
                this.Context.DisplayVisual = this.view;
                this.viewModel.FunctionContext = this.Context;
            };
            
            return this.view;
        }

        /// <summary>
        /// Custom actions are not supported.
        /// </summary>
        /// <param name="actionId">Custom action id</param>
        public void InvokeCustomAction(int actionId)
        {
            // Any custom action id throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Handles a standard action.
        /// </summary>
        /// <param name="action">Standard action id</param>
        public void InvokeStandardAction(StandardActionId action)
        {
            // Only Apply is handled, by requesting close; every other standard action, Cancel
            // included, does nothing here.
            switch (action)
            {
                case StandardActionId.Apply:
                    this.CloseDtmUI();
                    break;
            }
        }

        /// <summary>
        /// Called when a possible deadlock is detected.
        /// </summary>
        /// <param name="diagnosticInformation">Diagnostic information</param>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }

        void viewModel_OnActionExecutionCompleted(object sender, ActionExecutionEventArgs e)
        {
            // Clears the flag first, then the barrier makes that write visible before isClosing
            // and notifyComplete are read, which pairs with the double check in BeginClose.
            this.isActionExecutionInProgress = false;
            Thread.MemoryBarrier();
            // Check if the dtm is in closing state.
            if (this.isClosing && this.notifyComplete != null)
            {
                // Releases the BeginClose wait; it is skipped when no close is waiting.
                this.notifyComplete.Set();
            }
        }

        void viewModel_OnActionExecutionStarted(object sender, ActionExecutionEventArgs e)
        {
            // No barrier here; BeginClose reads this flag only when closing.
            this.isActionExecutionInProgress = true;
        }

        /// <summary>
        /// Handles property changed event of viewmodel
        /// </summary>
        /// <param name="sender">viewmodel</param>
        /// <param name="e">Property name</param>
        private void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only ContinueDownload is acted on; other property changes are ignored.
            switch (e.PropertyName)
            {
                case ("ContinueDownload"):
                // The download and close request run on a thread-pool thread, not on the thread
                // that raised PropertyChanged.
                ThreadPool.QueueUserWorkItem((data) =>
                {
                    if (this.viewModel.ContinueDownload)
                    {
                        this.viewModel.DownloadParameters();
                    }

                    // The close request is sent whether or not a download ran, so any
                    // ContinueDownload change ends the UI.
                    this.uiFunctionComponent.Function.SendCloseRequest();
                });
                break;
            }
        }

        /// <summary>
        /// Sends a close request for the DTM user interface.
        /// </summary>
        private void CloseDtmUI()
        {
            // Apply closes the UI through the frame's close request.
            this.uiFunctionComponent.Function.SendCloseRequest();
        }

        /// <summary>
        /// This method will get set standard actions
        /// </summary>
        /// <param name="standardActions">Standard actions</param>
        private void SetStandardActions(FdtList<StandardActionItem> standardActions)
        {
            try
            {
                // Invalid-state and operation-failed exceptions are logged and swallowed; any
                // other exception propagates to the caller.
                this.uiFunctionComponent.Function.SetStandardActions(standardActions);
            }
            catch (FdtInvalidStateException fdte)
            {
                this.uiFunctionComponent.Logger.LogError(this, fdte.Message);
            }
            catch (FdtOperationFailedException fdte)
            {
                this.uiFunctionComponent.Logger.LogError(this, fdte.Message);
            }
        }

        /// <summary>
        /// This method gets the current set of standard actions.
        /// </summary>
        /// <param name="canExecute">Standard actions can execute</param>
        /// <returns>FdtList</returns>
        private FdtList<StandardActionItem> GetSetandardActions(bool canExecute = true)
        {
            // Returns Apply and Cancel together, both with the same canExecute value, which
            // defaults to true.
            FdtList<StandardActionItem> standardActions = new FdtList<StandardActionItem>();
            standardActions.Add(new StandardActionItem(canExecute, StandardActionId.Apply));
            standardActions.Add(new StandardActionItem(canExecute, StandardActionId.Cancel));

            return standardActions;
        }
        #endregion
    }
}
