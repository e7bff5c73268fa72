/*
 * Provides an abstract base for maintenance screen view models. It owns the shared child view
 * models (device info, latch execute, latch switch, noise ratio), the save and exit commands, and
 * a busy flag that mirrors the function context. Initialize stores the MaintenanceFunctionContext,
 * subscribes to its busy changes and requests configuration from the device. When that response
 * arrives, ActivateMaintenance creates the activation view model, whose callback either
 * initializes every fragment and starts InitUploadDatas on a thread-pool thread, or exits.
 * Subclasses supply the fragment list, the upload step, the latch handlers and the save action,
 * and ExecuteDataUpdater chains updaters one after another through a single callback.
 */
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using Welbetor.IA.SELVATRA.Maintenance.UI.Activation;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.SELVATRA.Maintenance.Resources;
using Welbetor.IA.Device.AdvFunc.UI.Extensions;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    /// <summary>
    /// Base class of View fragments and noise ratio
    /// </summary>
    public abstract class MaintenanceBaseViewModel : DataErrorInfoObject, IUserControlViewModel
    {
        #region Const and field

        /// <summary>
        /// Backing field of ActivateVM; assigning it directly skips the ActivateVM change
        /// notification.
        /// </summary>
        public ActivateViewModel activateVM;
        /// <summary>
        /// Backing field of IsBusy, written on the UI thread from the context's busy event.
        /// </summary>
        private bool isBusy;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor without parameters for serialization
        /// </summary>
        protected MaintenanceBaseViewModel()
        {
        }

        #endregion

        #region All View Fragments & Noise Ratio

        /// <summary>
        /// Fragments that MaintenanceInitProcess initializes with Context after activation
        /// succeeds.
        /// </summary>
        public abstract List<ComponentViewModelBase> ViewFragments { get; }

        private DeviceInfoDataViewModel devInfo = new DeviceInfoDataViewModel();

        public DeviceInfoDataViewModel DevInfo
        {
            get { return devInfo; }
        }

        private LatchExecuteViewModel latchExe;

        public LatchExecuteViewModel LatchExe
        {
            get
            {
                // Created lazily, so the OnLatchExecute subscription is made once, on first
                // access.
                if (latchExe == null)
                {
                    latchExe = new LatchExecuteViewModel();
                    latchExe.ExecuteEventHandler += this.OnLatchExecute;
                }
                return latchExe;
            }
        }

        private LatchSwitchViewModel latchSwitch;

        public LatchSwitchViewModel LatchSwitch
        {
            get
            {
                if (latchSwitch == null)
                {
                    latchSwitch = new LatchSwitchViewModel();
                    // Created lazily, so OnRefreshLatchSwitch is subscribed once, on first access.
                    latchSwitch.RefreshEventHandler += this.OnRefreshLatchSwitch;
                }
                return latchSwitch;
            }
        }

        private NoiseRatioViewModel noiseRatio = new NoiseRatioViewModel();

        public NoiseRatioViewModel NoiseRatio
        {
            get { return noiseRatio; }
        }

        #endregion

        #region Save command

        private RelayCommand saveCommand;
        /// <summary>
        /// Save current data to csv file
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    // The can-execute check is re-evaluated on command requery;
                    // Context_IsBusyEventHandler forces a requery, so the button's enabled state
                    // follows busy changes.
                    saveCommand = new RelayCommand((para) => { OnSave(para); }, (para) => OnCanSave(para));
                }
                return saveCommand;
            }
        }

        /// <summary>
        /// SaveCommandCanExecute
        /// </summary>
        public bool OnCanSave(Object parameter)
        {
            // Save is enabled only when nothing is running and a subclass has set HasWaveData.
            return !this.IsBusy && this.HasWaveData;
        }

        private bool hasWaveData;
        /// <summary>
        /// Gets or sets the flag indicating the status of whether Wave Data Vaild
        /// </summary>
        public bool HasWaveData
        {
            get { return hasWaveData; }
            set
            {
                hasWaveData = value;
                RaisePropertyChanged("HasWaveData");
            }
        }

        #endregion

        #region Exit command

        private RelayCommand exitCommand;
        /// <summary>
        /// Exit maintenance digit
        /// </summary>
        public ICommand ExitCommand
        {
            get
            {
                if (exitCommand == null)
                {
                    exitCommand = new RelayCommand((para) => { OnExit(para); }, (para) => OnCanExit(para));
                }
                return exitCommand;
            }
        }

        /// <summary>
        /// ExitCommandExecuted
        /// </summary>
        public void OnExit(Object parameter)
        {
            // Exit goes through the context's exit operation; OnCanExit never blocks it.
            Context.ExitOperation.DoExit();
        }

        /// <summary>
        /// ExitCommandCanExecute
        /// </summary>
        public bool OnCanExit(Object parameter)
        {
            return true;
        }

        /// <summary>
        /// Delegate Exit event operation
        /// </summary>
        public virtual void DelegateExitEventOperation()
        { }

        #endregion

        #region Context

        /// <summary>
        /// Gets Context
        /// </summary>
        public MaintenanceFunctionContext Context { get; protected set; }

        /// <summary>
        /// DevException process function
        /// </summary>
        protected virtual void OnCommunicationHasError()
        {
            // Subclasses may override this; by default the error is forwarded to the context.
            Context.OnCommunicationHasError();
        }

        /// <summary>
        /// Handle message send fail.
        /// </summary>
        /// <param name="args">Action sequence call back args.</param>
        protected virtual void OnActionFailed(ExecuteActionCallbackArgs args, string errorMessage)
        {
            // Whether or not the args flag a communication error, the failure is passed to
            // Context.OnCommunicationHasError.
            if (args.HasCommunicatinError)
            {
                Context.OnCommunicationHasError();
                return;
            }
            Context.OnCommunicationHasError();
        }

        #endregion

        #region Initialize and activation

        /// <summary>
        /// Initialize logic
        /// </summary>
        /// <param name="context">context</param>
        public virtual void Initialize(FunctionContext context)
        {
            // The context must be a MaintenanceFunctionContext; otherwise Context is null and the
            // subscription below throws a NullReferenceException.
            this.Context = context as MaintenanceFunctionContext;
            this.Context.IsBusyChanged += this.Context_IsBusyEventHandler;

            // Configuration is fetched first, and ActivateMaintenance runs only from the load
            // callback, so activation sees Context.Config already set.
            UpdateConfigInformation(ActivateMaintenance);
        }

        /// <summary>
        /// ActivateMaintenance
        /// </summary>
        public virtual void ActivateMaintenance()
        {
            // The guard keeps one ActivateViewModel per instance; later calls do nothing.
            if (ActivateVM == null)
            {
                ActivateVM = new ActivateViewModel(Context, (isSuccessed) =>
                    {
                        MaintenanceInitProcess(isSuccessed);
                    });
            }
        }

        /// <summary>
        /// Receives the activation result from ActivateViewModel. On success each fragment gets the
        /// context before data upload starts; on failure the screen is exited.
        /// </summary>
        private void MaintenanceInitProcess(bool isSuccessed)
        {
            if (isSuccessed)
            {
                foreach (ComponentViewModelBase fragment in ViewFragments)
                {
                    fragment.Initialize(Context);
                }

                // The upload runs on a thread-pool thread through delegate BeginInvoke, so the
                // activation callback returns without waiting for device traffic.
                new Action(() =>
                {
                    InitUploadDatas();
                }).BeginInvoke(null, null);

            }
            else
            {
                Context.ExitOperation.DoExit();
            }
        }

        #endregion

        #region Context IsBusyChanged

        private void Context_IsBusyEventHandler(object sender, IsBusyEventArgs e)
        {
            // The busy event can come from any thread, so the property update and the requery are
            // marshalled to the UI thread.
            Context.UIThreadBeginInvoke(() =>
            {
                this.IsBusy = e.IsBusy;
                CommandManager.InvalidateRequerySuggested();
            });
        }

        #endregion

        #region UploadData

        /// <summary>
        /// Init upload data
        /// </summary>
        protected abstract void InitUploadDatas();

        /// <summary>
        /// Execute data updater
        /// </summary>
        protected virtual void ExecuteDataUpdater(List<IDataUpdater> dataUpdaters)
        {
            // Busy is set before anything runs. With an empty list MoveNext returns false, no
            // updater runs and Context.IsBusy stays true.
            Context.IsBusy = true;
            var updaterEnumerator = dataUpdaters.GetEnumerator();
            if (updaterEnumerator.MoveNext())
            {
                // The callback is declared as null first so the lambda can pass itself to the next
                // updater. For updaters A and B: A.Update gets eventaction; on success it moves to
                // B and calls B.Update; on B's success MoveNext is false and busy is cleared. A
                // failure at any step stops the chain and reports a communication error without
                // clearing busy.
                ExecuteActionCallback eventaction = null;
                eventaction = (r, e) =>
                {
                    if (r)
                    {
                        if (updaterEnumerator.MoveNext())
                        {
                            updaterEnumerator.Current.Update(Context, eventaction);
                        }
                        else
                        {
                            Context.IsBusy = false;
                        }
                    }
                    else if (e.HasCommunicatinError)
                    {
                        OnCommunicationHasError();
                    }
                    else
                    {
                        OnCommunicationHasError();
                    }
                };
                updaterEnumerator.Current.Update(Context, eventaction);
            }
        }

        #endregion

        #region Read configuration

        /// <summary>
        /// IsBusy
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                isBusy = value;
                // Bound by the view; it mirrors Context.IsBusy rather than driving it.
                RaisePropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// Check device support LatchExe, LatchSwitch or not.
        /// </summary>
        /// <param name="request">Get configuration information request message</param>
        /// <param name="onLoaded">Callback for get config information completed</param>
        /// <returns>If device support LatchExe, LatchSwitch, return ture, or return false.</returns>
        protected bool LoadConfigInformation(GetConfigInformationRequestMessage request = null, Action<bool, ConfigFolderInfo> onLoaded = null)
        {
            try
            {
                // A single request is sent and the responses arrive later in the callback, so
                // returning true only means the request was handed off without throwing.
                Context.UIDataAccessAgent.ProcessMessage(new List<AdvanceFunctionRequestMessage>() { request },
                    (responses) =>
                    {
                        ConfigFolderInfo config = null;
                        bool isCommSuccess = false;

                        // With a null response list, the callback receives success false and a
                        // null config.
                        if (responses != null)
                        {
                            AdvFuncResponseMessage advFuncResponse = responses.FirstOrDefault() as AdvFuncResponseMessage;

                            if (advFuncResponse != null)
                            {
                                // The config is taken before the success check, so a response that
                                // reports failure can still supply its config to the caller.
                                config = (advFuncResponse as GetConfigInformationResponseMessage).Config;
                                isCommSuccess = HandleGetConfigInformationResponse(advFuncResponse);
                            }
                            else
                            {
                                isCommSuccess = false;
                            }
                        }

                        // The callback runs in every response case, including a null list; callers
                        // in this class always pass one.
                        onLoaded.Invoke(isCommSuccess, config);

                    });
                return true;
            }
            catch { }
            // Reached only when ProcessMessage throws synchronously; onLoaded is not called in
            // that case.
            return false;
        }

        private bool HandleGetConfigInformationResponse(AdvFuncResponseMessage response)
        {
            GetConfigInformationResponseMessage resp = response as GetConfigInformationResponseMessage;
            bool result = false;
            // Success requires both the expected response type and its IsSucceed flag.
            if (resp != null && resp.IsSucceed)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Get LatchExe LatchSwitch information
        /// </summary>
        /// <param name="onEntered">Execution action entered and going to do next operation</param>
        protected virtual void GetConfigInformation(ExecuteActionCallback onEntered = null)
        {
            LoadConfigInformation(new GetConfigInformationRequestMessage(), (r, config) =>
                            {
                                // Context.Config is replaced even on failure, and becomes null
                                // when no response came back.
                                Context.Config = config;
                                if (onEntered != null)
                                {
                                    // onEntered runs asynchronously with fresh args, so
                                    // HasCommunicatinError keeps its default whatever r is.
                                    onEntered.BeginInvoke(r, new ExecuteActionCallbackArgs(), null, null);
                                }
                            });
        }

        /// <summary>
        /// Update configuration information
        /// </summary>
        /// <param name="onLoaded">On loaded callback</param>
        protected virtual void UpdateConfigInformation(Action onLoaded = null)
        {
            // Busy is cleared only after onLoaded runs; when onLoaded is null the flag is left
            // set.
            Context.IsBusy = true;
            LoadConfigInformation(new GetConfigInformationRequestMessage(), (r, config) =>
            {
                Context.Config = config;
                if (onLoaded != null)
                {
                    onLoaded.Invoke();
                    Context.IsBusy = false;
                }
            });
        }

        /// <summary>
        /// Process get config information operation process failed
        /// </summary>
        /// <param name="args">Action sequence callback argument</param>
        protected virtual void OnGetConfigInformationFailed(ExecuteActionCallbackArgs args)
        {
            // Both branches end in the same communication error handling.
            if (args.HasCommunicatinError)
            {
                OnCommunicationHasError();
                return;
            }
            OnCommunicationHasError();
        }

        #endregion

        /// <summary>
        /// Raises a change notification so the view can bind to the activation view model once it
        /// exists.
        /// </summary>
        public ActivateViewModel ActivateVM
        {
            get
            {
                return activateVM;
            }
            set
            {
                activateVM = value;
                RaisePropertyChanged("ActivateVM");
            }
        }

        #region Roll Back

        /// <summary>
        /// Roll back prcoess
        /// </summary>
        /// <param name="onEntered">Execution action entered and going to do next operation</param>
        protected virtual void RollBackProcess(ExecuteActionCallback onEntered = null)
        {
            // A null callback is replaced with a no-op, so the invocations below need no null
            // checks.
            onEntered = onEntered ?? ((result, callbackArgs) => { });
            // Parameters are restored from the rollback file only when one exists; they are read
            // before the device rollback uses them.
            if (Context.Parameters.IsRollbackFileExist())
            {
                Context.Parameters.ReadRollBackParameters();
                Context.ExceptionOperation.RollBackOperation((r, args) =>
                {
                    Context.IsBusy = false;
                    // The result counts as success unless the device failed with a communication
                    // error. For example, r false with HasCommunicatinError false still yields
                    // onEntered(true).
                    if (r || !args.HasCommunicatinError)
                    {
                        onEntered.Invoke(true, new ExecuteActionCallbackArgs());
                    }
                    else
                    {
                        onEntered.Invoke(false, new ExecuteActionCallbackArgs() { HasCommunicatinError = true });
                    }
                });
            }
            else
            {
                // With no rollback file there is nothing to restore, so the step reports success
                // at once.
                Context.IsBusy = false;
                onEntered.Invoke(true, new ExecuteActionCallbackArgs());
            }
        }

        /// <summary>
        /// Process rollback failed .
        /// </summary>
        /// <param name="args">Action sequence callback argument</param>
        protected virtual void OnRollBackProcessFailed(ExecuteActionCallbackArgs args)
        {
            // A communication error goes to the error handler; any other rollback failure clears
            // busy and exits the screen.
            if (args.HasCommunicatinError)
            {
                OnCommunicationHasError();
                return;
            }
            Context.IsBusy = false;
            Context.ExitOperation.DoExit();
        }

        #endregion

        #region Latch Exe & Latch Switch

        /// <summary>
        /// Invoked when LatchExe raises its execute event, through the subscription made in the
        /// LatchExe getter.
        /// </summary>
        protected abstract void OnLatchExecute(object sender, EventArgs e);


        /// <summary>
        /// Invoked when LatchSwitch raises its refresh event, through the subscription made in the
        /// LatchSwitch getter.
        /// </summary>
        protected abstract void OnRefreshLatchSwitch(object sender, EventArgs e);


        #endregion

        #region Save

        /// <summary>
        /// On Save
        /// </summary>
        /// <param name="parameter">parameter</param>
        protected abstract void OnSave(Object parameter);

        #endregion
    }
}
