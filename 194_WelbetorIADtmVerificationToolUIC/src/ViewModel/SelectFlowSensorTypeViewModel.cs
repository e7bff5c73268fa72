/*
 * Runs a wizard page where the user picks where verification data comes from (defaults, the last
 * setting or the database) and the flow sensor type (integral or remote), then moves the wizard
 * on. When the wizard enters the page, OnNext keeps a copy of the current result, and UpdateData
 * copies flags from the shared contexts, works out which load options are available, enables Next,
 * and on an online device sets the rollback file path and may show the rollback view. The
 * SelectedDataLoadOption getter checks the stored option against the three availability properties
 * and falls back to another option when it is not available. On Next, the two load options request
 * a fixed list of dataset parameters and advance from the callback. The default path builds a
 * fresh result, carries the rollback path, validity flag and device info into it, and advances at
 * once.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Input;
using Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Rollback;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using FilePath = Welbetor.IA.VerificationTool.Datatypes.VerificationToolFilePathUtility;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    /// <summary>
    /// Wizard page view model. Its state is refreshed from VerificationContext and
    /// VerificationFunctionContext each time the page is entered.
    /// </summary>
    public class SelectFlowSensorTypeViewModel : WizardPageBase
    {
        /// <summary>
        /// Copied from VerificationContext.HasLastResult in UpdateData. It is required for the
        /// database option, and it decides whether the dataset callback creates a result logger.
        /// </summary>
        private bool hasLastResult = false;
        /// <summary>
        /// Backs HasOpened and is copied from HasVerificationToolOpened, which this page sets to
        /// true on every Next. It alone decides whether "last setting" is available.
        /// </summary>
        private bool isReopen = false;
        private bool isDeviceOnline = false;
        private bool isDataLocked = false;
        /// <summary>
        /// The values are the action IDs handed to InvokeCustomAction; Next is registered as 2 in
        /// the constructor.
        /// </summary>
        [Flags]
        public enum CustomActionIds
        {
            None = 0,
            Next = 2
        }

        private RelayCommand onSelectDefaultCommand;
        private RelayCommand onSelectLastSettingCommand;
        private RelayCommand onSelectLoadDBCommand;
        private RelayCommand onSelectRemoteCommand;
        private RelayCommand onSelectIntegralCommand;
        /// <summary>
        /// Sensor type taken from the result in UpdateData. Choosing last setting or database puts
        /// it back into SelectedFlowSensorType, undoing any change made on the page.
        /// </summary>
        private EnumFlowSensorType currentDBSensorType;
        private RollbackMessageDisplay rollbackMessageDisplay;
        /// <summary>
        /// Copy of the result taken in OnNext. Choosing "last setting" puts it back as the
        /// context's result.
        /// </summary>
        private VerificationToolResult oldVerificationResult;
        /// <summary>
        /// Parameter names copied as they are into the dataset load request. Changing any text,
        /// including the doubled spaces in the electrode entries, changes what is requested.
        /// </summary>
        private List<string> DatasetSaveParameters = new List<string>()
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

        /// <summary>
        /// Starts at Default. The SelectedDataLoadOption getter may replace it with another option
        /// when it is read.
        /// </summary>
        private EnumDataLoadOptionType selectedDataLoadOption = EnumDataLoadOptionType.Default;
        /// <summary>
        /// Backing field of SelectedFlowSensorType. It is public, so writing it directly skips the
        /// change notification the property raises.
        /// </summary>
        public EnumFlowSensorType selectedFlowSensorType = EnumFlowSensorType.Integral;

        /// <summary>
        /// Starts as a random GUID and is replaced in UpdateData by the result's SaveDataGUID.
        /// IsLoadDbEnabeld compares it with OldDBSaveDataGUID.
        /// </summary>
        private Guid newDBSaveDataGUID = Guid.NewGuid();

        /// <summary>
        /// Registers a single page action, Next, using the same resource label for both of its text
        /// arguments.
        /// </summary>
        public SelectFlowSensorTypeViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {

            specificActions = new List<YApplicationSpecificActionItemCustom>
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Label_Next,
                Resources.Label_Next, true, true)
            };
        }

        /// <summary>
        /// For Next, the two load options keep the current result (or put back the copy) and
        /// advance later from the dataset callback. Every other option replaces the result and
        /// advances at once. Any other action ID goes to the base class.
        /// </summary>
        public override void InvokeCustomAction(int actionId)
        {
            if (actionId == (int)SelectFlowSensorTypeViewModel.CustomActionIds.Next)
            {
                // No new result is built here. GoNext runs inside the dataset callback, so this
                // method must return without advancing.
                if (selectedDataLoadOption == EnumDataLoadOptionType.LoadFromDB ||
                    selectedDataLoadOption == EnumDataLoadOptionType.LoadFromLastSetting)
                {
                    //overwrite page value with last or db
                    if (selectedDataLoadOption == EnumDataLoadOptionType.LoadFromLastSetting)
                    {
                       // Puts back the result copied when the page was entered; for example, edits
                       // made to the result while on this page are dropped.
                       VerificationContext.VerificationResult = this.OldVerificationResult;
                    }
                    ExportDatasetParameterToLog();
                    return;
                }

                // These three values are read before the result is replaced, because the
                // assignment below throws the old object away.
                var rollBackFilePath = this.VerificationResult.RollBackFilePath;
                var isVerificationValid = this.VerificationResult.IsDeviceVarificationValid;
                var deviceInformation = this.VerificationResult.DeviceInfo;

                // The new result starts as Integral, but SelectedFlowSensorType overwrites that a
                // few lines below.
                this.VerificationContext.VerificationResult = new CAVerificationToolResult()
                {
                    FlowSensorType = EnumFlowSensorType.Integral
                };
                this.VerificationResult.RollBackFilePath = rollBackFilePath;
                this.VerificationResult.IsDeviceVarificationValid = isVerificationValid;
                this.VerificationResult.DeviceInfo = deviceInformation;

                // Setting this makes "last setting" available the next time the page is entered,
                // through HasOpened.
                VerificationFunctionContext.HasVerificationToolOpened = true;
                VerificationResult.DataLoadOption = SelectedDataLoadOption;
                VerificationResult.FlowSensorType = SelectedFlowSensorType;
                GoNext();
            }
            else
            {
                base.InvokeCustomAction(actionId);
            }
        }

        /// <summary>
        /// Sends one dataset request holding DatasetSaveParameters. In the callback, it may create
        /// a result logger, writes the page choices into the result, and advances the wizard.
        /// </summary>
        private void ExportDatasetParameterToLog()
        {
            LoadFromDatasetRequestMessage datasetsRequestMessage = new LoadFromDatasetRequestMessage();
            datasetsRequestMessage.Parameters = new List<string>();
            datasetsRequestMessage.Parameters.AddRange(this.DatasetSaveParameters);

            // The utility takes a list of messages; here the list has only the dataset request.
            List<AdvanceFunctionRequestMessage> responseMessages = new List<AdvanceFunctionRequestMessage>() { datasetsRequestMessage };

            ReadWriteUtility.LoadParameteFormDataset(responseMessages, (ret, error) =>
           {
               // The callback may run on a thread other than the dispatcher. Its UI culture is set
               // to the dispatcher thread's culture for the logging and navigation below, and put
               // back at the end.
               CultureInfo ci = Thread.CurrentThread.CurrentUICulture;
               Thread.CurrentThread.CurrentUICulture = new CultureInfo(VerificationContext.Dispatcher.Thread.CurrentUICulture.Name);
               if (hasLastResult)
               {
                   // Created only when a last result exists. The instance is not kept, so only
                   // what its constructor does has any effect.
                   new VerificationToolResultLogger(VerificationContext);

               }

               // The same three steps as the default path of InvokeCustomAction, done here after
               // the dataset load has answered.
               VerificationFunctionContext.HasVerificationToolOpened = true;
               VerificationResult.DataLoadOption = SelectedDataLoadOption;
               VerificationResult.FlowSensorType = SelectedFlowSensorType;
               GoNext();


               // Puts back the thread's original UI culture, using the name of the culture saved
               // before.
               Thread.CurrentThread.CurrentUICulture = new CultureInfo(ci.Name);
           });

        }

        #region Commands
        /// <summary>
        /// Enables or disables a registered page action by its ID; an ID that is not registered is
        /// ignored.
        /// </summary>
        private void EnableDisableButton(SelectFlowSensorTypeViewModel.CustomActionIds actionId, bool enabled)
        {
            var item = specificActions.Find(action => action.ID == (int)actionId);

            if (item != null)
            {
                item.Enabled = enabled;
            }
        }

        #region Properties
        public bool HasLastResult
        {
            get { return hasLastResult; }
            set { hasLastResult = value; }
        }

        /// <summary>
        /// Backed by isReopen. True means the verification tool was opened before, which makes
        /// "last setting" available.
        /// </summary>
        public bool HasOpened
        {
            get { return isReopen; }
            set { isReopen = value; }
        }

        /// <summary>
        /// Only this setter raises a notification. The three availability properties that depend on
        /// it are raised from the SelectedDataLoadOption getter instead.
        /// </summary>
        public bool IsDeviceOnline
        {
            get
            {
                return isDeviceOnline;
            }
            set
            {
                isDeviceOnline = value;
                RaisePropertyChanged("IsDeviceOnline");
            }
        }

        public bool IsDataLocked
        {
            get { return isDataLocked; }
            set { isDataLocked = value; }
        }

        /// <summary>
        /// Defaults can be loaded only while the device is online.
        /// </summary>
        public bool IsDefaultEnabeld
        {
            get
            {
                return IsDeviceOnline;
            }
        }

        /// <summary>
        /// True exactly when HasOpened is true.
        /// </summary>
        public bool IsLastSettingEnabeld
        {
            get
            {
                bool isLastSettingActive = false;
                if (HasOpened)
                    isLastSettingActive = true;

                return isLastSettingActive;
            }
        }

        /// <summary>
        /// Needs a last result and a saved-data GUID different from the function context's old one.
        /// If the two GUIDs are equal, the database option is disabled even when a last result
        /// exists.
        /// </summary>
        public bool IsLoadDbEnabeld
        {
            get
            {
                if (HasLastResult && OldDBSaveDataGUID != NewDBSaveDataGUID)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Reading this corrects the stored option. If it is not available, it falls back in a
        /// fixed order: Default goes to LastSetting, then DB, then None; LastSetting goes to
        /// Default, then DB, then None; DB goes to Default, then LastSetting, then None. For
        /// example, Default while offline with HasOpened true becomes LoadFromLastSetting. A stored
        /// None is left as it is.
        /// </summary>
        public EnumDataLoadOptionType SelectedDataLoadOption
        {
            get
            {
                switch (selectedDataLoadOption)
                {
                    case EnumDataLoadOptionType.Default:
                        
                        if (!IsDefaultEnabeld)
                        {
                            if (IsLastSettingEnabeld)
                                selectedDataLoadOption = EnumDataLoadOptionType.LoadFromLastSetting;
                            else if (IsLoadDbEnabeld)
                                selectedDataLoadOption = EnumDataLoadOptionType.LoadFromDB;
                            else
                                selectedDataLoadOption = EnumDataLoadOptionType.None;
                        }

                        break;

                    case EnumDataLoadOptionType.LoadFromLastSetting:

                        if (!IsLastSettingEnabeld)
                        {
                            if (IsDefaultEnabeld)
                                selectedDataLoadOption = EnumDataLoadOptionType.Default;
                            else if (IsLoadDbEnabeld)
                                selectedDataLoadOption = EnumDataLoadOptionType.LoadFromDB;
                            else
                                selectedDataLoadOption = EnumDataLoadOptionType.None;
                        }

                        break;

                    case EnumDataLoadOptionType.LoadFromDB:

                        if (!IsLoadDbEnabeld)
                        {
                            if (IsDefaultEnabeld)
                                selectedDataLoadOption = EnumDataLoadOptionType.Default;
                            else if (IsLastSettingEnabeld)
                                selectedDataLoadOption = EnumDataLoadOptionType.LoadFromLastSetting;
                            else
                                selectedDataLoadOption = EnumDataLoadOptionType.None;
                        }

                        break;
                }

                // Every read raises these three notifications and asks the command manager to
                // re-query. A correction made above is not announced as a SelectedDataLoadOption
                // change.
                RaisePropertyChanged("IsDefaultEnabeld");
                RaisePropertyChanged("IsLastSettingEnabeld");
                RaisePropertyChanged("IsLoadDbEnabeld");
                CommandManager.InvalidateRequerySuggested();

                return selectedDataLoadOption;
            }
            // Stores any value without checking it; the next get corrects it if needed.
            set
            {
                selectedDataLoadOption = value;
                RaisePropertyChanged("SelectedDataLoadOption");
                RaisePropertyChanged("DataLoadOptionTypeDescription");
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// The command is created once, on first access. Whether it can run follows
        /// IsDefaultEnabeld.
        /// </summary>
        public ICommand OnSelectDefaultCommand
        {
            get
            {
                if (onSelectDefaultCommand == null)
                    onSelectDefaultCommand = new RelayCommand(
                        p =>
                        {
                            OnSelectDefault(p);
                            return;
                        },
                        p => OnCanSelectDefault(p)
                    );
                return onSelectDefaultCommand;
            }
        }

        /// <summary>
        /// Changes only the result's DataLoadOption, not the page's selectedDataLoadOption field.
        /// </summary>
        private void OnSelectDefault(object p)
        {
            VerificationResult.DataLoadOption = EnumDataLoadOptionType.Default;
        }

        private bool OnCanSelectDefault(object p)
        {
            return IsDefaultEnabeld;
        }

        public ICommand OnSelectLastSettingCommand
        {
            get
            {
                if (onSelectLastSettingCommand == null)
                    onSelectLastSettingCommand = new RelayCommand(
                        p =>
                        {
                            OnSelectLastSetting(p);
                            return;
                        },
                        p => OnCanSelectLastSetting(p)
                    );
                return onSelectLastSettingCommand;
            }
        }

        private bool OnCanSelectLastSetting(object p)
        {
            return IsLastSettingEnabeld;
        }

        /// <summary>
        /// Also puts back the sensor type taken in UpdateData.
        /// </summary>
        private void OnSelectLastSetting(object p)
        {
            VerificationResult.DataLoadOption = EnumDataLoadOptionType.LoadFromLastSetting;
            SelectedFlowSensorType = currentDBSensorType;
        }

        public ICommand OnSelectLoadDBCommand
        {
            get
            {
                if (onSelectLoadDBCommand == null)
                    onSelectLoadDBCommand = new RelayCommand(
                        p =>
                        {
                            OnSelectLoadDB(p);
                            return;
                        },
                        p => OnCanSelectedDB(p)
                    );
                return onSelectLoadDBCommand;
            }
        }

        private bool OnCanSelectedDB(object p)
        {
            return IsLoadDbEnabeld;
        }

        /// <summary>
        /// Like the last-setting command: sets the result's option and puts back the sensor type
        /// taken in UpdateData.
        /// </summary>
        private void OnSelectLoadDB(object p)
        {
            VerificationResult.DataLoadOption = EnumDataLoadOptionType.LoadFromDB;
            SelectedFlowSensorType = currentDBSensorType;
        }

        /// <summary>
        /// Returns the resource label of the current option, or an empty string for None. Each
        /// comparison reads SelectedDataLoadOption again, with its correction and notifications.
        /// </summary>
        public string DataLoadOptionTypeDescription
        {
            get
            {
                string description = string.Empty;

                if (SelectedDataLoadOption == EnumDataLoadOptionType.Default)
                {
                    description = Resources.Label_Default;  // Default parameters are loaded.
                }
                else if (SelectedDataLoadOption == EnumDataLoadOptionType.LoadFromDB)
                {
                    description = Resources.Label_Load_From_DB;
                }
                else if (SelectedDataLoadOption == EnumDataLoadOptionType.LoadFromLastSetting)
                {
                    description = Resources.Label_Load_From_Last_Setting;
                }

                return description;
            }
        }

        /// <summary>
        /// Gets or sets the sensor type
        /// </summary>
        public EnumFlowSensorType SelectedFlowSensorType
        {
            get { return this.selectedFlowSensorType; }
            set
            {
                // Raises a change notification only when the value actually changes.
                if (this.selectedFlowSensorType != value)
                {
                    this.selectedFlowSensorType = value;
                    this.RaisePropertyChanged("SelectedFlowSensorType");
                }
            }
        }

        /// <summary>
        /// Created without a can-execute delegate, unlike the integral command.
        /// </summary>
        public ICommand OnSelectRemoteCommand
        {
            get
            {
                if (onSelectRemoteCommand == null)
                    onSelectRemoteCommand = new RelayCommand(
                        p =>
                        {
                            OnSelectRemote(p);
                            return;
                        }
                    );
                return onSelectRemoteCommand;
            }
        }

        /// <summary>
        /// Writes only the result. On Next, the default path overwrites the result's FlowSensorType
        /// with SelectedFlowSensorType.
        /// </summary>
        private void OnSelectRemote(object p)
        {
            this.VerificationResult.FlowSensorType = EnumFlowSensorType.Remote;
        }

        public ICommand OnSelectIntegralCommand
        {
            get
            {
                if (onSelectIntegralCommand == null)
                    onSelectIntegralCommand = new RelayCommand(
                        p =>
                        {
                            OnSelectIntegral(p);
                            return;
                        },
                        p => OnCanSelectIntegral(p)
                    );
                return onSelectIntegralCommand;
            }
        }

        /// <summary>
        /// Disabled only when the device type string equals "371C" exactly (ordinal,
        /// case-sensitive). When device or type info is missing, the command stays enabled.
        /// </summary>
        private bool OnCanSelectIntegral(object p)
        {
            if ((VerificationContext.DeviceInfo != null) &&
                (VerificationContext.DeviceInfo.TypeInfo != null) &&
                string.Equals(VerificationContext.DeviceInfo.TypeInfo.DeviceType, "371C") == true)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private void OnSelectIntegral(object p)
        {
            this.VerificationResult.FlowSensorType = EnumFlowSensorType.Integral;
        }

        public override string Name { get { return string.Empty; } }

        #endregion

        #endregion

        /// <summary>
        /// Asks for the DTM online state, stores the answer in IsDeviceOnline (which raises its
        /// notification), then starts onUpdated asynchronously with the same flag.
        /// </summary>
        private void UpdateDtmOnlineState(Action<bool> onUpdated)
        {
            ReadWriteUtility.UpdateDtmOnlineState(new Welbetor.IA.VerificationTool.Datatypes.Messages.GetDtmOnlineStateRequestMessage(), (r, e) =>
            {
                this.IsDeviceOnline = r;
                onUpdated.BeginInvoke(r, null, null);
            });
        }

        /// <summary>
        /// Called when the wizard enters this page. The result copy and the online flag are set
        /// before UpdateData, because the option checks done there read them.
        /// </summary>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);

            // Chooses the target image for the current context before the page data is refreshed.
            var imageProviderManager = new ResourceImageProviderManager(VerificationContext);
            VerificationContext.TargetResourceImage = imageProviderManager.GetImageResouce();
            this.OldVerificationResult = this.VerificationResult;
            this.IsDeviceOnline = this.VerificationContext.IsDeviceOnline;
            UpdateData();
        }

        private void UpdateData()
        {
            // Copies the opened and last-result flags first, because the availability properties
            // read during the option selection below depend on them.
            this.HasOpened = VerificationFunctionContext.HasVerificationToolOpened;
            this.HasLastResult = VerificationContext.HasLastResult;

            this.NewDBSaveDataGUID = VerificationResult.SaveDataGUID;
            this.IsDataLocked = VerificationResult.IsDataTamperProof;

            SelectedFlowSensorType = this.VerificationResult.FlowSensorType;
            currentDBSensorType = VerificationResult.FlowSensorType;
            // Setting this stores the value. The explicit notifications that follow make the view
            // read it again, and that read corrects it.
            SelectedDataLoadOption = VerificationResult.DataLoadOption;


            RaisePropertyChanged("SelectedDataLoadOption");
            RaisePropertyChanged("SelectedFlowSensorType");
            // Ends the busy state here; RollBackParemeterValue may start it again.
            VerificationContext.EndBusy();
            // Next is enabled when at least one option is available. Offline, never opened and no
            // last result leaves it disabled.
            EnableDisableButton(CustomActionIds.Next, IsLastSettingEnabeld || IsLoadDbEnabeld || IsDefaultEnabeld);

            this.RaiseFunctionChanged();
            CommandManager.InvalidateRequerySuggested();

            // The rollback path is set and checked only for an online device.
            if (IsDeviceOnline)
            {
                if ((this.VerificationContext.DeviceInfo != null) &&
                    (this.VerificationContext.DeviceInfo.TypeInfo != null))
                {
                    // The file name is the resource format filled with the trimmed device ID. The
                    // folder depends on the device type and revision.
                    string rollbackFileName = string.Format(Resources.RollbackFileName, VerificationContext.DeviceInfo.DeviceID.Trim());
                    this.VerificationResult.RollBackFilePath = FilePath.GetFilePath(VerificationContext.DeviceInfo.TypeInfo.DeviceType, VerificationContext.DeviceInfo.TypeInfo.DeviceRev, rollbackFileName);
                }
                else
                {
                    // Without type info, the name and path are built from empty strings.
                    string rollbackFileName = string.Format(Resources.RollbackFileName, string.Empty);
                    this.VerificationResult.RollBackFilePath = FilePath.GetFilePath(string.Empty, string.Empty, rollbackFileName);
                }

                RollBackParemeterValue();
            }
        }

        /// <summary>
        /// Starts the busy state. If a rollback file exists, it shows the rollback view and leaves
        /// the busy state running. Otherwise it ends the busy state at once.
        /// </summary>
        private void RollBackParemeterValue()
        {
            VerificationContext.StartBusy();

            if (this.RollBackManager.IsRollbackFileExist())
            {
                rollbackMessageDisplay = new RollbackMessageDisplay(VerificationContext);
                rollbackMessageDisplay.ShowRollbackParemeterView();
            }
            else
            {
                VerificationContext.EndBusy();
            }
        }
        /// <summary>
        /// Read from the function context. Compared with NewDBSaveDataGUID to decide whether the
        /// database option is available.
        /// </summary>
        public Guid OldDBSaveDataGUID
        {
            get
            {
                return VerificationFunctionContext.OldDBSaveDataGUID;
            }
        }

        public Guid NewDBSaveDataGUID
        {
            get
            {
                return newDBSaveDataGUID;
            }
            set
            {
                newDBSaveDataGUID = value;
            }
        }

        /// <summary>
        /// Never returns null: before anything is assigned, it creates and keeps a new CA result
        /// set to Integral.
        /// </summary>
        public VerificationToolResult OldVerificationResult
        {
            get
            {
                if (oldVerificationResult == null)
                {
                    oldVerificationResult = new CAVerificationToolResult()
                    {
                        FlowSensorType = EnumFlowSensorType.Integral
                    };
                    
                }

                return oldVerificationResult;
            }
            set
            {
                oldVerificationResult = value;
            }
        }
    }
}
