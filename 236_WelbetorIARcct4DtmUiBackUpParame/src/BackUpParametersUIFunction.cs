using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Ui;
using Fdt.Frame.Ui;
using Fdt.Deployment;
using ProgressCallback = Fdt.ProgressCallback;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Dtm.Message.EventMessage;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.BackUpParameters.View;
using Welbetor.IA.Rcct4.Dtm.Ui.BackUpParameters.ViewModel;
using Welbetor.IA.Rcct.Common.Utilities;
using System.Threading;
namespace Welbetor.IA.Rcct4.Dtm.Ui.BackUpParameters
{
    public abstract class BackUpParametersUIFunctionBase : IUserInterfaceFunction
    {
        private IProgressUi progress;
        
       
        private ProgressInfo progInfo = new ProgressInfo();

        /// <summary>
        /// UI Function component instance
        /// </summary>
        private IUserInterfaceFunctionComponent uiFunctionComponent;

        /// <summary>
        /// Instance of Main view
        /// </summary>
        private BackupParametersView view;

        /// <summary>
        /// Instance of ViewModel
        /// </summary>
        private BackupParametersViewModel viewModel;

        /// <summary>
        /// To check is any action execution in progress
        /// </summary>
        private bool isActionExecutionInProgress = false;
        private bool isClosing = false;

        /// <summary>
        /// Function context used to serialize UI actions.
        /// </summary>
        private FunctionContext context = null;
        private AutoResetEvent notifyComplete;
        /// <summary>
        /// Provides a function context to use when serializing UI function operations.
        /// </summary>
        public FunctionContext Context
        {
            get
            {
                // The context is created lazily on first access, so the view model and the view
                // share one instance. This holds only when both are reached through this property.
                if (this.context == null)
                {
                    this.context = new FunctionContext();
                }

                return this.context;
            }
        }

        protected BackUpParametersUIFunctionBase()
        {
        }

        /// <summary>
        /// Called when closing the UI function
        /// </summary>
        /// <param name="progress">Progress instance</param>
        /// <param name="callback">Async callback of the function</param>
        /// <param name="asyncState">AsyncState of the function</param>
        /// <returns>Async result of close</returns>
        public IAsyncResult BeginClose(
           ProgressCallback progress,
           AsyncCallback callback,
           object asyncState)
        {
            DtmOperation dtmOperation = new DtmOperation(
                "BeginClose",
                (context) =>
                {
                    this.notifyComplete = new AutoResetEvent(false);
                    this.isClosing = true;
                    Thread.MemoryBarrier();
                    if (this.isActionExecutionInProgress)
                    {
                        // The flag must be set before the wait begins, because the completion
                        // handler only signals notifyComplete while isClosing is true.
                        // Waits up to 2,000,000 ms (about 33 minutes) for the running backup to
                        // report completion before the view model is disposed. It returns earlier
                        // when viewModel_OnActionExecutionCompleted signals the event.
                        this.notifyComplete.WaitOne(2000000);
                    }

                    this.viewModel.Dispose();

                    // Unsubscribing after disposal stops later progress events from reaching a
                    // closed function.
                    this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= DtmUiMessaging_DtmSpecificEventOccured;
                },
                callback,
                asyncState);

            this.uiFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Asynchronous);

            return dtmOperation;
        }

        /// <summary>
        /// Called when initializing the UI function
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">IUserInterfaceComponents</param>
        /// <param name="progress">Progress instance</param>
        /// <param name="callback">Async callback of the function</param>
        /// <param name="asyncState">AsyncState of the function</param>
        /// <returns>Async result of intialize</returns>
        public IAsyncResult BeginInitialize(
           IUserInterfaceFunctionComponent userInterfaceFunctionComponent,
           ProgressCallback progress,
           AsyncCallback callback,
           object asyncState)
        {
            this.uiFunctionComponent = userInterfaceFunctionComponent;

