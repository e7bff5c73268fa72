using Fdt;
using Fdt.Datatypes;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Ui;
using System;
using System.Threading;
using System.Windows;
using Fdt.Dtm.Functions;
using Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.View;
using Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.ViewModel;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;
using Fdt.Frame.Ui;
using Welbetor.IA.Rcct.Common.Utilities;

namespace Welbetor.IA.Rcct4.Dtm.Ui.EventManagement
{
    /// <summary>
    /// This class is UI Function of EventManagement module.
    /// </summary>
    public class EventManagementUIFunctionBase : IUserInterfaceFunction
    {
        /// <summary>
        /// Created lazily so the view model and tab control receive the same context instance,
        /// later filled in with the view's dispatcher.
        /// </summary>
        private Welbetor.IA.Rcct.Common.Utilities.FunctionContext context;
        public Welbetor.IA.Rcct.Common.Utilities.FunctionContext Context
        {
            get
            {
                if (context == null)
                {
                    context = new Welbetor.IA.Rcct.Common.Utilities.FunctionContext();
                }
                return this.context;
            }
        }

        /// <summary>
        /// Refresh action ID.
        /// </summary>
        private const int REFRESH_ID = 1;

        /// <summary>
        /// User interface view.
        /// </summary>
        private EventManagementView view;

        /// <summary>
        /// User interface view model.
        /// </summary>
        private EventManagementViewModel viewModel;

        private IUserInterfaceFunctionComponent uiFunctionComponent;

        private bool isWaitingForApplyComplete = false;

        private EventTypeTabControlViewModel tabControlVM;

        /// <summary>
        /// Fires RefreshStatus every 30 seconds on a thread-pool thread, not the UI thread.
        /// </summary>
        private Timer refreshTimer;

        /// <summary>
        /// Set when a close starts, so the completion handler signals the waiting close instead of
        /// re-enabling actions.
        /// </summary>
        private bool isClosing = false;

        private AutoResetEvent notifyComplete;



        #region IUserInterfaceFunction Members

        /// <summary>
        /// Called when the host application signals that the function should be closed, that is all
        /// subsequent operations on the interface are completed.
        /// </summary>
        /// <param name="progress">The progress callback for this operation.  Can be <c>null</c> if the
        /// caller is not interested in progress status.</param>
        /// <param name="callback">The callback that is to be called when the operation is completed.  Can
        /// be <c>null</c> if the caller does not support asynchronous execution.</param>
        /// <param name="asyncState">User state that is passed through to the completion callback.</param>
        /// <returns>
        /// An IAsyncResult instance to identify the asynchronous operation.
        /// </returns>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Runs synchronously on the host's operation, so a pending apply holds the close for
            // up to 50 seconds.
            DtmOperation operation = new DtmOperation(
                 "BeginClose",
                 delegate(DtmOperationContext context)
                 {
                     // The timer is stopped first so no status refresh starts while the screen is
                     // closing.
                     refreshTimer.Dispose();
                     refreshTimer = null;
                     notifyComplete = new AutoResetEvent(false);
                     isClosing = true;
                     Thread.MemoryBarrier();
                     if (isWaitingForApplyComplete)
                     {
                         // The close thread blocks here until applyCompletedHandler sets the event
                         // or 50000 ms pass, whichever comes first.
                         notifyComplete.WaitOne(50000);
                     }
                     // Unsubscribing balances the subscription in BeginInitialize so the closed
                     // function gets no further device events.
                     uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= DtmUiMessaging_DtmSpecificEventOccured;
                 },
                 callback,
                 asyncState);

            uiFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Synchronous);
            return operation;
        }

        /// <summary>
        /// Timer callback; the null check covers a tick arriving before the view model is built.
        /// </summary>
        private void OnTimerExpired(object state)
        {
            if (null != viewModel)
            {
                viewModel.RefreshStatus();
            }
        }

        /// <summary>
        /// Called when the host application is initializing the function.  This method is called after the
        /// function has been instantiated by a factory method or its constructor and before the interface
        /// is shown to the user. This method can be used for late initialization and loading the function's
        /// persistent data.  This method does not display any user interface which is done in the CreateControl
        /// operation instead.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">The <see cref="IUserInterfaceFunctionComponent"/> used to manage the user interface.</param>
        /// <param name="progress">The progress callback for this operation.  Can be <c>null</c> if the
        /// caller is not interested in progress status.</param>
        /// <param name="callback">The callback that is to be called when the operation is completed.  Can
        /// be <c>null</c> if the caller does not support asynchronous execution.</param>
        /// <param name="asyncState">User state that is passed through to the completion callback.</param>
        /// <returns>
        /// An IAsyncResult instance to identify the asynchronous operation.
        /// </returns>
        public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            uiFunctionComponent = userInterfaceFunctionComponent;
            DtmOperation operation = new DtmOperation(
                 "BeginInitialize",
                 delegate(DtmOperationContext context)
                 {
                     refreshTimer = new Timer(OnTimerExpired);
                     // First tick after 30 s, then every 30 s.
                     refreshTimer.Change(30000, 30000);
                     // The tab control view model is built first because the main view model takes
                     // it as a constructor argument.
                     tabControlVM = new EventTypeTabControlViewModel(uiFunctionComponent.Function.InvokeId, uiFunctionComponent, this.Context);
                     viewModel = new EventManagementViewModel(uiFunctionComponent.Function.InvokeId, uiFunctionComponent, tabControlVM)
                     {
                         FunctionContext = this.Context
                     };
                     uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += DtmUiMessaging_DtmSpecificEventOccured;
                 },
                 callback,
                 asyncState);

            uiFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Synchronous);
            return operation;
        }

        /// <summary>
        /// Handles the DtmSpecificEventOccured event of the DtmUiMessaging control.
        /// </summary>
        /// <param name="eventMessages">The event messages.</param>
        private void DtmUiMessaging_DtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {

        }

        /// <summary>
        /// When UI UF is opended, this method will be called.
        /// </summary>
        public void ControlLoaded()
        {
            // Actions are published only once the control has loaded, so they start enabled.
            uiFunctionComponent.Function.SetCustomActions(GetCustomActions());
            uiFunctionComponent.Function.SetStandardActions(GetStandardActions());
        }

        /// <summary>
        /// Called when the host application has called the BeginInitialize operation to get the user interface element for the function.
        /// </summary>
        /// <returns>
        /// <para>
        ///  For <see cref="Fdt.Deployment.UiControlType.Embedded" /> this should return a user control object.
        /// </para>
        /// For <see cref="Fdt.Deployment.UiControlType.Window" /> this should return a window object.
        /// </returns>
        public object CreateControl()
        {
            view = new EventManagementView();
            view.DataContext = viewModel;

            // The dispatcher and visual are set now and again on Loaded, so the context points at
            // the view both before and after it is shown.
            Context.Dispatcher = view.Dispatcher;
            Context.DisplayVisual = view;

            view.Loaded += (s, e) =>
                {
                    Context.Dispatcher = view.Dispatcher;
                    Context.DisplayVisual = view;
                    viewModel.FunctionContext = Context;
                };

            return view;
        }

        /// <summary>
        /// Gets or sets the DTM system GUI label.
        /// </summary>
        /// <value>The DTM system GUI label.</value>
        public string DtmSystemGuiLabel { get; set; }

        /// <summary>
        /// Marks the end of an asynchronous invocation of the DTM.
        /// </summary>
        /// <param name="asyncResult">An System.IAsyncResult that represents a specific invocation.</param>
        /// <exception cref="ArgumentNullException">An invalid null value was passed to the method.</exception>
        /// <exception cref="ArgumentException">The value of this parameter is not a valid System.IAsyncResult object. This System.IAsyncResult instance was for either BeginFunction or BeginException. </exception>
        public void EndClose(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Marks the end of an asynchronous invocation of the DTM.
        /// </summary>
        /// <param name="asyncResult">An System.IAsyncResult that represents a specific invocation.</param>
        /// <exception cref="ArgumentNullException">An invalid null value was passed to the method.</exception>
        /// <exception cref="ArgumentException">The value of this parameter is not a valid System.IAsyncResult object. This System.IAsyncResult instance was for either BeginFunction or BeginException. </exception>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Invokes the custom action.
        /// </summary>
        /// <param name="actionId">The action id.</param>
        public void InvokeCustomAction(int actionId)
        {
            // A manual refresh restarts the 30-second timer so an automatic refresh does not
            // follow right after the requested one.
            if (actionId.Equals(REFRESH_ID))
            {
                refreshTimer.Dispose();
                refreshTimer = null;
                refreshTimer = new Timer(OnTimerExpired);
                refreshTimer.Change(30000, 30000);
                viewModel.RefreshAllEvents();
                return;
            }
        }

        /// <summary>
        /// Invokes the i standard action.
        /// </summary>
        /// <param name="action">The action parameter.</param>
        public void InvokeStandardAction(StandardActionId action)
        {
            if (action == StandardActionId.Close)
            {
                uiFunctionComponent.Function.SendCloseRequest();
                return;
            }

            // Apply does nothing without pending changes; otherwise actions are disabled until
            // applyCompletedHandler runs.
            if (action == StandardActionId.ApplyAndCommit)
            {
                if (viewModel.HasPendingChanges)
                {
                    ApplyCompletedEvent applyCompleted = new ApplyCompletedEvent(applyCompletedHandler);
                    DisableActions();
                    viewModel.ApplySettings(applyCompleted);
                }
            }
        }

        /// <summary>
        /// The standard actions that are currently available for the user to invoke.
        /// </summary>
        /// <returns></returns>
        private FdtList<StandardActionItem> GetStandardActions(bool canExecute = true)
        {
            FdtList<StandardActionItem> standardActions = new FdtList<StandardActionItem>();
            standardActions.Add(new StandardActionItem(canExecute, StandardActionId.ApplyAndCommit));
            // Close and Cancel are always published as not executable; only Apply follows
            // canExecute.
            standardActions.Add(new StandardActionItem(false, StandardActionId.Close));
            standardActions.Add(new StandardActionItem(false, StandardActionId.Cancel));

            return standardActions;
        }

        /// <summary>
        /// The application specific actions that are currently available for the user to invoke.
        /// </summary>
        /// <returns></returns>
        private FdtList<ApplicationSpecificActionItem> GetCustomActions(bool canExecute = true)
        {
            FdtList<ApplicationSpecificActionItem> customActions = new FdtList<ApplicationSpecificActionItem>();

            ApplicationSpecificActionItem refreshActionItem = new ApplicationSpecificActionItem(
                            canExecute,
                            REFRESH_ID,
                            Resources.ACTION_ITEM_LABEL_REFRESH,
                            Resources.ACTION_ITEM_LABEL_REFRESH);
            customActions.Add(refreshActionItem);


            return customActions;
        }

        /// <summary>
        /// Disables the actions.
        /// </summary>
        private void DisableActions()
        {
            // Marked before the apply starts so a close arriving meanwhile waits for it.
            isWaitingForApplyComplete = true;

            //being action in progress - so disable the status bar actions
            uiFunctionComponent.Function.SetCustomActions(GetCustomActions(false));

            uiFunctionComponent.Function.SetStandardActions(GetStandardActions(false));

        }

        /// <summary>
        /// Applies the completed handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void applyCompletedHandler(object sender, EventArgs e)
        {
            // When a close is waiting, only the wait is released; the actions stay disabled
            // because the screen is going away.
            isWaitingForApplyComplete = false;
            Thread.MemoryBarrier();
            if (isClosing && notifyComplete != null)
            {
                notifyComplete.Set();
            }
            else
            {
                uiFunctionComponent.Function.SetCustomActions(GetCustomActions(true));
                uiFunctionComponent.Function.SetStandardActions(GetStandardActions(true));
            }
        }

        /// <summary>
        /// Gets the operation mode.
        /// </summary>
        /// <value>The operation mode.</value>
        public UiOperationMode OperationMode
        {
            // The screen always reports online mode, since it reads and writes the live device.
            get { return UiOperationMode.Online; }
        }

        /// <summary>
        /// Called when a possible deadlock is detected.
        /// </summary>
        /// <param name="diagnosticInformation">Diagnostic Information</param>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }

        #endregion


    }
}
