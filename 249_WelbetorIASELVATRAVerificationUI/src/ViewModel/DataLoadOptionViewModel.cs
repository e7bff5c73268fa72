/*
 * Wizard page where the user picks where verification data comes from (the device by default, or a
 * stored dataset) and the flow sensor type. Each time the page is entered, OnNext reads
 * Context.IsOnlineState and Context.IsResultFromDataset, enables the matching options, preselects
 * one, and enables the Next button only when at least one option is available. Pressing Next
 * copies SelectedDataLoadOption and SelectedFlowSensorType into the shared Context.VFResult and
 * advances the wizard. For the dataset option, it first asks ReadWriteUtility to load a fixed list
 * of parameters and advances only from that request's success callback. The select commands write
 * straight into VFResult, but Next overwrites those fields with the page's selected values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.SELVATRA.AdvFunc.Datatypes.Utility;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.Device.AdvFunc.Datatypes.TraceLog;
using Welbetor.IA.Dtm.AdvanceFunction;
using System.Windows;
using System.Windows.Threading;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using Welbetor.IA.SELVATRA.Verification.Resources;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    public class DataLoadOptionViewModel : WizardPageBase
    {
        /// <summary>
        /// Ids of the page's custom buttons; Next (2) is the id registered in the constructor and
        /// matched in InvokeCustomAction and EnableDisableButton.
        /// </summary>
        [Flags]
        public enum CustomActionIds
        {
            None = 0,

            Next = 2,
        }

        /// <summary>
        /// Set from Context.IsResultFromDataset each time the page is entered; gates the
        /// load-from-DB command and the Next button.
        /// </summary>
        private bool isLoadDbEnabeld = false;
        private RelayCommand onSelectDefaultCommand;
        private RelayCommand onSelectLoadDBCommand;
        private RelayCommand onSelectRemoteCommand;
        private RelayCommand onSelectIntegralCommand;
        /// <summary>
        /// Kept in a field so the sequence object stays referenced after ReadDeviceTypeID returns
        /// and until its SequenceCompleted handler runs.
        /// </summary>
        private GeneralEnhancedVerificationSequence generalSequence;
        /// <summary>
        /// Parameter names sent, in this order, as the single request's Parameters when loading
        /// from a dataset.
        /// </summary>
        private List<string> DatasetSaveParameters = new List<string>
        {"Model type", "Sensor MS code 1", "Sensor MS code 2", "Sensor MS code 3", "Sensor MS code 4", "Sensor MS code 5", "Sensor MS code 6"
        , "Transmitter MS code 1", "Transmitter MS code 2", "Transmitter MS code 3", "Transmitter MS code 4", "Transmitter MS code 5", "Transmitter MS code 6"
        , "Sensor style code" , "Transmitter style code", "Nominal size", "Body type", "Sensor type", "K factor", "K factor unit", "Main assy part no. ", "Sensor assy part no."
        , "HMI assy part no.", "Tag", "Long tag", "Sensor serial no.", "Transmitter serial no.",  "Operation time", "Software revision", "Hardware revision",  "Communication type", "Release date"};

        /// <summary>
        /// Backing field for SelectedFlowSensorType; writing it directly skips the PropertyChanged
        /// raised by the property setter.
        /// </summary>
        public EnumIntegralRemoteType selectedFlowSensorType = EnumIntegralRemoteType.IntegralRemoteType_NAN;
        /// <summary>
        /// Copied into SelectedFlowSensorType when the load-from-DB command runs.
        /// </summary>
        private EnumIntegralRemoteType currentDBSensorType = EnumIntegralRemoteType.IntegralRemoteType_NAN;
        public DataLoadOptionViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Registers the page's only custom action, the Next button, with id 2 and Label_Next
            // as both of its texts; UpdateDataLoadOptionStatus later sets its Enabled flag.
            this.specificActions = new List<YApplicationSpecificActionItemCustom> { new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next, Resources.Resources.Label_Next, true, true) };
        }

        public override string Name
        {
            get
            {
                return string.Empty;
            }
        }

        public override void InvokeCustomAction(int actionId)
        {
            // Only the Next id is handled here; any other id falls through to the base
            // implementation.
            if (actionId == (int)CustomActionIds.Next)
            {
                // The dataset path records the choices and navigates only after the dataset load
                // succeeds.
                if (SelectedDataLoadOption == EnumDataLoadOptionType.LoadFromDB)
                    this.ExportDatasetParameterToLog();
                else
                {
                    // The choices are written to the shared result before GoNext so they are
                    // already set when the wizard moves on; a NAN selection also takes this path.
                    VerificationResult.DataLoadOption = this.SelectedDataLoadOption;
                    VerificationResult.FlowSensorType = this.SelectedFlowSensorType;
                    GoNext();
                }
                // Returning here keeps the base class from handling the Next id as well.
                return;
            }

            base.InvokeCustomAction(actionId);
        }

        private void ExportDatasetParameterToLog()
        {
            // Parameters is given a fresh list here so AddRange has a list to add to.
            LoadFromDatasetRequestMessage message = new LoadFromDatasetRequestMessage() { Parameters = new List<string>() };
            message.Parameters.AddRange(DatasetSaveParameters);
            // The utility takes a list of requests, so the single request is wrapped in a
            // one-element list.
            List<LoadFromDatasetRequestMessage> loadParameters = new List<LoadFromDatasetRequestMessage> { message };

            Context.ReadWriteUtility.LoadParameteFormDataset(loadParameters, (ret, error) =>
            {
                // When ret is false the callback does nothing, so the wizard stays on this page.
                if (ret)
                {
                    // The logger is created with Context and is not stored anywhere.
                    new VerificationToolResultLogger(Context);

                    // Same recording of choices as the non-dataset branch of the Next handler,
                    // done only after a successful load.
                    VerificationResult.DataLoadOption = this.SelectedDataLoadOption;
                    VerificationResult.FlowSensorType = this.SelectedFlowSensorType;
                    GoNext();
                }
            });
        }

        /// <summary>
        /// Looks up the custom button by id and sets its Enabled flag; an id that was never
        /// registered is skipped without error.
        /// </summary>
        private void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            var spec = specificActions.Find(item => item.ID == (int)actionId);
            if (spec != null)
            {
                spec.Enabled = enabled;
            }
        }

        /// <summary>
        /// Starts as true and is overwritten with Context.IsOnlineState each time the page is
        /// entered.
        /// </summary>
        private bool isDefaultEnabeld = true;
        public bool IsDefaultEnabeld
        {
            get
            {
                return isDefaultEnabeld;
            }

            set
            {
                isDefaultEnabeld = value;
                // The string must match the property name exactly, or bound controls will not
                // refresh.
                RaisePropertyChanged("IsDefaultEnabeld");
            }
        }

        public bool IsLoadDbEnabeld
        {
            get
            {
                return isLoadDbEnabeld;
            }

            set
            {
                isLoadDbEnabeld = value;
                RaisePropertyChanged("IsLoadDbEnabeld");
            }
        }

        private EnumDataLoadOptionType selectedDataLoadOption = EnumDataLoadOptionType.Default;

        public EnumDataLoadOptionType SelectedDataLoadOption
        {
            get
            {
                switch (selectedDataLoadOption)
                {
                    case EnumDataLoadOptionType.Default:
                        selectedDataLoadOption = EnumDataLoadOptionType.Default;
                        break;
                    case EnumDataLoadOptionType.LoadFromDB:
                        selectedDataLoadOption = EnumDataLoadOptionType.LoadFromDB;
                        break;
                }
                return selectedDataLoadOption;
            }
            set
            {
                // Raises change notification even when the value is unchanged, and also for
                // DataLoadOptionTypeDescription, which is derived from this value.
                this.selectedDataLoadOption = value;
                RaisePropertyChanged("SelectedDataLoadOption");
                RaisePropertyChanged("DataLoadOptionTypeDescription");
                // Asks WPF to re-query CanExecute on all commands, so buttons whose CanExecute
                // depends on the page's enable flags refresh.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        public ICommand OnSelectDefaultCommand
        {
            get
            {
                if (this.onSelectDefaultCommand == null)
                {
                    // Created on first access; its CanExecute follows IsDefaultEnabeld, so this
                    // choice is only available while the device is online.
                    this.onSelectDefaultCommand = new RelayCommand(p => OnSelectDefault(p), p => OnCanSelectDefault(p));
                }

                return this.onSelectDefaultCommand;
            }
        }

        private void OnSelectDefault(object p)
        {
            // Writes only to the shared result; on Next this field is replaced by
            // SelectedDataLoadOption.
            VerificationResult.DataLoadOption = EnumDataLoadOptionType.Default;
        }

        private bool OnCanSelectDefault(object p)
        {
            return this.IsDefaultEnabeld;
        }

        public ICommand OnSelectLoadDBCommand
        {
            get
            {
                if (this.onSelectLoadDBCommand == null)
                {
                    // CanExecute follows IsLoadDbEnabeld, so this choice is only available when
                    // Context reports a dataset result.
                    this.onSelectLoadDBCommand = new RelayCommand(p => OnSelectLoadDB(p), p => OnCanSelectedDB(p));
                }

                return this.onSelectLoadDBCommand;
            }
        }

        private bool OnCanSelectedDB(object p)
        {
            return IsLoadDbEnabeld;
        }

        private void OnSelectLoadDB(object p)
        {
            VerificationResult.DataLoadOption = EnumDataLoadOptionType.LoadFromDB;
            // Goes through the property, so PropertyChanged is raised only if the sensor type
            // actually changes.
            SelectedFlowSensorType = this.currentDBSensorType;
        }
        /// <summary>
        /// Maps the current option to a resource label; any other value, such as NAN, gives an
        /// empty string.
        /// </summary>
        public string DataLoadOptionTypeDescription
        {
            get
            {
                string description = string.Empty;
                if (this.SelectedDataLoadOption == EnumDataLoadOptionType.Default)
                {
                    description = Resources.Resources.Label_Default;
                }
                else if (SelectedDataLoadOption == EnumDataLoadOptionType.LoadFromDB)
                {
                    description = Resources.Resources.Label_Load_From_DB;
                }

                return description;
            }
        }

        public EnumIntegralRemoteType SelectedFlowSensorType
        {
            get
            {
                return this.selectedFlowSensorType;
            }
            set
            {
                // Notifies only on a real change, unlike SelectedDataLoadOption.
                if (this.selectedFlowSensorType != value)
                {
                    this.selectedFlowSensorType = value;
                    RaisePropertyChanged("SelectedFlowSensorType");
                }
            }
        }

        public ICommand OnSelectRemoteCommand
        {
            get
            {
                if (this.onSelectRemoteCommand == null)
                {
                    this.onSelectRemoteCommand = new RelayCommand(p => OnSelectRemote(p));
                }

                return this.onSelectRemoteCommand;
            }
        }

        private void OnSelectRemote(object p)
        {
            // Writes only to the shared result; Next overwrites FlowSensorType with
            // SelectedFlowSensorType.
            VerificationResult.FlowSensorType = EnumIntegralRemoteType.IntegralRemoteType_Remote;
        }

        public ICommand OnSelectIntegralCommand
        {
            get
            {
                if (this.onSelectIntegralCommand == null)
                {
                    this.onSelectIntegralCommand = new RelayCommand(p => OnSelectIntegral(p));
                }

                return this.onSelectIntegralCommand;
            }
        }

        private void OnSelectIntegral(object p)
        {
            // Same as the remote command: Next later replaces this value with
            // SelectedFlowSensorType.
            VerificationResult.FlowSensorType = EnumIntegralRemoteType.IntegralRemoteType_Integral;
        }

        public ReadWriteUtility ReadWriteUtility
        {
            get { return Context.ReadWriteUtility; }
        }

        /// <summary>
        /// Shortcut to the shared result object on Context that this page writes its choices into.
        /// </summary>
        private VFResult VerificationResult
        {
            get { return Context.VFResult; }
        }

        #region Implement methods of WizardPageBase

        /// <summary>
        /// Runs the base handling first, then refreshes the available options from the current
        /// Context state.
        /// </summary>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);

            UpdateDataLoadOptionStatus();
        }

        private void UpdateDataLoadOptionStatus()
        {
            // Example: offline with a dataset result gives Default disabled and LoadFromDB
            // enabled, so LoadFromDB is preselected and Next is enabled.
            this.IsDefaultEnabeld = Context.IsOnlineState;
            this.IsLoadDbEnabeld = Context.IsResultFromDataset;            
            UpdateSelectedDataLoadOption();
            // If both flags are false, NAN is selected and Next is disabled, leaving no way
            // forward from this page.
            EnableDisableButton(CustomActionIds.Next, IsLoadDbEnabeld || IsDefaultEnabeld);
            RaiseFunctionChanged();
        }

        private void UpdateSelectedDataLoadOption()
        {
            // Default takes priority over LoadFromDB when both are available.
            if (IsDefaultEnabeld)
            {
                SelectedDataLoadOption = EnumDataLoadOptionType.Default;
            }
            else if (IsLoadDbEnabeld)
            {
                SelectedDataLoadOption = EnumDataLoadOptionType.LoadFromDB;
            }
            else
            {
                SelectedDataLoadOption = EnumDataLoadOptionType.NAN;
            }
            RaisePropertyChanged("SelectedDataLoadOption");
        }
        #endregion

        /// <summary>
        /// Shows the busy state, reads the device type id through a new sequence, and reports
        /// success through onReaded.
        /// </summary>
        private void ReadDeviceTypeID(Action<bool> onReaded)
        {
            Context.StartUIBusy();

            generalSequence = new GeneralEnhancedVerificationSequence(Context);
            generalSequence.SequenceCompleted = (s, e) =>
            {
                // Busy state is cleared before either branch, so the UI is released whether the
                // read succeeds or fails.
                Context.EndUIBusy();
                if (e.Result)
                {
                    //Read device type id successfully
                    if (onReaded != null)
                        onReaded(true);       
                }
                else
                {
                    //Show connection exception, then close application.
                    ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(Context);
                }
            };
            generalSequence.ReadDeviceTypeID();
        }

        /// <summary>
        /// Restarts the trace log in the verification folder under a device-specific name; with
        /// DeviceID "ABC" the file name is "ABC_VerificationTool".
        /// </summary>
        private void UpdateVFTraceLogSetting()
        {
            // The log is stopped before Start so it begins again with the new folder and name.
            SELVATRA.Verification.UI.Utility.VFTraceLog.Instance.Stop();
            string logFolderPath = FilePathUtility.GetVerificationFolderPath();
            string file_name = string.Format("{0}_VerificationTool", Context.DeviceInfo.DeviceID);
            SELVATRA.Verification.UI.Utility.VFTraceLog.Instance.Start(logFolderPath, file_name);
        }

        public override string Header
        {
            get 
            {
                return string.Empty;
            }
        }
    }
}
