/*
 * Implements an FDT user-interface function that takes the user through two steps: importing a
 * backup file, then downloading its parameters. BeginInitialize must run first, because it creates
 * the view model that CreateControl binds to the WPF view. ControlLoaded then publishes the step-1
 * buttons, and the frame reports clicks back through InvokeCustomAction and InvokeStandardAction.
 * While the view model runs an action, the started and completed handlers disable and re-enable
 * the buttons and keep a flag that BeginClose waits on. Progress event messages from the DTM open,
 * update and close a frame progress dialog.
 */
using System;
using Welbetor.IA.Rcct.ResourceLibrary;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.View;
using Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.ViewModel;
using System.Windows.Threading;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Functions;
using Fdt;
using ProgressCallback = Fdt.ProgressCallback;
using Fdt.Deployment;
using Fdt.Frame.Ui;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using System.Threading;
using Welbetor.IA.Rcct.Common;

using Welbetor.IA.Rcct.Dtm.Message.EventMessage;
namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.UiFunction
{
    /// <summary>
    /// Base UI-Function class to Restore User Parameters to  communication module
    /// </summary>
    public class DownloadUserParametersUIFunctionBase : IUserInterfaceFunction
    {
        /// <summary>
        /// The frame passes these action identifiers back to InvokeCustomAction, whose switch
        /// handles the import and download values.
        /// </summary>
        private const int CA_IMPORT_IDX = 1;
        private const int CA_NEXT_IDX = 2;
        private const int CA_DOWNLOAD_IDX = 3;

        private IUserInterfaceFunctionComponent uiFunctionComponent;
        private DownloadUserParametersView view;
        private DownloadUserParametersViewModel viewModel;
        private IProgressUi progress;
        private ApplicationSpecificActionItem importAction;
        private ApplicationSpecificActionItem downloadAction;
        private FdtList<ApplicationSpecificActionItem> customActions;
        /// <summary>
        /// Set by the view model's started and completed events and read by BeginClose to decide
        /// whether it must wait before tearing down.
        /// </summary>
        private bool isActionExecutionInProgress = false;
        /// <summary>
        /// Created only by BeginClose when an action is still running; the completion handler
        /// signals it so the close can go on.
        /// </summary>
        private AutoResetEvent notifyComplete;
        /// <summary>
        /// Tells the completion handler that a close is waiting on notifyComplete.
        /// </summary>
        private bool isClosing = false;
        private Welbetor.IA.Rcct.Common.Utilities.FunctionContext context;
        
        /// <summary>
        /// Gets the context.
        /// </summary>
        /// <value>
        /// The context.
        /// </value>
        public Welbetor.IA.Rcct.Common.Utilities.FunctionContext Context
        {
            get
            {
                // Created on first access so that BeginInitialize, CreateControl and the Loaded
                // handler all share one instance with the view model.
                if (context == null)
                {
                    context = new Welbetor.IA.Rcct.Common.Utilities.FunctionContext();
                }
                return context;
            }
        }
        /// <summary>
        /// Begins the close.
        /// </summary>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            const string BEGIN_ACTION_NAME = "BeginClose";
            // The close work is wrapped in a DtmOperation and started synchronously, so it has
            // finished before the operation is returned for EndClose.
            var currentOperation = new DtmOperation(BEGIN_ACTION_NAME,
                (context) =>
                {
                    if (isActionExecutionInProgress)
                    {
                        // isClosing and the event are published before the flag is read again. The
                        // barrier pairs with the one in viewModel_OnActionExecutionCompleted.
                        // Either this thread sees the action has finished, or the completion
                        // handler sees isClosing and signals.
                        isClosing = true;
                        notifyComplete = new AutoResetEvent(false);
                        Thread.MemoryBarrier();
                        // The timeout is in milliseconds: 2,000,000 ms is about 33 minutes, after
                        // which closing goes on even if the action has not finished.
                        if (isActionExecutionInProgress) notifyComplete.WaitOne(2000000);
                    }

                    // The view model is disposed only after the wait, so a running action finishes
                    // before its view model is disposed.
                    viewModel.Dispose();

                    if (this.progress != null)
                    {
                        // Any open progress dialog is driven to 100 percent before it is disposed,
                        // and the field is cleared.
                        this.progress.UpdateProgress(new ProgressInfo(100));                        
                        this.progress.Dispose();
                        this.progress = null;
                    }

                    // Unsubscribing stops further DTM event messages from reaching this closed
                    // function.
                    uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= DtmUiMessaging_DtmSpecificEventOccured;                                        
                }
                , callback, asyncState);

            // Synchronous execution means the lambda above has run by the time this returns.
            uiFunctionComponent.DtmOperation.Start(currentOperation, DtmOperationExecutionType.Synchronous);
            return currentOperation;
        }

        /// <summary>
        /// Begins the initialize.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">The user interface function component.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The component is stored before the operation starts, because the lambda and every
            // later method use it.
            uiFunctionComponent = userInterfaceFunctionComponent;

            const string BEGIN_ACTION_NAME = "BeginInitialize";
            var currentOperation = new DtmOperation(BEGIN_ACTION_NAME,
                (context) =>
                {
                    // The view model receives the component and this function's invoke id, and
                    // shares the Context instance created on demand.
                    this.viewModel = new DownloadUserParametersViewModel(uiFunctionComponent, uiFunctionComponent.Function.InvokeId);
                    this.viewModel.FunctionContext = this.Context;

                    // Subscribes to DTM-specific events so progress messages reach
                    // DtmUiMessaging_DtmSpecificEventOccured.
                    uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += DtmUiMessaging_DtmSpecificEventOccured;

                }
                , callback, asyncState);

            uiFunctionComponent.DtmOperation.Start(currentOperation, DtmOperationExecutionType.Synchronous);
            return currentOperation;
        }

        /// <summary>
        /// Controls the loaded.
        /// </summary>
        public void ControlLoaded()
        {
            customActions = new FdtList<ApplicationSpecificActionItem>();
            // Step 1 shows Import enabled and Download disabled. The standard actions then show
            // Close enabled and Cancel disabled.
            ConfigureStep1Actions();

            // Set the standard actions of restore dtm
            this.SetStandardActions(this.GetStandardActions());
        }

        /// <summary>
        /// Rebuilds both custom items from scratch. canExecute is false while an action runs and
        /// true otherwise. Download stays disabled in step 1 because no backup has been imported
        /// yet.
        /// </summary>
        private void ConfigureStep1Actions(bool canExecute = true)
        {
            ClearCustomActions();

            importAction = new ApplicationSpecificActionItem(canExecute, 
                                                             CA_IMPORT_IDX,
                                                             Resources.ACTION_ITEM_LABEL_IMPORT,
                                                             Resources.ACTION_ITEM_LABEL_IMPORT);

            // The download item built here is always disabled, whatever canExecute is.
            downloadAction = new ApplicationSpecificActionItem(false, 
                                                               CA_DOWNLOAD_IDX, 
                                                               Resources.ACTION_ITEM_LABEL_DOWNLOAD,
                                                               Resources.ACTION_ITEM_LABEL_DOWNLOAD);
            // Add action items
            customActions.Add(importAction);
            customActions.Add(downloadAction);

            
            // Insert Custom actions
            SetCustomActions(customActions);
        }

        /// <summary>
        /// Configures the step2 actions.
        /// </summary>
        /// <param name="canExecute">if set to <c>true</c> [can execute].</param>
        public void ConfigureStep2Actions(bool canExecute = true)
        {
            ClearCustomActions();

            // This reuses the import item created in ConfigureStep1Actions, so that method must
            // have run first. The item is disabled so the import cannot be repeated in step 2.
            importAction.Enabled = false;

            // Only the download item follows canExecute here. Unlike step 1, this method also
            // republishes the standard actions with Close enabled.
            downloadAction = new ApplicationSpecificActionItem(canExecute,
                                                               CA_DOWNLOAD_IDX, 
                                                               Resources.ACTION_ITEM_LABEL_DOWNLOAD,
                                                               Resources.ACTION_ITEM_LABEL_DOWNLOAD);
            // Add action items
            customActions.Add(importAction);
            customActions.Add(downloadAction);
           
            
            // Insert Custom actions
            SetCustomActions(customActions);

            // Set the standard actions of restore dtm
            this.SetStandardActions(this.GetStandardActions());
        }


        /// <summary>
        /// Creates the control.
        /// </summary>
        /// <returns></returns>
        public object CreateControl()
        {
            // viewModel comes from BeginInitialize, so CreateControl depends on initialization
            // having completed.
            view = new DownloadUserParametersView();
            view.DataContext = viewModel;
            // The view model events hooked here drive step changes and the enabling of buttons
            // while an action runs.
            viewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(viewModel_PropertyChanged);
            viewModel.OnActionExecutionStarted += new ActionExecution(viewModel_OnActionExecutionStarted);
            viewModel.OnActionExecutionCompleted += new ActionExecution(viewModel_OnActionExecutionCompleted);
            // The view's dispatcher and visual are stored in the shared Context right away. The
            // Loaded handler below stores them again and reassigns the view model's context once
            // the view is loaded.
            Context.Dispatcher = view.Dispatcher;
            Context.DisplayVisual = view;

            // Register the Load event
            view.Loaded += new System.Windows.RoutedEventHandler((s, e) =>
                {
                    this.Context.Dispatcher = view.Dispatcher;
                    this.Context.DisplayVisual = view;
                    this.viewModel.FunctionContext = this.Context;
                });
            return view;
        }

        /// <summary>
        /// Gets or sets the dtm system GUI label.
        /// </summary>
        /// <value>
        /// The DTM system GUI label.
        /// </value>
        public string DtmSystemGuiLabel
        {
            get;
            set;
        }
        /// <summary>
        /// Ends the close.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public void EndClose(IAsyncResult asyncResult)
        {
            // Completes the operation that BeginClose returned.
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Ends the initialize.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            // Completes the operation that BeginInitialize returned.
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Invokes the custom action.
        /// </summary>
        /// <param name="actionId">The action id.</param>
        public void InvokeCustomAction(int actionId)
        {
            // The action is queued on the view's dispatcher through Context, so this method
            // returns before the action runs.
            Context.UIThreadBeginInvoke(new Action(() =>
            {
                WaitCallback backupParametersCallback = null;

                switch (actionId)
                {
                    // After ProcessBackupFile returns, the step-2 actions are set whatever the
                    // outcome of the import.
                    case CA_IMPORT_IDX:
                        {
                            // Invoke Backupfile
                            viewModel.ProcessBackupFile();

                            // Reconfigure the actions based on the current step
                            ConfigureStep2Actions();
                            break;
                        }
                    // Download does anything only when the view model reports Step2. In any other
                    // step the click is ignored.
                    case CA_DOWNLOAD_IDX:
                        {
                            // Check if the current step is "Step2"
                            if (viewModel.CurrentStep == DownloadUserParametersSteps.Step2)
                            {
                                if (backupParametersCallback == null)
                                {
                                    // The download runs on a thread-pool thread rather than the
                                    // dispatcher thread. When DownloadParameters returns, the
                                    // callback sends a close request to the frame.
                                    backupParametersCallback = new WaitCallback((x) =>
                                        {

                                            // Download the parameters
                                            viewModel.DownloadParameters();

                                            // Close the dialog
                                            uiFunctionComponent.Function.SendCloseRequest();
                                        });
                                }

                                // Register the callback to thread pool
                                ThreadPool.QueueUserWorkItem(backupParametersCallback);
                            }
                            break;
                        }
                }
            })
            , null);

            
        }

        /// <summary>
        /// Invokes the standard action.
        /// </summary>
        /// <param name="action">The action.</param>
        public void InvokeStandardAction(StandardActionId action)
        {
            // Only Close is handled; every other standard action id falls through and does
            // nothing.
            switch (action)
            {
                case StandardActionId.Close:
                    {
                        this.CloseDtm();
                        break;
                    }
            }
        }

        /// <summary>
        /// Gets the operation mode.
        /// </summary>
        /// <value>
        /// The operation mode.
        /// </value>
        public Fdt.Dtm.Ui.UiOperationMode OperationMode
        {
            // Always reports online mode.
            get { return Fdt.Dtm.Ui.UiOperationMode.Online; }
        }

        /// <summary>
        /// Possibles the deadlock detected.
        /// </summary>
        /// <param name="diagnosticInformation">The diagnostic information.</param>
        public void PossibleDeadlockDetected(Fdt.Dtm.CommonComponent.Contract.DtmDiagnosticInformation diagnosticInformation)
        {
        }

        private void DtmUiMessaging_DtmSpecificEventOccured(FdtList<Fdt.Dtm.DtmEventMessage> eventMessages)
        {            
            // A null or empty message list is ignored.
            if(eventMessages != null && eventMessages.Count > 0)
            {            
                eventMessages.ForEach(eventMessage =>
                {
                    if (eventMessage is ProgressUpdateEventMessage)
                    {
                        var updateEventProgressMessage = eventMessage as ProgressUpdateEventMessage;
                        if (updateEventProgressMessage != null)
                        {
                            // The first progress message only opens the dialog with its text, and
                            // its percentage is not applied. Later messages update the shared
                            // progInfo. For the sequence 0, 40, 100, the first opens the dialog,
                            // the second shows 40 percent and the third shows 100, then disposes
                            // the dialog. The next message after that opens a new dialog.
                            if (progress == null)
                            {
                                progress = uiFunctionComponent.FrameUi.ShowProgress(updateEventProgressMessage.Message, null);
                            }
                            else
                            {
                                progInfo.PercentComplete = updateEventProgressMessage.Percentage;
                                progInfo.Message = updateEventProgressMessage.Message;
                                progress.UpdateProgress(progInfo);
                                if (progInfo.PercentComplete == 100)
                                {
                                    progress.Dispose();
                                    progress = null;
                                }
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// The flag is cleared before the barrier and the isClosing check, matching the order used
        /// in BeginClose. Close and the custom actions for the current step are then re-enabled.
        /// </summary>
        private void viewModel_OnActionExecutionCompleted(object sender, ActionExecutionEventArgs e)
        {
            isActionExecutionInProgress = false;
            Thread.MemoryBarrier();
            if (isClosing && notifyComplete != null)
            {
                this.notifyComplete.Set();
            }
            this.SetStandardActions(this.GetStandardActions());
            HandleCustomActionConfiguration(true);
        }

        /// <summary>
        /// While an action runs, the custom actions for the current step and Close are all
        /// published as disabled.
        /// </summary>
        void viewModel_OnActionExecutionStarted(object sender, ActionExecutionEventArgs e)
        {
            isActionExecutionInProgress = true;
            HandleCustomActionConfiguration(false);
            this.SetStandardActions(this.GetStandardActions(false));
        }

        /// <summary>
        /// Any step other than Step1 or Step2 leaves the custom actions unchanged.
        /// </summary>
        private void HandleCustomActionConfiguration(bool canExecute)
        {
            switch (viewModel.CurrentStep)
            {
                case DownloadUserParametersSteps.Step1:
                    {
                        ConfigureStep1Actions(canExecute);
                        break;
                    }
                case DownloadUserParametersSteps.Step2:
                    {
                        ConfigureStep2Actions(canExecute);
                        break;
                    }
            }
        }

        /// <summary>
        /// FdtInvalidStateException and FdtOperationFailedException are logged and swallowed. Any
        /// other exception reaches the caller.
        /// </summary>
        private void SetCustomActions(FdtList<ApplicationSpecificActionItem> customActions)
        {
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
        /// Uses the same error handling as SetCustomActions: the two FDT exception types are
        /// logged, others propagate.
        /// </summary>
        private void SetStandardActions(FdtList<StandardActionItem> standardActions)
        {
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

        void viewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The property name is matched as a string. Only a change to true moves the view model
            // to Step2 and switches the buttons; false is ignored.
            if (e.PropertyName == "IsProceedNextStep")
            {
                if (viewModel.IsProceedNextStep)
                {
                    viewModel.CurrentStep = DownloadUserParametersSteps.Step2;
                    this.ConfigureStep2Actions();
                }
            }
        }

        /// <summary>
        /// Close follows canExecute, and Cancel is always published as disabled.
        /// </summary>
        private FdtList<StandardActionItem> GetStandardActions(bool canExecute = true)
        {
            FdtList<StandardActionItem> standardActions = new FdtList<StandardActionItem>();
            standardActions.Add(new StandardActionItem(canExecute, StandardActionId.Close));
            standardActions.Add(new StandardActionItem(false, StandardActionId.Cancel));

            return standardActions;
        }

        /// <summary>
        /// The list given to the frame earlier is emptied in place before a new list takes its
        /// field.
        /// </summary>
        private void ClearCustomActions()
        {
            if (customActions != null)
            {
                customActions.Clear();
                customActions = null;
            }

            customActions = new FdtList<ApplicationSpecificActionItem>();
        }

        private void CloseDtm()
        {
            uiFunctionComponent.Function.SendCloseRequest();
        }

        /// <summary>
        /// One ProgressInfo instance is reused for every progress update after the first.
        /// </summary>
        private ProgressInfo progInfo = new ProgressInfo();
    }


    /// <summary>
    /// A concrete function registered as a non-modal WPF control under its own identifier; all of
    /// its behaviour comes from the base class.
    /// </summary>
    [DtmUserInterfaceFunction(7004)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Wpf, IsModal = false)]
    public class DownloadUserParametersUIFunction : DownloadUserParametersUIFunctionBase
    {
    }
}
