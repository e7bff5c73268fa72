/*
 * Builds the verification report page of a wizard from the shared Context.VFResult. When the page
 * is entered, it copies the saved drawer, comments and signature text into a lazily created
 * ReportViewModel. It then refills that same object with device details, one localized display row
 * per test result and an overall pass/fail assessment. Refresh rebuilds the report on the context
 * dispatcher. Back copies the edited text into VFResult, disables both buttons and starts a save
 * with a completion callback; the callback re-enables the buttons and navigates back. The overall
 * status ranks failure above not-verified above passed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.Resources;
using Welbetor.IA.SELVATRA.Verification.UI.Report;
using Welbetor.IA.SELVATRA.Verification.UI.Report.Model;
using Welbetor.IA.SELVATRA.Verification.UI.Report.ViewModel;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    /// <summary>
    /// Wizard page whose action bar comes from the inherited specificActions list. Buttons in that
    /// list are addressed by their CustomActionIds value through EnableDisableButton.
    /// </summary>
    public class VerificationReportViewModel : WizardPageBase
    {
        /// <summary>
        /// In this class the values are used only as single action IDs, compared for equality in
        /// InvokeCustomAction and EnableDisableButton. They are never combined as flags here.
        /// </summary>
        [System.Flags]
        public enum CustomActionIds
        {
            Unknown = 0,
            Refresh = 1,
            Back = 2,
        }

        /// <summary>
        /// Categories returned by GetOverallStatusResultType. NAN is the fallback when no rule
        /// matches, and it yields an empty status and an empty message.
        /// </summary>
        private enum OverallStatusResultType
        {
            NAN,
            AllPassed,
            Display_Not_Verified,
            Physical_Not_Verified,
            Display_Physical_Not_Verified,
            Failed,
        }

        // Fields
        private ReportViewModel reportViewModel;


        // Constructors
        public VerificationReportViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // The list holds four items in this order: a blank entry with ID 0, Back, another
            // blank entry with ID 0, then Refresh. Only Back and Refresh have IDs that
            // InvokeCustomAction and EnableDisableButton act on.
            this.specificActions = new List<YApplicationSpecificActionItemCustom>
            {
                new YApplicationSpecificActionItemCustom(0, string.Empty, string.Empty, false, false),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back, 
                    Resources.Resources.Label_Back,
                    true, true),
                new YApplicationSpecificActionItemCustom(0, string.Empty, string.Empty, false, false),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Refresh, Resources.Resources.Label_Refresh, 
                    Resources.Resources.Label_Refresh,
                    true, true),
            };
        }


        // Properties
        public override string Name
        {
            get
            {
                // The page supplies no name and no header text; both this property and Header
                // return an empty string.
                return string.Empty;
            }
        }

        public ReportViewModel ReportViewModel
        {
            get
            {
                // The report object is created on the first read, using the culture from
                // Context.CultureID, so Context must be set by then. Later reads return the same
                // instance until the setter replaces it.
                if (this.reportViewModel == null)
                {
                    reportViewModel = new ReportViewModel()
                    {
                        UICultureInfo = new CultureInfo(this.Context.CultureID)
                    };
                }
                return this.reportViewModel;
            }
            set
            {
                this.reportViewModel = value;
                // The notification is raised even when the same instance is assigned again.
                // UpdateReportData relies on this: ConvertReportModel returns the existing object,
                // so this notification is what tells bindings to re-read it after it was refilled.
                this.RaisePropertyChanged("ReportViewModel");
            }
        }

        private Model.VFResult vfResult
        {
            // The value is read through Context on every access, so every method sees whatever
            // VFResult object the shared context holds at that moment.
            get { return Context.VFResult; }
        }

        public override string Header
        {
            get { return string.Empty; }
        }

        // Methods
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            // This restores the free-text fields that OnBackButton last stored in vfResult. The
            // property getter on this line creates the report object if needed, so the field
            // access two lines down is not null.
            ReportViewModel.Drawer = vfResult.ReportDrawer;
            ReportViewModel.Comments = vfResult.ReportComments;
            reportViewModel.Signature = vfResult.ReportSignature;
            // UpdateReportData fills the device, result and status parts from vfResult. It does
            // not touch the three text fields set just above.
            UpdateReportData();
        }

        public override void InvokeCustomAction(int actionId)
        {
            // Any ID other than Refresh or Back goes to the base implementation, including the ID
            // 0 of the blank entries.
            switch (actionId)
            {
                case (int)CustomActionIds.Refresh:
                    this.RefreshReport();
                    break;
                case (int)CustomActionIds.Back:
                    this.OnBackButton();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// Completion callback passed to SaveResultToDataset by OnBackButton. It ends the busy
        /// state, shows the connection error handling when the save failed, and re-enables the two
        /// buttons OnBackButton disabled. It then navigates back.
        /// </summary>
        protected void OnDataSaveAction(bool result, string error)
        {
            this.Context.EndUIBusy();

            if (result != true)
            {
                // show save failed error massage
                ConnectionErrorMessageUtility.ShowExceptionProcess(Context, this.Wizard);
            }
            EnableDisableButton(CustomActionIds.Back, true);
            EnableDisableButton(CustomActionIds.Refresh, true);
            // This will raise invoke action event.
            this.RaiseFunctionChanged();

            // GoBack runs on both the success and the failure path, after any error message has
            // been shown. The wizard therefore leaves this page whether or not the save succeeded.
            Wizard.GoBack();
        }

        /// <summary>
        /// The steps run in a fixed order. The edited text is written into vfResult first, so it is
        /// already on Context.VFResult when the save starts. Then both buttons are disabled before
        /// the save is started, so Back and Refresh stay unavailable until OnDataSaveAction
        /// re-enables them.
        /// </summary>
        private void OnBackButton()
        {
            // save drawer inputted string
            vfResult.ReportDrawer = ReportViewModel.DrawerValue;
            vfResult.ReportComments = ReportViewModel.CommentsValue;
            vfResult.ReportSignature = ReportViewModel.SignatureValue;
            
            this.EnableDisableButton(CustomActionIds.Back, false);
            this.EnableDisableButton(CustomActionIds.Refresh, false);
            // This will raise invoke action event.
            this.RaiseFunctionChanged();
            // Completion is reported through OnDataSaveAction, which receives a success flag and
            // error text.
            VerificationResultsAccessUtility.SaveResultToDataset(Context, OnDataSaveAction);
        }

        /// <summary>
        /// Changes only the first item in specificActions whose ID equals actionId; an ID with no
        /// matching item is ignored. Passing Unknown (0) would match the first blank entry. Both
        /// callers follow their changes with RaiseFunctionChanged.
        /// </summary>
        protected void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            YApplicationSpecificActionItemCustom foundItem = specificActions.Find(
                item => item.ID == (int)actionId);
            if (foundItem != null)
            {
                foundItem.Enabled = enabled;
            }
        }

        private void UpdateReportData()
        {
            // ConvertReportModel fills and returns the existing ReportViewModel instance. This
            // assignment therefore mainly serves to trigger the setter's property-changed
            // notification.
            this.ReportViewModel = ConvertReportModel();
        }

        public void RefreshReport()
        {
            // The rebuild is queued on Context.Dispatcher with BeginInvoke, so RefreshReport
            // returns before the report is updated. OnRefresh is called only after the data has
            // been refilled.
            Context.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    this.UpdateReportData();
                    this.ReportViewModel.OnRefresh();
                }), null);
        }

        private DeviceBasicInformationModel GetDeviceBasicInfo()
        {
            return vfResult.DeviceInfoModel;
        }

        /// <summary>
        /// Fills the current ReportViewModel in place, in three separately guarded stages: flags
        /// and device info, per-test results, then overall status. An exception in one stage is
        /// caught and discarded, and the following stages still run. Properties that the failing
        /// stage had not yet reached keep their earlier values.
        /// </summary>
        public ReportViewModel ConvertReportModel()
        {
            var target = ReportViewModel;

            try
            {
                target.IsDispInstall = vfResult.IsDisplayIntalled;
                target.IsAOValid = vfResult.IsIOTypeAOValid;
                target.IsPOValid = vfResult.IsIOTypePOValid;
                target.IsSOValid = vfResult.IsIOTypeSOValid;
                target.IsAIValid = vfResult.IsIOTypeAIValid;

                // AO verification result is only effective when selected VA is Voltmeter
                if (vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    // The load resistance is shown, formatted by ToString in the current culture,
                    // only in Voltmeter mode. Ammeter or any other setting shows the Unknown label
                    // instead.
                    target.IsAOSelectedVoltmeter = true;
                    // for load resistance value
                    target.LoadResistanceValue = vfResult.LoadResistanceValue.ToString();
                }
                else
                {
                    target.IsAOSelectedVoltmeter = false;
                    target.LoadResistanceValue = Resources.Resources.Label_Result_Unknown;
                }

                // Device info is filled in the same guarded stage as the flags above. The flags
                // are therefore already set if this call throws partway through.
                FillDeviceInformation(target, GetDeviceBasicInfo());
            }
            catch (Exception)
            {
            }

            try
            {
                FillVerificationResult(target, GetDeviceBasicInfo());
            }
            catch (Exception)
            {
            }

            try
            {
                GetOverallStatusMessege(target);
            }
            catch (Exception)
            {
            }

            return target;
        }

        /// <summary>
        /// Copies each device attribute's Value into the matching report property, in sequence. A
        /// null attribute throws, which stops the rest of this method; ConvertReportModel's catch
        /// then leaves the remaining properties unchanged.
        /// </summary>
        private void FillDeviceInformation(ReportViewModel target, DeviceBasicInformationModel src)
        {
            // remote type
            target.IsRemote = src.IsRemote;

            // MS Code
            target.ModelSuffixCode.Clear();
            // The list is cleared first because the same report object is refilled on every
            // refresh. Each model/suffix code entry then becomes one row, with its value wrapped
            // every 60 characters by CreateMSCodeVerificationItem.
            src.ModelSuffixCode.ForEach(mscode => target.ModelSuffixCode.Add(CreateMSCodeVerificationItem(mscode)));
            // An empty source list still produces one row, made of the label and an empty value.
            // After this step the list always has at least one row.
            if (target.ModelSuffixCode.Count() == 0)
            {
                target.ModelSuffixCode.Add(new DeviceInfoItem(Welbetor.IA.SELVATRA.Verification.Resources.Resources.Report_Label_MSCode, ""));
            }
            // StyleValue
            target.StyleValue = src.StyleCode.Value;

            // StyleCodeTransmitterValue
            target.StyleCodeTransmitterValue = src.TransmitterStyleCode.Value;

            // TagValue
            target.TagValue = src.Tag.Value;

            // NominalSize
            target.NominalSize = src.NominalSize.Value;

            // SerialNoDetectorValue
            target.SerialNoDetectorValue = src.DetectorSN.Value;

            // SerialNoTransmitterValue
            if (src.IsRemote)
            {
                // The transmitter serial number is shown only for remote devices; non-remote
                // devices get an empty string.
                target.SerialNoTransmitterValue = src.TransmitterSN.Value;
            }
            else
            {
                target.SerialNoTransmitterValue = string.Empty;
            }

            // BodyTypeValue
            target.BodyTypeValue = src.BodyType.Value;

            // SensorTypeValue
            target.SensorTypeValue = src.SensorType.Value;

            // OperationTimeValue
            target.OperationTimeValue = src.OperationTime.Value;

            // KFactorValue
            target.KFactorValue = src.DisplayKFactor.Value;

            // AmpUnitAssyPNValue
            target.AmpUnitAssyPNValue = src.AmpUnitAssyPN.Value;

            // PreAmpAssyPNValue
            target.PreAmpAssyPNValue = src.PreAmpAssyPN.Value;

            // DisplayAssyPNValue
            if (vfResult.IsDisplayIntalled)
            {
                // The display assembly part number is shown only when vfResult reports an
                // installed display; otherwise the cell is empty. The test reads vfResult, not the
                // device info model.
                target.DisplayAssyPNValue = src.DisplayAssyPN.Value;
            }
            else
            {
                target.DisplayAssyPNValue = string.Empty;
            }

            // MainFirmRevValue
            target.MainFirmRevValue = src.FirmwareRev.Value;

            // PreAmpFirmRevValue
            target.PreAmpFirmRevValue = src.HardwareRev.Value;

            // CommunicationTypeValue
            target.CommunicationTypeValue = src.CommunicationType.Value;

            // SensorAssyPNValue
            target.SensorAssyPNValue = src.SensorAssyPN.Value;

            // ReleaseDate
            target.ReleaseDate = src.ReleaseDate.Value;

        }

        /// <summary>
        /// Converts each stored result into a display row. The circuit total, device status,
        /// physical appearance and SO total rows come from vfResult's Get... aggregators instead of
        /// stored fields.
        /// </summary>
        private void FillVerificationResult(ReportViewModel target, DeviceBasicInformationModel devInfo)
        {
            target.CircuitResult = CreateStandardVerificationResult(vfResult.SensorCircuitResult);
            target.SigCircuitResult = CreateStandardVerificationResult(vfResult.SigCircuitResult);
            // The Name taken from the stored result is replaced by a resource label for this row.
            // The alarm history row below gets the same treatment.
            target.SigCircuitResult.Name = Resources.Resources.Report_Signal_Processing_Circuit;
            target.CalculationCircuitResult = CreateStandardVerificationResult(vfResult.CalculationCircuitResult);
            target.TotalCircuitResult = CreateStandardVerificationResult(vfResult.GetCircuitTotalResult());
            
            target.AlarmCheckResult = CreateStandardVerificationResult(vfResult.AlarmCheckResult);
            target.AlarmHistoryResult = CreateStandardVerificationResult(vfResult.AlarmHistoryResult);
            target.AlarmHistoryResult.Name = Resources.Resources.Label_Alarm_History_Report;
            target.DeviceStatusResult = CreateStandardVerificationResult(vfResult.GetDeviceStatusResult());
            target.DetectorResult = CreateStandardVerificationResult(vfResult.DetectorResult);
            target.TransmitterResult = CreateStandardVerificationResult(vfResult.TransmitterResult);
            target.PhysicalAppearanceResult = CreateStandardVerificationResult(vfResult.GetPhysicalAppearanceResult());
            target.DisplayResult = CreateStandardVerificationResult(vfResult.DisplayResult);

            // The AO rows use the Ammeter or Voltmeter result set that matches SelectedVASetting.
            // For any other setting, the four AO properties are not assigned and keep whatever the
            // report object held before.
            if (vfResult.SelectedVASetting == EnumAnalogOutputType.Ammeter)
            {
                target.AOResult4mA = CreateAOResult(vfResult.AOResult4mA_Ammeter);
                target.AOResult12mA = CreateAOResult(vfResult.AOResult12mA_Ammeter);
                target.AOResult20mA = CreateAOResult(vfResult.AOResult20mA_Ammeter);
                target.AOTotalResult = CreateStandardVerificationResult(vfResult.GetAnalogOutputToatalResult(vfResult.AOResult4mA_Ammeter, vfResult.AOResult12mA_Ammeter, vfResult.AOResult20mA_Ammeter));
            }
            else if (vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
            {
                target.AOResult4mA = CreateAOResult(vfResult.AOResult4mA_Voltmeter);
                target.AOResult12mA = CreateAOResult(vfResult.AOResult12mA_Voltmeter);
                target.AOResult20mA = CreateAOResult(vfResult.AOResult20mA_Voltmeter);
                target.AOTotalResult = CreateStandardVerificationResult(vfResult.GetAnalogOutputToatalResult(vfResult.AOResult4mA_Voltmeter, vfResult.AOResult12mA_Voltmeter, vfResult.AOResult20mA_Voltmeter));
            }

            // PO uses the same AnalogOutputItemResult type as AO, but CreatePOResult formats it in
            // Hz.
            target.POTotalResult = CreatePOResult(vfResult.POResult);
            target.SOResultOpen = CreateSOResult(vfResult.SOResultOpen);
            target.SOResultClose = CreateSOResult(vfResult.SOResultClose);
            target.SOTotalResult = CreateStandardVerificationResult(vfResult.GetSOTotalResult());
            target.AITotalResult = CreateAIResult(vfResult.AIResult);
        }

        /// <summary>
        /// Maps the result to a localized label. Passed, Failed and NA keep the last-run date,
        /// formatted with ToShortDateString in the current culture. Any other value, such as
        /// Unknown, shows the Unknown label and clears the date.
        /// </summary>
        private StandardVerificationResult CreateStandardVerificationResult(VerificationResult itemResult)
        {
            var result = new StandardVerificationResult();
            result.Name = itemResult.Name;
            result.DateTime = itemResult.LastTime.ToShortDateString();
            if (itemResult.Result == VerificationResults.Passed)
            {
                result.Result = Resources.Resources.Label_Result_Passed;
            }
            else if (itemResult.Result == VerificationResults.Failed)
            {
                result.Result = Resources.Resources.Label_Result_Failed;
            }
            else if (itemResult.Result == VerificationResults.NA)
            {
                result.Result = Resources.Resources.Label_Result_NA;
            }
            else
            {
                result.Result = Resources.Resources.Label_Result_Unknown;
                result.DateTime = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// The unit and the value shown as the setting depend on the selected mode. Voltmeter shows
        /// ExpectValue in volts with three decimals; any other mode shows SettingValue in mA as it
        /// is. For example, Voltmeter with ExpectValue 2.5 and MeasuredValue 2.4987 gives 2.500V
        /// and 2.499V. Otherwise, SettingValue 4 and MeasuredValue 4.0123 give 4mA and 4.012mA. The
        /// decimal separator follows the current culture.
        /// </summary>
        private EnhancedVerificationResult CreateAOResult(AnalogOutputItemResult itemResult)
        {
            var result = new EnhancedVerificationResult();
            if (itemResult.Result == VerificationResults.Passed)
            {
                if (this.vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    result.SettingValue = string.Format("{0:0.000}V", itemResult.ExpectValue);
                    result.MeasuredValue = string.Format("{0:0.000}V", itemResult.MeasuredValue);
                }
                else
                {
                    result.SettingValue = string.Format("{0}mA", itemResult.SettingValue);
                    result.MeasuredValue = string.Format("{0:0.000}mA", itemResult.MeasuredValue);
                }
                // GetDisplayValue gives the error an explicit sign: 0.123 becomes +0.12% and -0.5
                // becomes -0.50%.
                result.ErrorValue = GetDisplayValue("{0:0.00}%", itemResult.ErrorValue);
                result.DateTime = itemResult.LastTime.ToShortDateString();
                result.Result = Resources.Resources.Label_Result_Passed;
            }
            else if (itemResult.Result == VerificationResults.Failed)
            {
                if (this.vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    result.SettingValue = string.Format("{0:0.000}V", itemResult.ExpectValue);
                    result.MeasuredValue = string.Format("{0:0.000}V", itemResult.MeasuredValue);
                }
                else
                {
                    result.SettingValue = string.Format("{0}mA", itemResult.SettingValue);
                    result.MeasuredValue = string.Format("{0:0.000}mA", itemResult.MeasuredValue);
                }
                result.ErrorValue = GetDisplayValue("{0:0.00}%", itemResult.ErrorValue);
                result.DateTime = itemResult.LastTime.ToShortDateString();
                result.Result = Resources.Resources.Label_Result_Failed;
            }
            else if (itemResult.Result == VerificationResults.Unknown)
            {
                // For Unknown, the setting value is still shown. Every other column, including the
                // date, gets the Unknown label.
                if (this.vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    result.SettingValue = string.Format("{0:0.000}V", itemResult.ExpectValue);
                }
                else
                {
                    result.SettingValue = string.Format("{0}mA", itemResult.SettingValue);
                }
                result.MeasuredValue = Resources.Resources.Label_Result_Unknown;
                result.ErrorValue = Resources.Resources.Label_Result_Unknown;
                result.DateTime = Resources.Resources.Label_Result_Unknown;
                result.Result = Resources.Resources.Label_Result_Unknown;
            }
            else if (itemResult.Result == VerificationResults.NA)
            {
                // For NA, the setting and the date are shown and the measured value is blank. The
                // error and result columns get the NA label.
                if (this.vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    result.SettingValue = string.Format("{0:0.000}V", itemResult.ExpectValue);
                }
                else
                {
                    result.SettingValue = string.Format("{0}mA", itemResult.SettingValue);
                }
                result.MeasuredValue = string.Empty;
                result.ErrorValue = Resources.Resources.Label_Result_NA;
                result.DateTime = itemResult.LastTime.ToShortDateString();
                result.Result = Resources.Resources.Label_Result_NA;
            }
            else
            {
                // Any other result value blanks every column.
                result.SettingValue = string.Empty;
                result.MeasuredValue = string.Empty;
                result.ErrorValue = string.Empty;
                result.DateTime = string.Empty;
                result.Result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Follows the same column rules as CreateAOResult, but without a mode switch. The setting
        /// is shown in Hz as it is, the measured value with two decimals, and the error signed in
        /// Hz. For example, SettingValue 1000, MeasuredValue 999.876 and ErrorValue -0.124 give
        /// 1000Hz, 999.88Hz and -0.12Hz.
        /// </summary>
        private EnhancedVerificationResult CreatePOResult(AnalogOutputItemResult itemResult)
        {
            var result = new EnhancedVerificationResult();
            if (itemResult.Result == VerificationResults.Passed)
            {
                result.SettingValue = string.Format("{0}Hz", itemResult.SettingValue);
                result.MeasuredValue = string.Format("{0:0.00}Hz", itemResult.MeasuredValue);
                result.ErrorValue = GetDisplayValue("{0:0.00}Hz", itemResult.ErrorValue);
                result.DateTime = itemResult.LastTime.ToShortDateString();
                result.Result = Resources.Resources.Label_Result_Passed;
            }
            else if (itemResult.Result == VerificationResults.Failed)
            {
                result.SettingValue = string.Format("{0}Hz", itemResult.SettingValue);
                result.MeasuredValue = string.Format("{0:0.00}Hz", itemResult.MeasuredValue);
                result.ErrorValue = GetDisplayValue("{0:0.00}Hz", itemResult.ErrorValue);
                result.DateTime = itemResult.LastTime.ToShortDateString();
                result.Result = Resources.Resources.Label_Result_Failed;
            }
            else if (itemResult.Result == VerificationResults.Unknown)
            {
                result.SettingValue = string.Format("{0}Hz", itemResult.SettingValue);
                result.MeasuredValue = Resources.Resources.Label_Result_Unknown;
                result.ErrorValue = Resources.Resources.Label_Result_Unknown;
                result.DateTime = Resources.Resources.Label_Result_Unknown;
                result.Result = Resources.Resources.Label_Result_Unknown;
            }
            else if (itemResult.Result == VerificationResults.NA)
            {
                result.SettingValue = string.Format("{0}Hz", itemResult.SettingValue);
                result.MeasuredValue = string.Empty;
                result.ErrorValue = Resources.Resources.Label_Result_NA;
                result.DateTime = itemResult.LastTime.ToShortDateString();
                result.Result = Resources.Resources.Label_Result_NA;
            }
            else
            {
                result.SettingValue = string.Empty;
                result.MeasuredValue = string.Empty;
                result.ErrorValue = string.Empty;
                result.DateTime = string.Empty;
                result.Result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Adds a plus sign for zero and positive values, so every shown error carries a sign; for
        /// example, 0 gives +0.00%. The test is written as !(v &gt;= 0), so NaN, which fails every
        /// comparison, takes the first branch and is formatted without a plus.
        /// </summary>
        private string GetDisplayValue(string format, double oriValue)
        {
            if (!(oriValue >= 0))
            {
                return string.Format(format, oriValue);
            }
            else
            {
                return "+" + string.Format(format, oriValue);
            }
        }

        /// <summary>
        /// Integer version with the same sign rule; for example, 3 with {0:0.00}% gives +3.00%.
        /// Which overload a call binds to depends on the static type of the ErrorValue passed in.
        /// </summary>
        private string GetDisplayValue(string format, int oriValue)
        {
            if (oriValue < 0)
            {
                return string.Format(format, oriValue);
            }
            else
            {
                return "+" + string.Format(format, oriValue);
            }
        }

        /// <summary>
        /// Status-output rows have no numeric error, so the ErrorValue column carries the Passed or
        /// Failed label instead. Setting Open or Close and measurement High or Low map to labels.
        /// Anything else, including the NAN measurement, shows Unknown.
        /// </summary>
        private EnhancedVerificationResult CreateSOResult(StatusOutputItemResult itemResult)
        {
            var result = new EnhancedVerificationResult();
            if (itemResult.SettingValue == EnumStatusOutputSettingType.Open)
            {
                result.SettingValue = Resources.Resources.Label_Open;
            }
            else if (itemResult.SettingValue == EnumStatusOutputSettingType.Close)
            {
                result.SettingValue = Resources.Resources.Label_Close;
            }
            else
            {
                result.SettingValue = Resources.Resources.Label_Result_Unknown;
            }
            if (itemResult.MeasuredValue == EnumStatusOutputMeasureType.High)
            {
                result.MeasuredValue = Resources.Resources.Label_High;
            }
            else if (itemResult.MeasuredValue == EnumStatusOutputMeasureType.Low)
            {
                result.MeasuredValue = Resources.Resources.Label_Low;
            }
            else if (itemResult.MeasuredValue == EnumStatusOutputMeasureType.NAN)
            {
                result.MeasuredValue = Resources.Resources.Label_Result_Unknown;
            }
            else
            {
                result.MeasuredValue = Resources.Resources.Label_Result_Unknown;
            }
            result.ErrorValue = Resources.Resources.Label_Result_Unknown;

            // The date is set before the result switch. Unknown and unrecognized results then
            // overwrite it with the Unknown label, while Passed, Failed and NA keep it.
            result.DateTime = itemResult.LastTime.ToShortDateString();
            if (itemResult.Result == VerificationResults.Passed)
            {
                result.ErrorValue = Resources.Resources.Label_Result_Passed;
                result.Result = Resources.Resources.Label_Result_Passed;
            }
            else if (itemResult.Result == VerificationResults.Failed)
            {
                result.ErrorValue = Resources.Resources.Label_Result_Failed;
                result.Result = Resources.Resources.Label_Result_Failed;
            }
            else if (itemResult.Result == VerificationResults.Unknown)
            {
                result.ErrorValue = Resources.Resources.Label_Result_Unknown;
                result.DateTime = Resources.Resources.Label_Result_Unknown;
                result.Result = Resources.Resources.Label_Result_Unknown;
            }
            else if (itemResult.Result == VerificationResults.NA)
            {
                // For NA, the NA label goes only into the result column; the error column stays
                // Unknown.
                result.ErrorValue = Resources.Resources.Label_Result_Unknown;
                result.Result = Resources.Resources.Label_Result_NA;
            }
            else
            {
                result.ErrorValue = Resources.Resources.Label_Result_Unknown;
                result.DateTime = Resources.Resources.Label_Result_Unknown;
                result.Result = Resources.Resources.Label_Result_Unknown;
            }
            return result;
        }

        /// <summary>
        /// Setting and measured currents are shown in mA with two decimals, and the error is signed
        /// in percent. For example, SettingValue 12, MeasuredValue 12.034 and ErrorValue 0.21 give
        /// 12.00mA, 12.03mA and +0.21%.
        /// </summary>
        private EnhancedVerificationResult CreateAIResult(AnalogInputItemResult itemResult)
        {
            var result = new EnhancedVerificationResult();
            if (itemResult.Result == VerificationResults.Passed)
            {
                result.SettingValue = string.Format("{0:0.00}mA", itemResult.SettingValue);
                result.MeasuredValue = string.Format("{0:0.00}mA", itemResult.MeasuredValue);
                result.ErrorValue = GetDisplayValue("{0:0.00}%", itemResult.ErrorValue);
                result.DateTime = itemResult.LastTime.ToShortDateString();
                result.Result = Resources.Resources.Label_Result_Passed;
            }
            else if (itemResult.Result == VerificationResults.Failed)
            {
                result.SettingValue = string.Format("{0:0.00}mA", itemResult.SettingValue);
                result.MeasuredValue = string.Format("{0:0.00}mA", itemResult.MeasuredValue);
                result.ErrorValue = GetDisplayValue("{0:0.00}%", itemResult.ErrorValue);
                result.DateTime = itemResult.LastTime.ToShortDateString();
                result.Result = Resources.Resources.Label_Result_Failed;
            }
            else if (itemResult.Result == VerificationResults.Unknown)
            {
                result.SettingValue = Resources.Resources.Label_Result_Unknown;
                result.MeasuredValue = Resources.Resources.Label_Result_Unknown;
                result.ErrorValue = Resources.Resources.Label_Result_Unknown;
                result.DateTime = Resources.Resources.Label_Result_Unknown;
                result.Result = Resources.Resources.Label_Result_Unknown;
            }
            else if (itemResult.Result == VerificationResults.NA)
            {
                // Unlike the AO and PO helpers, NA here blanks the setting but still shows the
                // measured current.
                result.SettingValue = string.Empty;
                result.MeasuredValue = string.Format("{0:0.00}mA", itemResult.MeasuredValue);
                result.ErrorValue = Resources.Resources.Label_Result_NA;
                result.DateTime = itemResult.LastTime.ToShortDateString();
                result.Result = Resources.Resources.Label_Result_NA;
            }
            else
            {
                result.SettingValue = string.Empty;
                result.MeasuredValue = string.Empty;
                result.ErrorValue = string.Empty;
                result.DateTime = string.Empty;
                result.Result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Turns the category from GetOverallStatusResultType into a status label and a message.
        /// Only AllPassed and Failed produce a status label. The three not-verified categories
        /// produce a message with an empty status, and NAN leaves both empty.
        /// </summary>
        private void GetOverallStatusMessege(ReportViewModel target)
        {
            string assessmentMessege = string.Empty;
            string assessmentStatus = string.Empty;
            OverallStatusResultType overallResult = OverallStatusResultType.NAN;
            // Get OverallStatus Result type (Please see method {GetOverallStatusResultType}{})
            overallResult = GetOverallStatusResultType();

            // IsAllDeviceVerificationPassed == true
            if (overallResult == OverallStatusResultType.AllPassed)
            {
                assessmentStatus = Resources.Resources.Label_Result_Passed;
                assessmentMessege = Resources.Resources.Overall_Status_AllPassed;
            }
            else if (overallResult == OverallStatusResultType.Display_Not_Verified)
            {
                assessmentStatus = string.Empty;
                assessmentMessege = Resources.Resources.Overall_Status_Display_NA_EnhancedVF_Passed_NA;
            }
            else if (overallResult == OverallStatusResultType.Physical_Not_Verified)
            {
                assessmentStatus = string.Empty;
                assessmentMessege = Resources.Resources.Overall_Status_Physical_NA_EnhancedVF_Passed_NA;
            }
            else if (overallResult == OverallStatusResultType.Display_Physical_Not_Verified)
            {
                assessmentStatus = string.Empty;
                assessmentMessege = Resources.Resources.Overall_Status_Display_Physical_NA_EnhancedVF_Passed_NA;
            }
            else if (overallResult == OverallStatusResultType.Failed)
            {
                assessmentStatus = Resources.Resources.Label_Result_Failed;
                assessmentMessege = Resources.Resources.Overall_Status_Failed;
            }

            // Formatting with {0} passes the string through unchanged, and a null becomes an empty
            // string.
            target.OverallStatusResult = string.Format("{0}", assessmentStatus);
            target.OverallStatusMessage = string.Format("{0}", assessmentMessege);

        }

        /// <summary>
        /// The rules are checked in order. A Failed among the enhanced, circuit, device status,
        /// physical or display results wins. This includes a Failed display result when no display
        /// is installed. Otherwise, a display that was not checked (NA or Unknown) on a device with
        /// a display, or a physical appearance that was not checked, gives one of the three
        /// not-verified categories.
        /// </summary>
        private OverallStatusResultType GetOverallStatusResultType()
        {
            OverallStatusResultType result = OverallStatusResultType.NAN;
            VerificationResults enhancedResult = GetEnhancedResult();
            VerificationResults circuitResult = vfResult.GetCircuitTotalResult().Result;
            VerificationResults deviceStatusResult = vfResult.GetDeviceStatusResult().Result;
            VerificationResults physicalResult = vfResult.GetPhysicalAppearanceResult().Result;
            VerificationResults displayResult = vfResult.DisplayResult.Result;
            bool isDispInstalled = vfResult.IsDisplayIntalled;

            // If IsEnhancedResultFailed == true || IsCircuitResultFailed == true ||
            // IsDeviceStatusResultFailed == true || IsPhysicalAppearanceResultFailed == true ||
            // IsDisplayCheckResultFailed == true
            if (enhancedResult == VerificationResults.Failed || circuitResult == VerificationResults.Failed ||
                deviceStatusResult == VerificationResults.Failed || physicalResult == VerificationResults.Failed ||
                displayResult == VerificationResults.Failed)
            {
                result = OverallStatusResultType.Failed;
            }
            else
            {
                // If IsDisplayCheckResultNotChecked == true && IsPhysicalAppearanceResultNotChecked == true
                if (isDispInstalled && (displayResult == VerificationResults.NA || displayResult == VerificationResults.Unknown) &&
                    (physicalResult == VerificationResults.NA || physicalResult == VerificationResults.Unknown) )
                {
                    result = OverallStatusResultType.Display_Physical_Not_Verified;
                }
                // If IsDisplayCheckResultNotChecked == true 
                else if (isDispInstalled && (displayResult == VerificationResults.NA || displayResult == VerificationResults.Unknown))
                {
                    result = OverallStatusResultType.Display_Not_Verified;
                }
                // If IsPhysicalAppearanceResultNotChecked == true
                else if (physicalResult == VerificationResults.NA || physicalResult == VerificationResults.Unknown)
                {
                    result = OverallStatusResultType.Physical_Not_Verified;
                }
                else if ((enhancedResult == VerificationResults.Passed || enhancedResult == VerificationResults.NA ||
                    enhancedResult == VerificationResults.Unknown || enhancedResult == VerificationResults.Unknown) &&
                    // && IsCircuitResultPassed == true
                    circuitResult == VerificationResults.Passed &&
                    // IsDeviceStatusNormal == true
                    deviceStatusResult == VerificationResults.Passed &&
                    // IsPhysicalAppearanceOK == true
                    physicalResult == VerificationResults.Passed &&
                    // IsDisplayCheckOK == true
                    (isDispInstalled && (displayResult == VerificationResults.Passed || displayResult == VerificationResults.Unknown) || !isDispInstalled))
                {
                    result = OverallStatusResultType.AllPassed;
                }
            }

            return result;
        }

        /// <summary>
        /// Combines AO, PO, SO and AI with the precedence Failed over NA over Unknown over Passed.
        /// For example, AO Passed, PO NA, SO Passed and AI Unknown give NA. If SelectedVASetting is
        /// neither Ammeter nor Voltmeter, AO stays Unknown, so the combined result cannot be
        /// Passed.
        /// </summary>
        private VerificationResults GetEnhancedResult()
        {
            VerificationResults aoResult = VerificationResults.Unknown;
            VerificationResults poResult = VerificationResults.Unknown;
            VerificationResults soResult = VerificationResults.Unknown;
            VerificationResults aiResult = VerificationResults.Unknown;

            if (vfResult.SelectedVASetting == EnumAnalogOutputType.Ammeter)
            {
                aoResult = vfResult.GetAnalogOutputToatalResult(vfResult.AOResult4mA_Ammeter,
                    vfResult.AOResult12mA_Ammeter, vfResult.AOResult20mA_Ammeter).Result;
            }
            else if (vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
            {
                aoResult = vfResult.GetAnalogOutputToatalResult(vfResult.AOResult4mA_Voltmeter,
                    vfResult.AOResult12mA_Voltmeter, vfResult.AOResult20mA_Voltmeter).Result;
            }

            poResult = vfResult.POResult.Result;
            soResult = vfResult.GetSOTotalResult().Result;
            aiResult = vfResult.AIResult.Result;

            // The result stays Unknown when none of the four values matches any rule below.
            VerificationResults enhancedResult = VerificationResults.Unknown;

            // If IsEnhancedResultFailed == true
            if (aoResult == VerificationResults.Failed || poResult == VerificationResults.Failed || 
                soResult == VerificationResults.Failed || aiResult == VerificationResults.Failed)
            {
                enhancedResult = VerificationResults.Failed;
            }
            // If IsEnhancedResultNotChecked == true
            else if (aoResult == VerificationResults.NA || poResult == VerificationResults.NA ||
                soResult == VerificationResults.NA || aiResult == VerificationResults.NA)
            {
                enhancedResult = VerificationResults.NA;
            }
            // If IsEnhancedResultUnknown == true
            else if (aoResult == VerificationResults.Unknown || poResult == VerificationResults.Unknown ||
                soResult == VerificationResults.Unknown || aiResult == VerificationResults.Unknown)
            {
                enhancedResult = VerificationResults.Unknown;
            }
            // If IsEnhancedResultPassed == true
            else if (aoResult == VerificationResults.Passed || poResult == VerificationResults.Passed ||
                soResult == VerificationResults.Passed || aiResult == VerificationResults.Passed)
            {
                enhancedResult = VerificationResults.Passed;
            }

            return enhancedResult;
        }

        /// <summary>
        /// Keeps the entry's name and wraps its value at 60 characters per line.
        /// </summary>
        private DeviceInfoItem CreateMSCodeVerificationItem(StringType devicInfoModel)
        {
            return new DeviceInfoItem(devicInfoModel.Name, InsertEndLineToString(devicInfoModel.Value, 60));
        }

        /// <summary>
        /// Inserts CRLF after every rowCharNum characters. It works from the last break position
        /// back to the first, so earlier insertion indices are not shifted by later insertions. For
        /// example, 130 characters with 60 gives breaks at 120 then 60, which makes rows of 60, 60
        /// and 10. An exact multiple such as 120 also gets a break at the very end. Null or empty
        /// input is returned as it is, and a rowCharNum of 0 throws DivideByZeroException.
        /// </summary>
        private static string InsertEndLineToString(string val, int rowCharNum)
        {
            if (!string.IsNullOrEmpty(val))
            {
                for (int i = val.Length / rowCharNum; i >= 1; i--)
                {
                    val = val.Insert(i * rowCharNum, "\r\n");
                }
            }
            return val;
        }

    }
}