            DtmOperation dtmOperation = new DtmOperation(
                "BeginInitialize",
                (context) =>
                {
                    // The view model comes from the subclass and so decides which parameter groups
                    // are enabled. It must exist before CreateControl runs, because CreateControl
                    // binds and subscribes to it.
                    this.viewModel = this.CreateBackupParametersViewMode(this.uiFunctionComponent);

                    this.viewModel.FunctionContext = this.Context;

                    this.viewModel.PropertyChanged += viewModel_PropertyChanged;


                    this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += DtmUiMessaging_DtmSpecificEventOccured;
                },
                callback,
                asyncState);

            this.uiFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Asynchronous);

            return dtmOperation;
        }

        /// <summary>
        /// Occurs when [PropertyChanged]
        /// </summary>
        /// <param name="sender">sendere</param>
        /// <param name="e">arg value</param>
        private void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) == false)
            {
                if (e.PropertyName.Equals("IsSensorParametersChecked") ||
                    e.PropertyName.Equals("IsUserParamsChecked"))
                {

                    FdtList<ApplicationSpecificActionItem> appSpecActionItems = new FdtList<ApplicationSpecificActionItem>();
                    // The backup action is enabled only while at least one parameter group is
                    // checked. Its id 1 must match the id used in GetCustomActions.
                    appSpecActionItems.Add(new ApplicationSpecificActionItem(this.viewModel.IsSensorParametersChecked || this.viewModel.IsUserParamsChecked, 1, Resources.ACTION_ITEM_LABEL_BACKUP, Resources.ACTION_ITEM_LABEL_BACKUP));
                    
                    this.uiFunctionComponent.Function.SetCustomActions(appSpecActionItems);
                }
            }
        }

        /// <summary>
        /// DTM User Interface Messaging
        /// </summary>
        /// <param name="eventMessages">Event Messages Instance</param>
        private void DtmUiMessaging_DtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
            if ((eventMessages != null) && eventMessages.Count > 0)
            {
                eventMessages.ForEach((eventMessage) =>
                {
                    if (eventMessage is ProgressUpdateEventMessage)
                    {
                        ProgressUpdateEventMessage progressEvent = (ProgressUpdateEventMessage)eventMessage;

                        if (progressEvent != null)
                        {
                            // The first progress message only opens the progress window. Its
                            // percentage is not applied, because the method returns before the
                            // update.
                            if (this.progress == null)
                            {
                                this.progress = this.uiFunctionComponent.FrameUi.ShowProgress(progressEvent.Message, null);
                                if (progressEvent.Percentage == 100)
                                {
                                    this.progress.Dispose();
                                    this.progress = null;
                                }

                                return;
                            }

                            this.progInfo.PercentComplete = progressEvent.Percentage;
                            this.progInfo.Message = progressEvent.Message;
                            this.progress.UpdateProgress(this.progInfo);

                            // The window is disposed only on exactly 100. A driver that stops
                            // short of 100 leaves it open, and the next message then reuses it.
                            if (this.progInfo.PercentComplete == 100)
                            {
                                this.progress.Dispose();
                                this.progress = null;
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Called when control is loaded
        /// </summary>
        public void ControlLoaded()
        {
            // Backup starts disabled while Close stays enabled, until a parameter checkbox
            // changes.
            FdtList<ApplicationSpecificActionItem> appSpecActionItems = this.GetCustomActions(false);

            this.SetCustomActions(appSpecActionItems);

            FdtList<StandardActionItem> standardActionItems = this.GetStandardActions(true);

            this.SetStandardActions(standardActionItems);
        }

        /// <summary>
        /// Create Backup Parameters Control
        /// </summary>
        /// <returns>User Control Instance</returns>
        public object CreateControl()
        {
            this.view =CreateBackupParametersView();

            this.view.DataContext = this.viewModel;
            this.viewModel.OnActionExecutionStarted += this.viewModel_OnActionExecutionStarted;
            this.viewModel.OnActionExecutionCompleted += this.viewModel_OnActionExecutionCompleted;
            // The dispatcher and visual are set now and set again on Loaded, so the context points
            // at the live view both before and after the control is loaded.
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
        /// The label that appears in the DTM system GUI for the DTM that must be
        /// shown while the DTM is executing. This is typically a short word or
        /// phrase to indicate the DTM is executing. For example "Saving Data..." or "Downloading file...".
        /// </summary>
        public string DtmSystemGuiLabel { get; set; }

        /// <summary>
        /// Called when closing the UI function
        /// </summary>
        /// <param name="asyncResult">Async result of close</param>
        public void EndClose(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Called when initializing the UI function
        /// </summary>
        /// <param name="asyncResult">Async result of initialize</param>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Called when custom action is called from host.       
        /// </summary>
        /// <param name="actionId">Action Identifier referred by DTM while adding custom action</param>
        public void InvokeCustomAction(int actionId)
        {
            // The actionId is ignored, because backup is the only custom action registered.
            this.viewModel.ExecuteBackup();
        }

        /// <summary>
        /// Called when standard action is called from host.    
        /// </summary>
        /// <param name="action">Indicates the action requested</param>
        public void InvokeStandardAction(StandardActionId action)
        {
            switch (action)
            {
                case StandardActionId.Close:
                    this.CloseDtm();
                    break;
            }
        }

        /// <summary>
        /// Called to check whether the control can function in modeless or modal.     
        /// </summary>
        public UiOperationMode OperationMode
        {
            get
            {
                // Modeless matches the IsModal = false setting on the concrete classes.
                return UiOperationMode.Modeless;
            }
        }

        /// <summary>
        /// DTM Runtime calls it when a lock takes too long. Will only be called in
        /// case running in debugging.
        /// </summary>
        /// <param name="diagnosticInformation">Contains detailed information about the possible deadlock.</param>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
            // Unused event handler called by FDT_RUNTIME.
        }

        #region Private Methods

        /// <summary>
        /// Called to close the DTM UI
        /// </summary>
        private void CloseDtm()
        {
            this.uiFunctionComponent.Function.SendCloseRequest();
        }

        /// <summary>
        /// Occurs when [OnActionExecutionCompleted]
        /// </summary>
        /// <param name="sender">e</param>
        /// <param name="e">value</param>
        private void viewModel_OnActionExecutionCompleted(object sender, ActionExecutionEventArgs e)
        {
            // Setting the event here releases the wait in BeginClose. The null check covers
            // completions that happen when no close is pending.
            this.isActionExecutionInProgress = false;
            Thread.MemoryBarrier();
            if (this.isClosing && this.notifyComplete != null)
            {
                this.notifyComplete.Set();
            }

            this.SetStandardActions(this.GetStandardActions());
            this.SetCustomActions(this.GetCustomActions());
        }

        /// <summary>
        /// Occurs when [OnActionExecutionStarted]
        /// </summary>
        /// <param name="sender">e</param>
        /// <param name="e">value</param>
        private void viewModel_OnActionExecutionStarted(object sender, ActionExecutionEventArgs e)
        {
            this.isActionExecutionInProgress = true;
            // While a backup runs, both Close and Backup are disabled.
            this.SetStandardActions(this.GetStandardActions(false));
            this.SetCustomActions(this.GetCustomActions(false));
        }

        /// <summary>
        /// Get custom action as FdtList
        /// </summary>
        /// <param name="canExecute">Can be executed or not</param>
        /// <returns>Fdt list</returns>
        private FdtList<ApplicationSpecificActionItem> GetCustomActions(bool canExecute = true)
        {
            ApplicationSpecificActionItem save = new ApplicationSpecificActionItem(
                canExecute, 1, Resources.ACTION_ITEM_LABEL_BACKUP, Resources.ACTION_ITEM_LABEL_BACKUP);

            FdtList<ApplicationSpecificActionItem> appSpecActionItems = new FdtList<ApplicationSpecificActionItem>(save);

            return appSpecActionItems;
        }

        /// <summary>
        /// Get standard action as FdtList
        /// </summary>
        /// <param name="canClose">Can be closed or not</param>
        /// <returns>Fdt List</returns>
        private FdtList<StandardActionItem> GetStandardActions(bool canClose = true)
        {
            FdtList<StandardActionItem> appSpecActionItems = new FdtList<StandardActionItem>();
            appSpecActionItems.Add(new StandardActionItem(canClose, StandardActionId.Close));
            // Execute is always reported as disabled, so the host's standard execute action is
            // never offered.
            appSpecActionItems.Add(new StandardActionItem(false, StandardActionId.Execute));
            return appSpecActionItems;
        }

        /// <summary>
        /// Set custom actions to component
        /// </summary>
        /// <param name="customActions">Custom actions</param>
        private void SetCustomActions(FdtList<ApplicationSpecificActionItem> customActions)
        {
            if (customActions != null)
            {
                try
                {
                    // Failures from the host are logged and swallowed, so a rejected action update
                    // never breaks the UI flow.
                    this.uiFunctionComponent.Function.SetCustomActions(customActions);
                }
                catch (FdtInvalidStateException ex)
                {
                    this.uiFunctionComponent.Logger.LogError(this, ex.Message);
                }
                catch (FdtOperationFailedException ex)
                {
                    this.uiFunctionComponent.Logger.LogError(this, ex.Message);
                }
            }
        }

        /// <summary>
        /// Set Standard actions to component
        /// </summary>
        /// <param name="standardActions">Standard actions</param>
        private void SetStandardActions(FdtList<StandardActionItem> standardActions)
        {
            if (standardActions != null)
            {
                try
                {
                    this.uiFunctionComponent.Function.SetStandardActions(standardActions);
                }
                catch (FdtInvalidStateException ex)
                {
                    this.uiFunctionComponent.Logger.LogError(this, ex.Message);
                }
                catch (FdtOperationFailedException ex)
                {
                    this.uiFunctionComponent.Logger.LogError(this, ex.Message);
                }
            }
        }

        #endregion
     

        #region CreateAbstractCode
        protected abstract BackupParametersViewModel CreateBackupParametersViewMode(IUserInterfaceFunctionComponent  iUserInterfaceFunctionComponent);
        protected abstract BackupParametersView CreateBackupParametersView();

        #endregion
    }

    /// <summary>
    /// Both concrete functions share one base. They differ only in function id (7003 or 7008) and
    /// in whether user parameters can be selected.
    /// </summary>
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Windows, IsModal = false)]
    [DtmUserInterfaceFunction(7003)]
    public class BackUpParametersUIFunction : BackUpParametersUIFunctionBase
    {
        protected override BackupParametersViewModel CreateBackupParametersViewMode(IUserInterfaceFunctionComponent functionComponent)
        {
            // Only sensor parameters can be backed up through this function.
            return new BackupParametersViewModel(functionComponent, functionComponent.Function.InvokeId)
            {
                IsSensorParametersEnabled = true,
                IsUserParamsEnabled = false,
            };
        }

        protected override BackupParametersView CreateBackupParametersView()
        {
            return new BackupParametersView();
        }
    }

    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Windows, IsModal = false)]
    [DtmUserInterfaceFunction(7008)]
    public class BackUpParametersUIFunction2 : BackUpParametersUIFunctionBase
    {
        protected override BackupParametersViewModel CreateBackupParametersViewMode(IUserInterfaceFunctionComponent functionComponent)
        {
            // Both sensor and user parameters can be selected through this function.
            return new BackupParametersViewModel(functionComponent, functionComponent.Function.InvokeId)
            {
                IsSensorParametersEnabled = true,
                IsUserParamsEnabled = true,
            };
        }

        protected override BackupParametersView CreateBackupParametersView()
        {
            return new BackupParametersView();
        }
    }
}
