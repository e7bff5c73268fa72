/*
 * Runs one wizard page where the user picks where verification data comes from (default, last
 * setting or database) and whether the flow sensor is remote or integral. Entering the page
 * through OnNext takes a snapshot of the shared VerificationToolResult and its save GUID, asks the
 * DTM whether the device is online, and then loads the dataset; that callback sets the flags that
 * decide which load options are offered. Reading SelectedDataLoadOption moves the stored choice to
 * another option whenever the stored one is disabled. Next either commits at once or first
 * requests a fixed list of dataset parameters. When the device is online, the page also reads the
 * device type ID and, if a rollback file exists, shows the rollback view.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Rollback;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.VerificationTool.Datatypes.TraceLog;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ViewModel;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    public class SelectFlowSensorTypeViewModel : WizardPageBase
    {
        #region Field
        /// <summary>
        /// Set from the first argument of the LoadFromDataset callback; IsLoadDbEnabeld needs it,
        /// and it decides whether a result logger is created after a successful dataset parameter
        /// load.
        /// </summary>
        private bool hasLastResult = false;

        /// <summary>
        /// Backs HasOpened and is copied from FunctionContext.HasVerificationToolOpened after each
        /// load; Next sets that context flag to true, so the last-setting option becomes available
        /// the next time the page is entered.
        /// </summary>
        private bool isReopen = false;

        /// <summary>
        /// Set from the DTM online-state reply. It is the only input to IsDefaultEnabeld and
        /// decides whether ReadDeviceTypeID runs after the load.
        /// </summary>
        private bool isDeviceOnline = false;

        /// <summary>
        /// Copied from VerificationResult.IsDataTamperProof in the load callback.
        /// </summary>
        private bool isDataLocked = false;

        /// <summary>
        /// Each of the three load-option commands is created on first access by its property getter
        /// and reused after that.
        /// </summary>
        private WPF.Toolkit.MVVM.Commands.RelayCommand onSelectDefaultCommand;

        private WPF.Toolkit.MVVM.Commands.RelayCommand onSelectLastSettingCommand;

        private WPF.Toolkit.MVVM.Commands.RelayCommand onSelectLoadDBCommand;

        /// <summary>
        /// Starts as LoadFromDefault, but the SelectedDataLoadOption getter may overwrite it with a
        /// fallback each time it is read.
        /// </summary>
        private EnumDataLoadOptionType selectedDataLoadOption = EnumDataLoadOptionType.LoadFromDefault;

        /// <summary>
        /// Backs SelectedFlowSensorType; assigning the field directly skips the setter's change
        /// check and notification.
        /// </summary>
        public EnumFlowSensorType selectedFlowSensorType = EnumFlowSensorType.HART_Remote;

        private WPF.Toolkit.MVVM.Commands.RelayCommand onSelectRemoteCommand;

        private WPF.Toolkit.MVVM.Commands.RelayCommand onSelectIntegralCommand;

        /// <summary>
        /// Sensor type read from the shared result when the dataset was loaded; choosing last
        /// setting or database copies it back into SelectedFlowSensorType, undoing any
        /// remote/integral choice made since.
        /// </summary>
        private EnumFlowSensorType currentDBSensorType;

        /// <summary>
        /// A new instance is created on every LoadFromDataset call.
        /// </summary>
        private VerificationResultsAccess resultAccess;

        /// <summary>
        /// Created on each ReadDeviceTypeID call, with its SequenceCompleted handler attached
        /// before the read starts.
        /// </summary>
        private GeneralEnhancedVerificationSequence generalSequence;

        private RollbackMessageDisplay rollbackMessageDisplay;

        /// <summary>
        /// The two GUID fields start as separate new GUIDs. OnNext overwrites this one with the
        /// save GUID at page entry, and the load callback overwrites the other with the save GUID
        /// after loading. IsLoadDbEnabeld compares the two.
        /// </summary>
        private Guid oldDBSaveDataGUID = Guid.NewGuid();

        private Guid newDBSaveDataGUID = Guid.NewGuid();

        /// <summary>
        /// Reference to the object that was VerificationToolResult.Instance when the page was
        /// entered; Next puts it back when last setting is chosen.
        /// </summary>
        private VerificationToolResult oldVerificationResult;

        /// <summary>
        /// Parameter names sent, in this order, in the LoadFromDatasetRequestMessage built by
        /// ExportDatasetParameterToLog.
        /// </summary>
        private List<string> DatasetSaveParameters = new List<string>
                                                         {
                                                             "VF check result",
                                                             "VF Operation time",
                                                             "Diagnostic output",
                                                             "Verification mode",
                                                             "Verification Execution",
                                                             "Verification No",
                                                             "Magnetic circuit result",
                                                             "Exciting circuit result",
                                                             "Calculation circuit result",
                                                             "Device status result",
                                                             "Connection status result",
                                                             "Coil insulation threshold",
                                                             "IEX Compare",
                                                             "VF alarm 0",
                                                             "VF alarm 1",
                                                             "VF alarm 2",
                                                             "VF alarm 3",
                                                             "VF alarm 4",
                                                             "VF alarm 5",
                                                             "VF alarm 6",
                                                             "VF alarm history 0",
                                                             "VF alarm history 1",
                                                             "VF alarm history 2",
                                                             "VF alarm history 3",
                                                             "VF alarm history 4",
                                                             "VF alarm history 5",
                                                             "Cable connect status",
                                                             "Reverse calc result",
                                                             "VF Timer",
                                                             "Electrode insulation status",
                                                             "Coil insulation status",
                                                             "Zero(L) check result",
                                                             "Zero(H) check result",
                                                             "Elec(A) DCV result",
                                                             "Elec(B) DCV result",
                                                             "Adhesive R result",
                                                             "DF(L) flow",
                                                             "DF(H) flow",
                                                             "Iex check result",
                                                             "Vex check result",
                                                             "Adhesive ratio",
                                                             "Iex average 1",
                                                             "Iex average 2",
                                                             "Vpeak excitation on",
                                                             "Vpeak excitation off",
                                                             "Electrode  check AB",
                                                             "Electrode  check A",
                                                             "Electrode  check B",
                                                             "VF Module Status",
                                                             "Indicator status"
                                                         };
        #endregion

        #region CustomActionID
        /// <summary>
        /// Values are action IDs. Next = 2 is the ID given to the action item in the constructor
        /// and matched in InvokeCustomAction and EnableDisableButton.
        /// </summary>
        [Flags]
        public enum CustomActionIds
        {
            None = 0,

            Next = 2,
        }
        #endregion CustomActionID

        #region Method
        public SelectFlowSensorTypeViewModel(WPF.Toolkit.Navigation.Wizard wizard, int id)
            : base(wizard, id)
        {
            // Registers Next as the page's only specific action; EnableDisableButton later finds
            // it by this ID to toggle it after the dataset load.
            specificActions = new List<YApplicationSpecificActionItemCustom>()
                                  {
                                      new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Label_Next, Resources.Label_Next, true, true)
                                  };
        }

        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Next:
                    // The branch test reads the raw field, but the value stored on commit comes
                    // from the property getter, which may first switch to a fallback option. For
                    // example, if the field holds LoadFromDefault, the device is offline and
                    // HasOpened is true, the else branch runs and LoadFromLastSetting is stored.
                    if (this.selectedDataLoadOption == EnumDataLoadOptionType.LoadFromDataBase ||
                        this.selectedDataLoadOption == EnumDataLoadOptionType.LoadFromLastSetting)
                    {
                        if (this.selectedDataLoadOption == EnumDataLoadOptionType.LoadFromLastSetting)
                        {
                            // Puts back the object captured in OnNext as the shared instance; if
                            // nothing was captured, the OldVerificationResult getter supplies a
                            // new empty result instead.
                            VerificationToolResult.Instance = OldVerificationResult;
                        }

                        // On this path the wizard advances only inside the dataset callback, and
                        // only if the request reports success.
                        ExportDatasetParameterToLog();
                    }
                    else
                    {
                        // Every option other than the two above, None included, commits here at
                        // once. Marking the tool as opened is what enables last setting on a later
                        // visit. The current selections are copied into the shared result before
                        // GoNext.
                        this.FunctionContext.HasVerificationToolOpened = true;
                        this.VerificationResult.DataLoadOption = this.SelectedDataLoadOption;
                        this.VerificationResult.FlowSensorType = this.SelectedFlowSensorType;
                        this.GoNext();
                    }

                    break;

                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// Builds one request message carrying a copy of DatasetSaveParameters and sends it. The
        /// completion callback commits the same values as the default path and advances. If the
        /// result is false, nothing happens and the page stays where it is.
        /// </summary>
        private void ExportDatasetParameterToLog()
        {
            var datasetParameters = new LoadFromDatasetRequestMessage
                                        {
                                            Parameters = new List<string>()
                                        };
            datasetParameters.Parameters.AddRange(this.DatasetSaveParameters);

            var messages = new List<AdvanceFunctionRequestMessage>
                               {
                                   datasetParameters
                               };
            ReadWriteUtility.LoadParameteFormDataset(
                messages,
                (ret, error) =>
                    {
                        if (ret)
                        {
                            if (this.hasLastResult)
                            {
                                // Constructing the logger is the whole action here; the instance
                                // is not kept. This runs only when the load reported a previous
                                // result.
                                new VerificationToolResultLogger();
                            }

                            this.FunctionContext.HasVerificationToolOpened = true;
                            this.VerificationResult.DataLoadOption = this.SelectedDataLoadOption;
                            this.VerificationResult.FlowSensorType = this.SelectedFlowSensorType;
                            this.GoNext();
                        }
                    });
        }

        /// <summary>
        /// Finds the action item by ID in specificActions; if no item matches, the call does
        /// nothing.
        /// </summary>
        private void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            var item = this.specificActions.Find(delegate(YApplicationSpecificActionItemCustom action) { return action.ID == (int)actionId; });
            if (item != null)
            {
                item.Enabled = enabled;
            }
        }
        #endregion Method

        #region Property
        /// <summary>
        /// Plain property with no change notification; bindings re-read it and the other enablement
        /// flags only when the SelectedDataLoadOption getter raises them.
        /// </summary>
        public bool HasLastResult
        {
            get { return this.hasLastResult; }
            set { this.hasLastResult = value; }
        }

        public bool HasOpened
        {
            get { return this.isReopen; }
            set { this.isReopen = value; }
        }

        /// <summary>
        /// Raises IsDeviceOnline, but not IsDefaultEnabeld, which depends on it.
        /// </summary>
        public bool IsDeviceOnline
        {
            get
            {
                return this.isDeviceOnline;
            }

            set
            {
                this.isDeviceOnline = value;
                this.RaisePropertyChanged("IsDeviceOnline");
            }
        }

        public bool IsDataLocked
        {
            get { return this.isDataLocked; }
            set { this.isDataLocked = value; }
        }

        /// <summary>
        /// Default data can be loaded only while the device is online.
        /// </summary>
        public bool IsDefaultEnabeld
        {
            get
            {
                return this.IsDeviceOnline;
            }
        }

        /// <summary>
        /// True only when the verification tool was marked opened in this function context before
        /// the latest load.
        /// </summary>
        public bool IsLastSettingEnabeld
        {
            get
            {
                bool actual = false;
                if (this.HasOpened)
                {
                    actual = true;
                }

                return actual;
            }
        }

        /// <summary>
        /// Needs a previous result and a save GUID that changed during the load. For example, entry
        /// GUID A and post-load GUID B gives true; A before and A after gives false.
        /// </summary>
        public bool IsLoadDbEnabeld
        {
            get
            {
                if (this.HasLastResult && this.OldDBSaveDataGUID != this.NewDBSaveDataGUID)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Getter rule: if the stored option is disabled, it switches to the first enabled one of
        /// the other two, in the order shown per case, or to None if neither is enabled. For
        /// example, stored LoadFromDataBase with HasLastResult false and the device online becomes
        /// LoadFromDefault. None is left unchanged.
        /// </summary>
        public EnumDataLoadOptionType SelectedDataLoadOption
        {
            get
            {
                switch (this.selectedDataLoadOption)
                {
                    case EnumDataLoadOptionType.LoadFromDefault:
                        if (!this.IsDefaultEnabeld)
                        {
                            if (this.IsLastSettingEnabeld)
                            {
                                this.selectedDataLoadOption = EnumDataLoadOptionType.LoadFromLastSetting;
                            }
                            else
                            {
                                this.selectedDataLoadOption = this.IsLoadDbEnabeld ? EnumDataLoadOptionType.LoadFromDataBase : EnumDataLoadOptionType.None;
                            }
                        }

                        break;
                    case EnumDataLoadOptionType.LoadFromLastSetting:
                        if (!this.IsLastSettingEnabeld)
                        {
                            if (this.IsDefaultEnabeld)
                            {
                                this.selectedDataLoadOption = EnumDataLoadOptionType.LoadFromDefault;
                            }
                            else
                            {
                                this.selectedDataLoadOption = this.IsLoadDbEnabeld ? EnumDataLoadOptionType.LoadFromDataBase : EnumDataLoadOptionType.None;
                            }
                        }

                        break;
                    case EnumDataLoadOptionType.LoadFromDataBase:
                        if (!this.IsLoadDbEnabeld)
                        {
                            if (this.IsDefaultEnabeld)
                            {
                                this.selectedDataLoadOption = EnumDataLoadOptionType.LoadFromDefault;
                            }
                            else
                            {
                                this.selectedDataLoadOption = this.IsLastSettingEnabeld ? EnumDataLoadOptionType.LoadFromLastSetting : EnumDataLoadOptionType.None;
                            }
                        }

                        break;
                }

                // Every read raises the three enablement notifications and requeries command
                // CanExecute, so bindings and buttons follow any fallback just applied.
                this.RaisePropertyChanged("IsDefaultEnabeld");
                this.RaisePropertyChanged("IsLastSettingEnabeld");
                this.RaisePropertyChanged("IsLoadDbEnabeld");
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();

                return this.selectedDataLoadOption;
            }

            set
            {
                // Stores without checking; the fallback is applied on the next read, which the
                // raised notifications trigger.
                this.selectedDataLoadOption = value;
                this.RaisePropertyChanged("SelectedDataLoadOption");
                this.RaisePropertyChanged("DataLoadOptionTypeDescription");
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// CanExecute follows IsDefaultEnabeld and is re-evaluated when
        /// CommandManager.InvalidateRequerySuggested runs.
        /// </summary>
        public System.Windows.Input.ICommand OnSelectDefaultCommand
        {
            get
            {
                if (this.onSelectDefaultCommand == null)
                {
                    this.onSelectDefaultCommand = new WPF.Toolkit.MVVM.Commands.RelayCommand(
                        (p) => OnSelectDefault(p),
                        (p) => OnCanSelectDefault(p));
                }

                return this.onSelectDefaultCommand;
            }
        }

        /// <summary>
        /// Writes only the shared result; commit later overwrites DataLoadOption with
        /// SelectedDataLoadOption.
        /// </summary>
        private void OnSelectDefault(object p)
        {
            this.VerificationResult.DataLoadOption = EnumDataLoadOptionType.LoadFromDefault;
        }

        private bool OnCanSelectDefault(object p)
        {
            return this.IsDefaultEnabeld;
        }

        public System.Windows.Input.ICommand OnSelectLastSettingCommand
        {
            get
            {
                if (this.onSelectLastSettingCommand == null)
                {
                    this.onSelectLastSettingCommand = new WPF.Toolkit.MVVM.Commands.RelayCommand(
                        (p) => OnSelectLastSetting(p),
                        (p) => this.OnCanSelectLastSetting(p));
                }

                return this.onSelectLastSettingCommand;
            }
        }

        /// <summary>
        /// Tied to IsLastSettingEnabeld, that is, to HasOpened.
        /// </summary>
        private bool OnCanSelectLastSetting(object p)
        {
            return this.IsLastSettingEnabeld;
        }

        /// <summary>
        /// Besides the load option, this restores the sensor type read during the dataset load.
        /// </summary>
        private void OnSelectLastSetting(object p)
        {
            this.VerificationResult.DataLoadOption = EnumDataLoadOptionType.LoadFromLastSetting;
            this.SelectedFlowSensorType = this.currentDBSensorType;
        }

        public System.Windows.Input.ICommand OnSelectLoadDBCommand
        {
            get
            {
                if (this.onSelectLoadDBCommand == null)
                {
                    this.onSelectLoadDBCommand = new WPF.Toolkit.MVVM.Commands.RelayCommand(
                        (p) => OnSelectLoadDB(p),
                        (p) => OnCanSelectedDB(p));
                }

                return this.onSelectLoadDBCommand;
            }
        }

        /// <summary>
        /// Tied to IsLoadDbEnabeld: a previous result plus a changed save GUID.
        /// </summary>
        private bool OnCanSelectedDB(object p)
        {
            return this.IsLoadDbEnabeld;
        }

        /// <summary>
        /// Like last setting, this resets the sensor type to the one read during the load.
        /// </summary>
        private void OnSelectLoadDB(object p)
        {
            this.VerificationResult.DataLoadOption = EnumDataLoadOptionType.LoadFromDataBase;
            this.SelectedFlowSensorType = this.currentDBSensorType;
        }

        /// <summary>
        /// Goes through the SelectedDataLoadOption getter, so reading the text also applies its
        /// fallback. Returns an empty string for None.
        /// </summary>
        public string DataLoadOptionTypeDescription
        {
            get
            {
                string actual = string.Empty;
                if (this.SelectedDataLoadOption == EnumDataLoadOptionType.LoadFromDefault)
                {
                    actual = Resources.Label_Default;
                }
                else if (this.SelectedDataLoadOption == EnumDataLoadOptionType.LoadFromDataBase)
                {
                    actual = Resources.Label_Load_From_DB;
                }
                else if (this.SelectedDataLoadOption == EnumDataLoadOptionType.LoadFromLastSetting)
                {
                    actual = Resources.Label_Load_From_Last_Setting;
                }

                return actual;
            }
        }

        /// <summary>
        /// Notifies only when the value actually changes.
        /// </summary>
        public EnumFlowSensorType SelectedFlowSensorType
        {
            get
            {
                return this.selectedFlowSensorType;
            }

            set
            {
                if (this.selectedFlowSensorType != value)
                {
                    this.selectedFlowSensorType = value;
                    this.RaisePropertyChanged("SelectedFlowSensorType");
                }
            }
        }

        public System.Windows.Input.ICommand OnSelectRemoteCommand
        {
            get
            {
                if (this.onSelectRemoteCommand == null)
                {
                    this.onSelectRemoteCommand = new WPF.Toolkit.MVVM.Commands.RelayCommand(
                        (p) => this.OnSelectRemote(p));
                }

                return this.onSelectRemoteCommand;
            }
        }

        /// <summary>
        /// Writes only the shared result; commit replaces FlowSensorType with
        /// SelectedFlowSensorType.
        /// </summary>
        private void OnSelectRemote(object p)
        {
            this.VerificationResult.FlowSensorType = EnumFlowSensorType.HART_Remote;
        }

        public System.Windows.Input.ICommand OnSelectIntegralCommand
        {
            get
            {
                if (this.onSelectIntegralCommand == null)
                {
                    this.onSelectIntegralCommand = new WPF.Toolkit.MVVM.Commands.RelayCommand(
                        (p) => this.OnSelectIntegral(p));
                }

                return this.onSelectIntegralCommand;
            }
        }

        private void OnSelectIntegral(object p)
        {
            this.VerificationResult.FlowSensorType = EnumFlowSensorType.HART_Integral;
        }

        public override string Name
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads VerificationToolResult.Instance on every access, so after Next replaces the
        /// instance, later reads see the restored object.
        /// </summary>
        private VerificationToolResult VerificationResult
        {
            get
            {
                return VerificationToolResult.Instance;
            }
        }

        /// <summary>
        /// Stores the reply in IsDeviceOnline and then runs onUpdated through the delegate's
        /// BeginInvoke, so the continuation runs asynchronously instead of inside the DTM callback.
        /// The error argument is not examined.
        /// </summary>
        private void UpdateDtmOnlineState(Action<bool> onUpdated)
        {
            ReadWriteUtility.UpdateDtmOnlineState(
                new GetDtmOnlineStateRequestMessage(),
                (r, e) =>
                    {
                        IsDeviceOnline = r;
                        onUpdated.BeginInvoke(r, null, null);
                    });
        }

        /// <summary>
        /// The snapshot must be taken before the load starts: the GUID comparison in
        /// IsLoadDbEnabeld and the last-setting restore both depend on the values from before the
        /// load.
        /// </summary>
        public override void OnNext(WPF.Toolkit.Navigation.IWizardPage from)
        {
            base.OnNext(from);
            this.OldDBSaveDataGUID = this.VerificationResult.SaveDataGUID;
            this.OldVerificationResult = this.VerificationResult;
            this.UpdateDtmOnlineState((r) => this.LoadFromDataset());
        }

        /// <summary>
        /// Busy starts here and ends inside the callback. The callback's second argument is not
        /// used.
        /// </summary>
        private void LoadFromDataset()
        {
            this.FunctionContext.StartBusy();

            this.resultAccess = new VerificationResultsAccess();
            
            this.resultAccess.LoadFromDataset((r, s) =>
            {
                // The flags are set before the selection so the getter's fallback sees the new
                // availability.
                this.HasLastResult = r;

                this.HasOpened = this.FunctionContext.HasVerificationToolOpened;
                this.NewDBSaveDataGUID = this.VerificationResult.SaveDataGUID;
                this.IsDataLocked = this.VerificationResult.IsDataTamperProof;
                this.SelectedFlowSensorType = this.VerificationResult.FlowSensorType;
                this.currentDBSensorType = this.VerificationResult.FlowSensorType;

                // Stores the shared result's option; the notifications that follow make bindings
                // read the getter, which may replace a disabled choice.
                this.SelectedDataLoadOption = this.VerificationResult.DataLoadOption;
                this.RaisePropertyChanged("SelectedDataLoadOption");
                this.RaisePropertyChanged("SelectedFlowSensorType");

                this.FunctionContext.EndBusy();
                // Next is enabled when at least one load option is available.
                this.EnableDisableButton(CustomActionIds.Next, this.IsLastSettingEnabeld || this.IsLoadDbEnabeld || this.IsDefaultEnabeld);

                this.RaiseFunctionChanged();

                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
                // Only an online device goes on to read its type ID; busy was ended above and is
                // started again there.
                if (IsDeviceOnline)
                {
                    this.ReadDeviceTypeID();
                }
            });
        }

        /// <summary>
        /// Attaches the completion handler, then starts the sequence. On success it restarts the
        /// trace log, sets the rollback file path and checks for rollback data. On failure it ends
        /// busy and closes the verification tool.
        /// </summary>
        private void ReadDeviceTypeID()
        {
            this.FunctionContext.StartBusy();

            this.generalSequence = new GeneralEnhancedVerificationSequence();
            this.generalSequence.SequenceCompleted = (s, e) =>
            {
                if (e.Result)
                {
                    // Stops the current trace session and starts a new one named after the device
                    // ID with the suffix "_VerificationTool".
                    TraceLog.Instance.Stop();
                    TraceLog.Instance.Start(string.Format("{0}_VerificationTool", this.FunctionContext.DeviceID));

                    // Get the completed fie path.
                    VerificationResult.RollBackFilePath = VerificationToolFilePathUtility.GetFilePath(
                            this.FunctionContext.DeviceType,
                            this.FunctionContext.DeviceRev,
                            Resources.RollbackFileName);

                    this.RollBackParemeterValue();
                }
                else
                {
                    this.FunctionContext.EndBusy();
                    ConnectionErrorMessageUtility.CloseVerificationTool();
                }
            };

            this.generalSequence.ReadDeviceTypeID();
        }

        /// <summary>
        /// When a rollback file exists, the rollback view is shown and EndBusy is not called here.
        /// Otherwise busy ends at once.
        /// </summary>
        private void RollBackParemeterValue()
        {
            // Determine the RollBack file exist.
            if (this.RollBackManager.IsRollbackFileExist())
            {
                this.rollbackMessageDisplay = new RollbackMessageDisplay();
                this.rollbackMessageDisplay.ShowRollbackParemeterView();
            }
            else
            {
                this.FunctionContext.EndBusy();
            }
        }

        /// <summary>
        /// Holds the save GUID captured in OnNext before the dataset load.
        /// </summary>
        public System.Guid OldDBSaveDataGUID
        {
            get
            {
                return this.oldDBSaveDataGUID;
            }

            set
            {
                this.oldDBSaveDataGUID = value;
            }
        }

        /// <summary>
        /// Holds the save GUID read in the load callback.
        /// </summary>
        public System.Guid NewDBSaveDataGUID
        {
            get
            {
                return this.newDBSaveDataGUID;
            }

            set
            {
                this.newDBSaveDataGUID = value;
            }
        }

        /// <summary>
        /// Creates an empty result on first read if nothing was captured, so Next never installs a
        /// null instance.
        /// </summary>
        public VerificationToolResult OldVerificationResult
        {
            get
            {
                if (this.oldVerificationResult == null)
                {
                    this.oldVerificationResult = new VerificationToolResult();
                }

                return this.oldVerificationResult;
            }

            set
            {
                this.oldVerificationResult = value;
            }
        }
        #endregion Property
    }
}
