/*
 * Drives the wizard page where the analog output is tested at its 4 mA, 12 mA and 20 mA points,
 * taking ammeter or voltmeter results from the shared VFResult according to its SelectedVASetting.
 * Each point is shown through a lazily built AnalogOutputDisplayResult that holds a serialized
 * deep copy of the stored item, so edits stay on this page until Done copies the last checked
 * snapshots back into VFResult. Changing a measured value re-runs the comparison with its previous
 * value, which turns the Check and Done buttons on or off. The Set commands pass a point's data to
 * an ExecuteRepeatActionWorker that writes its setting value through an AnalogOutputSequence.
 * Back, Done, Abort and Check all go through GoToStopTest, which cancels a running worker and
 * delays the action until the device stop sequence has finished.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.Resources;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using Welbetor.IA.SELVATRA.Verification.UI.ResultModel;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.AnalogOutput
{
    /// <summary>
    /// Analog output Result view model
    /// </summary>
    public class ResultViewModel : BaseResultViewModel
    {

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wizard">Wizard</param>
        /// <param name="id">Page ID</param>
        public ResultViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }
        #endregion

        #region Property

        #region String for Resource
        /// <summary>
        /// Overview of step
        /// </summary>
        public override string Name
        {
            get { return Resources.Resources.Label_Page_Step_Testing; }
        }

        /// <summary>
        /// Overview of header
        /// </summary>
        public override string Header
        {
            // Puts the Testing text from the base class in parentheses after the enhanced AO
            // label, in the form "label(Testing)".
            get { return string.Format("{0}({1})", Resources.Resources.Label_Enhanced_AO, Testing); }
        }

        /// <summary>
        /// Load Resistance String
        /// </summary>
        public string LoadResistanceString
        {
            get
            {
                // The resource string is used as a composite format, and the current load
                // resistance of the shared VFResult is inserted into it.
                return string.Format(Resources.Resources.Label_LoadResistanceString, vfResult.LoadResistanceValue);
            }
        }
        #endregion        

        #region vfResult
        /// <summary>
        /// VF Result
        /// </summary>
        VFResult vfResult { get { return Context.VFResult; } }

        /// <summary>
        /// aoResult 4mA
        /// </summary>
        AnalogOutputItemResult aoResult4mA
        {
            get
            {
                // This has a side effect on every read. When the context reports a changed load
                // resistance and the voltmeter is selected, the stored voltmeter item is
                // re-initialized before it is returned, so reading this property can replace
                // earlier voltmeter data.
                if (Context.IsAOLoadResistanceChanged && vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    vfResult.InitializeAoResult4mA_Voltmeter();
                }
                AnalogOutputItemResult aoResult4mA = new AnalogOutputItemResult();
                // The empty item created on the line above is always overwritten. The value
                // returned is the VFResult slot that matches the selected instrument.
                if (vfResult.SelectedVASetting == EnumAnalogOutputType.Ammeter)
                {
                    aoResult4mA = vfResult.AOResult4mA_Ammeter;
                }
                else if (vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    aoResult4mA = vfResult.AOResult4mA_Voltmeter;
                }
                else
                {
                    // For a setting other than Ammeter or Voltmeter there is no matching slot, so
                    // callers get null.
                    aoResult4mA = null;
                }
                return aoResult4mA;
            }
        }

        /// <summary>
        /// aoResult 12mA
        /// </summary>
        AnalogOutputItemResult aoResult12mA
        {
            get
            {
                // Same rule as the 4mA getter: with a changed load resistance and the voltmeter
                // selected, the 12mA voltmeter item is re-initialized on each read.
                if (Context.IsAOLoadResistanceChanged && vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    vfResult.InitializeAoResult12mA_Voltmeter();
                }
                AnalogOutputItemResult aoResult12mA = new AnalogOutputItemResult();
                
                if (vfResult.SelectedVASetting == EnumAnalogOutputType.Ammeter)
                {
                    aoResult12mA = vfResult.AOResult12mA_Ammeter;
                }
                else if (vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    aoResult12mA = vfResult.AOResult12mA_Voltmeter;
                }
                else
                {
                    aoResult12mA = null;
                }
                return aoResult12mA;
            }
        }

        /// <summary>
        /// aoResult 20mA
        /// </summary>
        AnalogOutputItemResult aoResult20mA
        {
            get
            {
                // Same rule as the 4mA getter: with a changed load resistance and the voltmeter
                // selected, the 20mA voltmeter item is re-initialized on each read.
                if (Context.IsAOLoadResistanceChanged && vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    vfResult.InitializeAoResult20mA_Voltmeter();
                }
                AnalogOutputItemResult aoResult20mA = new AnalogOutputItemResult();
                if (vfResult.SelectedVASetting == EnumAnalogOutputType.Ammeter)
                {
                    aoResult20mA = vfResult.AOResult20mA_Ammeter;
                }
                else if (vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    aoResult20mA = vfResult.AOResult20mA_Voltmeter;
                }
                else
                {
                    aoResult20mA = null;
                }
                return aoResult20mA;
            }
        }
        #endregion

        #region OnBack
        /// <summary>
        /// Do action when Previous button is clicked
        /// </summary>
        /// <param name="from">Current page before going back</param>
        public override void OnBack(IWizardPage from)
        {
            base.OnBack(from);
            // Only the Done button is refreshed here. It uses the edited flags as the last
            // IsMeasuredValueEditedNoErr run left them; they are not recalculated.
            OnRefreshDoneButton();
        }
        #endregion

        #region OnNext
        /// <summary>
        /// Do action when Next button is clicked
        /// </summary>
        /// <param name="from">Current page before going next</param>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            AnalogOutputItemResult currentAOResult4mA = new AnalogOutputItemResult();
            // A serialize/deserialize round trip gives a deep copy. The checked snapshot therefore
            // does not share objects with the VFResult slot and is not changed by later edits to
            // that slot.
            currentAOResult4mA = (AnalogOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(aoResult4mA));
            currentCheckedResult4mA = currentAOResult4mA;

            AnalogOutputItemResult currentAOResult12mA = new AnalogOutputItemResult();
            currentAOResult12mA = (AnalogOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(aoResult12mA));
            currentCheckedResult12mA = currentAOResult12mA;

            AnalogOutputItemResult currentAOResult20mA = new AnalogOutputItemResult();
            currentAOResult20mA = (AnalogOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(aoResult20mA));
            currentCheckedResult20mA = currentAOResult20mA;

            // Runs after all three snapshots are taken, because IsDoneButtonEnable reads the
            // checked results.
            OnRefreshCheckDoneButton();
        }

        /// <summary>
        /// Refresh Done Button
        /// </summary>
        private void OnRefreshDoneButton()
        {
            // Uses IsDoneButtonEnable only. Unlike OnRefreshCheckDoneButton, it does not recompute
            // the edited flags and ignores input errors.
            EnableDisableButton(CustomActionIds.Done, IsDoneButtonEnable());
        }

        /// <summary>
        /// Refresh check button and Done button
        /// </summary>
        private void OnRefreshCheckDoneButton()
        {
            // Must run first, because IsDoneButtonEnable below reads the edited flags this call
            // sets.
            IsMeasuredValueEditedNoErr();

            // Check is available only while none of the three display results reports an input
            // error.
            IsCheckButtonEnable = !HasInputError();

            // Done needs both an unedited, non-blank checked state and no input error.
            EnableDisableButton(CustomActionIds.Done, IsDoneButtonEnable() && !HasInputError());

            // Lets the base class refresh whatever depends on the page's function state after the
            // button flags change.
            RaiseFunctionChanged();
        }

        #endregion

        #region Check and CheckCommand
        /// <summary>
        /// If the 4mA value was edited or not.
        /// </summary>
        private bool isAO4mAValueEditedNoErr;
        /// <summary>
        /// Bound by the view. It is true when the 4mA value was edited, has no error and has a
        /// non-blank result. Notification is raised asynchronously.
        /// </summary>
        public bool IsAO4mAValueEditedNoErr
        {
            get
            {
                return isAO4mAValueEditedNoErr;
            }
            set
            {
                isAO4mAValueEditedNoErr = value;
                AsyncRaisePropertyChanged("IsAO4mAValueEditedNoErr");
            }
        }

        /// <summary>
        /// If the 12mA value was edited or not.
        /// </summary>
        private bool isAO12mAValueEditedNoErr;
        public bool IsAO12mAValueEditedNoErr
        {
            get
            {
                return isAO12mAValueEditedNoErr;
            }
            set
            {
                isAO12mAValueEditedNoErr = value;
                AsyncRaisePropertyChanged("IsAO12mAValueEditedNoErr");
            }
        }

        /// <summary>
        /// If the 20mA value was edited or not.
        /// </summary>
        private bool isAO20mAValueEditedNoErr;
        public bool IsAO20mAValueEditedNoErr
        {
            get
            {
                return isAO20mAValueEditedNoErr;
            }
            set
            {
                isAO20mAValueEditedNoErr = value;
                AsyncRaisePropertyChanged("IsAO20mAValueEditedNoErr");
            }
        }

        /// <summary>
        /// Is 4mA value, 12mA value and 20mA value edited.
        /// </summary>
        private bool isAO4mAValueEdited;    //The flag to record if the 4mA value had been edited or not.
        private bool isAO12mAValueEdited;   //The flag to record if the 12mA value had been edited or not.
        private bool isAO20mAValueEdited;  //The flag to record if the 20mA value had been edited or not.

        private void IsMeasuredValueEditedNoErr()
        {
            // A point counts as edited when IsEqual, with a tolerance of 0.0001, finds the
            // measured value different from the previous value stored in the same result data.
            isAO4mAValueEdited = !IsEqual(DisResult4mA.ResultData.MeasuredValue, DisResult4mA.ResultData.PreviousValue, 0.0001);
            isAO12mAValueEdited = !IsEqual(DisResult12mA.ResultData.MeasuredValue, DisResult12mA.ResultData.PreviousValue, 0.0001);
            isAO20mAValueEdited = !IsEqual(DisResult20mA.ResultData.MeasuredValue, DisResult20mA.ResultData.PreviousValue, 0.0001);

            // These flags are stricter than the edited flags: the point must also have no input
            // error and a result other than Blank.
            IsAO4mAValueEditedNoErr = !DisResult4mA.HasError && isAO4mAValueEdited && DisResult4mA.ResultData.Result != VerificationResults.Blank;
            IsAO12mAValueEditedNoErr = !DisResult12mA.HasError && isAO12mAValueEdited && DisResult12mA.ResultData.Result != VerificationResults.Blank;
            IsAO20mAValueEditedNoErr = !DisResult20mA.HasError && isAO20mAValueEdited && DisResult20mA.ResultData.Result != VerificationResults.Blank;
        }

        /// <summary>
        /// Is Done Button Enable.
        /// </summary>
        /// <returns>Done Button Enable.</returns>
        private bool IsDoneButtonEnable()
        {
            bool isDoneButtonEnable = false;
            // Done stays off while all three checked snapshots are still Blank. Once at least one
            // point has a result, Done is on only if no point has been edited since. For example,
            // a checked 4mA result with an unchanged 12mA value but an edited 20mA value gives
            // false.
            if (currentCheckedResult4mA.Result != VerificationResults.Blank || currentCheckedResult12mA.Result != VerificationResults.Blank || currentCheckedResult20mA.Result != VerificationResults.Blank)
            {
                if (isAO4mAValueEdited || isAO12mAValueEdited || isAO20mAValueEdited)
                {
                    isDoneButtonEnable = false;
                }
                else
                {
                    isDoneButtonEnable = true;
                }
            }

            return isDoneButtonEnable;
        }

        /// <summary>
        /// Has measured input error or not.
        /// </summary>
        /// <returns>Has input error.</returns>
        private bool HasInputError()
        {
            // One failing point is enough to count as an input error for the whole page.
            return DisResult4mA.HasError || DisResult12mA.HasError || DisResult20mA.HasError;
        }

        /// <summary>
        /// property DisplayAOResult4mA
        /// </summary>
        ///
        private AnalogOutputDisplayResult disResult4mA;
        public AnalogOutputDisplayResult DisResult4mA
        {
            get
            {
                // Built once, on first read. It takes the VFResult and its load resistance, plus a
                // deep copy of the matching stored item, so edits in the display do not touch
                // VFResult until SaveCurrentResult writes them back.
                if (disResult4mA == null)
                {
                    disResult4mA = new AnalogOutputDisplayResult(vfResult);

                    disResult4mA.LoadResistanceValue = vfResult.LoadResistanceValue;
                    AnalogOutputItemResult result4mA = new AnalogOutputItemResult();
                    result4mA = (AnalogOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(aoResult4mA));
                    disResult4mA.ResultData = result4mA;
                    // Changes to MeasuredValue on this display object refresh the Check and Done
                    // buttons through OnDisplayAOPropertyChanged.
                    disResult4mA.PropertyChanged += new PropertyChangedEventHandler(OnDisplayAOPropertyChanged);
                }
                return disResult4mA;
            }
        }

        /// <summary>
        /// property DisplayAOResult12mA
        /// </summary>
        ///
        private AnalogOutputDisplayResult disResult12mA;
        public AnalogOutputDisplayResult DisResult12mA
        {
            get
            {
                // Built lazily in the same way as the 4mA display: a deep copy of the stored 12mA
                // item, with the change handler attached.
                if (disResult12mA == null)
                {
                    AnalogOutputItemResult result12mA = new AnalogOutputItemResult();

                    disResult12mA = new AnalogOutputDisplayResult(vfResult);

                    disResult12mA.LoadResistanceValue = vfResult.LoadResistanceValue;

                    result12mA = (AnalogOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(aoResult12mA));
                    disResult12mA.ResultData = result12mA;

                    disResult12mA.PropertyChanged += new PropertyChangedEventHandler(OnDisplayAOPropertyChanged);
                }
                return disResult12mA;
            }
        }

        /// <summary>
        /// property DisplayAOResult20mA
        /// </summary>
        private AnalogOutputDisplayResult disResult20mA;
        public AnalogOutputDisplayResult DisResult20mA
        {
            get
            {
                // Built lazily in the same way as the 4mA display: a deep copy of the stored 20mA
                // item, with the change handler attached.
                if (disResult20mA == null)
                {
                    AnalogOutputItemResult result20mA = new AnalogOutputItemResult();

                    disResult20mA = new AnalogOutputDisplayResult(vfResult);

                    disResult20mA.LoadResistanceValue = vfResult.LoadResistanceValue;

                    result20mA = (AnalogOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(aoResult20mA));
                    disResult20mA.ResultData = result20mA;

                    disResult20mA.PropertyChanged += new PropertyChangedEventHandler(OnDisplayAOPropertyChanged);
                }
                return disResult20mA;
            }
        }

        /// <summary>
        ///  On Display AO Property Changed
        /// </summary>
        /// <param name="sender">Event send</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        private void OnDisplayAOPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // Only MeasuredValue changes matter here. Other properties of the display results do
            // not refresh the buttons.
            if (e.PropertyName == "MeasuredValue")
            {
                OnRefreshCheckDoneButton();
            }
        }

        /// <summary>
        /// The flag of if the check button is enabled or not.
        /// </summary>
        private bool isCheckButtonEnable = true;
        public bool IsCheckButtonEnable
        {
            get { return isCheckButtonEnable; }
            set
            {
                isCheckButtonEnable = value;
                // Notification is raised synchronously here, unlike the edited flags.
                // CheckCommand's can-execute reads this value.
                RaisePropertyChanged("IsCheckButtonEnable");
            }
        }

        /// <summary>
        /// Check Command
        /// </summary>
        private RelayCommand checkCommand;
        public ICommand CheckCommand
        {
            get
            {
                if (checkCommand == null)
                {
                    // Created once. Its can-execute mirrors IsCheckButtonEnable.
                    checkCommand = new RelayCommand(p => OncheckCommand(p), p => OnCancheckCommandd(p));

                }
                return checkCommand;
            }
        }

        /// <summary>
        /// If CheckCommand can execute.
        /// </summary>
        /// <param name="p">CheckCommand parameter.</param>
        /// <returns>
        /// Whether the check button is enabled.
        /// </returns>
        private bool OnCancheckCommandd(object p)
        {
            return IsCheckButtonEnable;
        }

        /// <summary>
        /// Execute when CheckCommand is clicked.
        /// </summary>
        /// <param name="p">CheckCommand parameter.</param>
        private void OncheckCommand(object p)
        {
            // Runs only after any running write worker has been stopped.
            GoToStopTest(() =>
            {
                // Clears the selected point. The CurrentAO getter then gives an empty item until a
                // Set command chooses one again.
                CurrentAO = null;
                if (!DisResult4mA.HasError)
                {
                    // Only points without an input error are recalculated. Their recalculated data
                    // is deep-copied into the checked snapshot, so an erroneous point keeps its
                    // earlier snapshot.
                    DisResult4mA.CalculateResult();
                    AnalogOutputItemResult currentAOResult4mA = new AnalogOutputItemResult();
                    currentAOResult4mA = (AnalogOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(DisResult4mA.ResultData));
                    currentCheckedResult4mA = currentAOResult4mA;
                }

                if (!DisResult12mA.HasError)
                {
                    DisResult12mA.CalculateResult();
                    AnalogOutputItemResult currentAOResult12mA = new AnalogOutputItemResult();
                    currentAOResult12mA = (AnalogOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(DisResult12mA.ResultData));
                    currentCheckedResult12mA = currentAOResult12mA;
                }

                if (!DisResult20mA.HasError)
                {
                    DisResult20mA.CalculateResult();
                    AnalogOutputItemResult currentAOResult20mA = new AnalogOutputItemResult();
                    currentAOResult20mA = (AnalogOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(DisResult20mA.ResultData));
                    currentCheckedResult20mA = currentAOResult20mA;
                }
                // Recomputes the edited flags and button states from the recalculated data.
                OnRefreshCheckDoneButton();

                if (!DisResult4mA.HasError && !DisResult12mA.HasError && !DisResult20mA.HasError)
                {
                    // When no point has an input error, this turns Done on even if the refresh
                    // above turned it off.
                    EnableDisableButton(CustomActionIds.Done, true);
                }
            });
        }
        #endregion

        #region Get Property for Control
        /// <summary>
        /// Va connected message
        /// </summary>
        public string VAConnectedMes
        {
            get
            {
                // Text shown for the connected instrument. It is empty for any setting other than
                // Voltmeter or Ammeter.
                if (SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    return Resources.Resources.Label_Voltmeter;
                }
                else if (SelectedVASetting == EnumAnalogOutputType.Ammeter)
                {
                    return Resources.Resources.Label_Ammeter;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Measurement value unit 
        /// </summary>
        public string MeasureValueUnit
        {
            get
            {
                // Unit label for measured values: volts for the voltmeter, milliamps for the
                // ammeter, empty otherwise.
                if (SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    return Resources.Resources.Label_Unit_V;
                }
                else if (SelectedVASetting == EnumAnalogOutputType.Ammeter)
                {
                    return Resources.Resources.Label_Unit_mA;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Load Resistance Value String
        /// </summary>
        private string loadResistanceValueStr = "----";
        public string LoadResistanceValueStr
        {
            get
            {
                // Only the voltmeter setting replaces the "----" placeholder. The formatted value
                // is kept in the field, so it is still returned if the setting later changes. F0
                // rounds to a whole number, so 250.6 becomes "251".
                if (SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    loadResistanceValueStr = vfResult.LoadResistanceValue.ToString("F0");
                }
                return loadResistanceValueStr;
            }
        }

        /// <summary>
        /// Property for Selected VA Setting
        /// </summary>
        public EnumAnalogOutputType SelectedVASetting
        {
            get { return vfResult.SelectedVASetting; }
        }
        #endregion

        #region SetCurrentValue
        /// <summary>
        /// The inner field of CurrentAO.
        /// </summary>
        private AnalogOutputItemResult currentAO;
        public AnalogOutputItemResult CurrentAO
        {
            get
            {
                // The getter never returns null. Assigning null resets the value, and the next
                // read creates a fresh empty item.
                if (currentAO == null)
                {
                    currentAO = new AnalogOutputItemResult();
                }
                return currentAO;
            }
            set
            {
                currentAO = value;
                RaisePropertyChanged("CurrentAO");
            }
        }

        /// <summary>
        /// The fields of check result for AO 
        /// </summary>
        AnalogOutputItemResult currentCheckedResult4mA = new AnalogOutputItemResult();
        /// <summary>
        /// Together with the 4mA field above, these hold the last checked deep copies for each
        /// point. OnNext and CheckCommand replace them, and SaveCurrentResult writes them into
        /// VFResult.
        /// </summary>
        AnalogOutputItemResult currentCheckedResult12mA = new AnalogOutputItemResult();
        AnalogOutputItemResult currentCheckedResult20mA = new AnalogOutputItemResult();

        /// <summary>
        /// The flag to label if current analog output is setted or not.
        /// </summary>
        private bool isAO4mASetted = false;
        /// <summary>
        /// Set to true by SetAO4mACommand. Nothing in this class resets it.
        /// </summary>
        public bool IsAO4mASetted
        {
            get { return isAO4mASetted; }
            set
            {
                isAO4mASetted = value;
                RaisePropertyChanged("IsAO4mASetted");
            }
        }

        private bool isAO12mASetted = false;
        public bool IsAO12mASetted
        {
            get { return isAO12mASetted; }
            set
            {
                isAO12mASetted = value;
                RaisePropertyChanged("IsAO12mASetted");
            }
        }

        private bool isAO20mASetted = false;
        public bool IsAO20mASetted
        {
            get { return isAO20mASetted; }
            set
            {
                isAO20mASetted = value;
                RaisePropertyChanged("IsAO20mASetted");
            }
        }

        
        /// <summary>
        /// Set AO To 4mA
        /// </summary>
        private RelayCommand setAO4mACommand;
        public ICommand SetAO4mACommand
        {
            get
            {
                if (setAO4mACommand == null)
                {
                    // Created once. Its can-execute always returns true, so the command is never
                    // disabled.
                    setAO4mACommand = new RelayCommand(p => OnSetAO4mACommand(p), p => OnCanSetAO4mACommand(p));

                }
                return setAO4mACommand;
            }
        }

        /// <summary>
        /// if  SetAO4mACommand  can execute.
        /// </summary>
        /// <param name="p">SetAO4mACommand parameter.</param>
        /// <returns>
        /// return true;
        /// </returns>
        private bool OnCanSetAO4mACommand(object p)
        {
            return true;
        }

        /// <summary>
        /// Execute when  SetAO4mACommand is clicked.
        /// </summary>
        /// <param name="p"> SetAO4mACommand parameter.</param>
        private void OnSetAO4mACommand(object p)
        {
            // The display's own result data is assigned, not a copy, so the worker writes the
            // SettingValue currently held by that display.
            CurrentAO = DisResult4mA.ResultData;
            IsAO4mASetted = true;
            // Starts the worker, which calls InitializeWriteSettingValue, then WriteSetttingValue,
            // and reports to OnWriteSettingValueCompleted.
            ExecuteRepeatTestWorker.StartWriteSettingValue();
        }

        /// <summary>
        /// Set AO To 12mA
        /// </summary>
        private RelayCommand setAO12mACommand;
        public ICommand SetAO12mACommand
        {
            get
            {
                if (setAO12mACommand == null)
                {
                    setAO12mACommand = new RelayCommand(p => OnSetAO12mACommand(p), p => OnCanSetAO12mACommand(p));

                }
                return setAO12mACommand;
            }
        }

        /// <summary>
        /// if  SetAO12mACommand  can execute.
        /// </summary>
        /// <param name="p">SetAO12mACommand parameter.</param>
        /// <returns>
        /// return true;
        /// </returns>
        private bool OnCanSetAO12mACommand(object p)
        {
            return true;
        }

        /// <summary>
        /// Execute when  SetAO12mACommand is clicked.
        /// </summary>
        /// <param name="p"> SetAO12mACommand parameter.</param>
        private void OnSetAO12mACommand(object p)
        {
            // Selects the 12mA display's result data and starts the write worker, in the same way
            // as the 4mA command.
            CurrentAO = DisResult12mA.ResultData;
            IsAO12mASetted = true;
            ExecuteRepeatTestWorker.StartWriteSettingValue();
        }

        /// <summary>
        /// Set AO To 20mA
        /// </summary>
        private RelayCommand setAO20mACommand;
        public ICommand SetAO20mACommand
        {
            get
            {
                if (setAO20mACommand == null)
                {
                    setAO20mACommand = new RelayCommand(p => OnSetAO20mACommand(p), p => OnCanSetAO20mACommand(p));

                }
                return setAO20mACommand;
            }
        }

        /// <summary>
        /// if  SetAO20mACommand  can execute.
        /// </summary>
        /// <param name="p">SetAO20mACommand parameter.</param>
        /// <returns>
        /// return true;
        /// </returns>
        private bool OnCanSetAO20mACommand(object p)
        {
            return true;
        }

        /// <summary>
        /// Execute when  SetAO20mACommand is clicked.
        /// </summary>
        /// <param name="p"> SetAO20mACommand parameter.</param>
        private void OnSetAO20mACommand(object p)
        {
            // Selects the 20mA display's result data and starts the write worker, in the same way
            // as the 4mA command.
            CurrentAO = DisResult20mA.ResultData;
            IsAO20mASetted = true;
            ExecuteRepeatTestWorker.StartWriteSettingValue();
        }
        #endregion

        #region CustomAction
        /// <summary>
        /// Action trigger when a custom action is invoked.
        /// </summary>
        /// <param name="actionId">The action id of triggered action.</param>
        public override void InvokeCustomAction(int actionId)
        {
            // Back, Done and Abort are handled here. Any other action id goes to the base page.
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    DoBackAction();
                    break;

                case (int)CustomActionIds.Done:
                    DoDoneAction();
                    break;

                case (int)CustomActionIds.Abort:
                    DoAbortAction();
                    break;

                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// Do back action.
        /// </summary>
        protected virtual void DoBackAction()
        {
            //Stop repeat test.
            GoToStopTest(() =>
            {
                // Runs only after the write worker has stopped. The selected point is cleared
                // before leaving the page.
                ResetCurrentValue();
                GoBack();
            });            
        }
    
        /// <summary>
        /// Do done action.
        /// </summary>
        protected virtual void DoDoneAction()
        {
            GoToStopTest(() =>
            {
                // Saves before calling OnDataSaveAction, so the save action sees the checked
                // snapshots already stored in VFResult.
                SaveCurrentResult();
                OnDataSaveAction();
            });
        }
    
        /// <summary>
        /// Do abort action.
        /// </summary>
        protected virtual void DoAbortAction()
        {
            // The confirmation box and the stop request run inside a delegate.
            Action action = () =>
            {
                if (Context.UIFrame.ShowMessageBox(Resources.Resources.Message_Abort, Resources.Resources.Caption_Abort, MessageBoxButton.OKCancel,
                    MessageBoxImage.Warning) == MessageBoxResult.OK)
                {
                    GoToStopTest(() =>
                    {
                        ResetCurrentValue();
                        Finish();
                    });
                }
            };
            // BeginInvoke starts the delegate asynchronously, so this method returns before the
            // user answers. On OK the page stops the test, clears the selection and finishes.
            action.BeginInvoke(null, null);
        }

        #endregion

        #region ReadWrite Sequence Execution

        /// <summary>
        /// Set action when test stopped.
        /// </summary>
        private Action OnTestStopped;
        internal ExecuteRepeatActionWorker executeRepeatTestWorker = null;
        internal ExecuteRepeatActionWorker ExecuteRepeatTestWorker
        {
            get
            {
                if (executeRepeatTestWorker == null)
                {
                    // Created once and wired to the three steps of a write:
                    // InitializeWriteSettingValue before it starts, WriteSetttingValue for each
                    // run, and OnWriteSettingValueCompleted when the worker ends.
                    executeRepeatTestWorker = new ExecuteRepeatActionWorker(Context);
                    executeRepeatTestWorker.InitializeRepeatAction = new Action(InitializeWriteSettingValue);
                    executeRepeatTestWorker.ExecuteRepeatActionOneTime = new Action<Action<RepeatActionEventArgs>>(WriteSetttingValue);
                    executeRepeatTestWorker.RepeatTestWorkerCompleted = new Action<RepeatActionResultArgs>(OnWriteSettingValueCompleted);
                }
                return executeRepeatTestWorker;
            }
        }

        /// <summary>
        /// AOSequence
        /// </summary>
        private AnalogOutputSequence aoSequence;

        /// <summary>
        /// Stores the the function status.
        /// </summary>
        private bool functionClose = false;

        /// <summary>
        /// Save current result.
        /// </summary>
        private void SaveCurrentResult()
        {
            // A deep copy is stored, so the saved result does not share objects with the checked
            // snapshot.
            AnalogOutputItemResult currentAOResult4mA = new AnalogOutputItemResult();
            currentAOResult4mA = (AnalogOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(currentCheckedResult4mA));
            // Only the slot of the selected instrument is written. For any other setting the
            // snapshot is not saved.
            if (vfResult.SelectedVASetting == EnumAnalogOutputType.Ammeter)
            {
                vfResult.AOResult4mA_Ammeter = currentAOResult4mA;
            }
            else if (vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
            {
                vfResult.AOResult4mA_Voltmeter = currentAOResult4mA;
            }

            AnalogOutputItemResult currentAOResult12mA = new AnalogOutputItemResult();
            currentAOResult12mA = (AnalogOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(currentCheckedResult12mA));
            if (vfResult.SelectedVASetting == EnumAnalogOutputType.Ammeter)
            {
                vfResult.AOResult12mA_Ammeter = currentAOResult12mA;
            }
            else if (vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
            {
                vfResult.AOResult12mA_Voltmeter = currentAOResult12mA;
            }
            AnalogOutputItemResult currentAOResult20mA = new AnalogOutputItemResult();
            currentAOResult20mA = (AnalogOutputItemResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(currentCheckedResult20mA));
            if (vfResult.SelectedVASetting == EnumAnalogOutputType.Ammeter)
            {
                vfResult.AOResult20mA_Ammeter = currentAOResult20mA;
            }
            else if (vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
            {
                vfResult.AOResult20mA_Voltmeter = currentAOResult20mA;
            }
        }

        private void ResetCurrentValue()
        {
            // Assigning null resets the selection. The next read of CurrentAO yields a new empty
            // item.
            CurrentAO = null;
        }
        /// <summary>
        /// Go to stop test action.
        /// </summary>
        private void SetDeviceToStopTest(Action callback)
        {
            //Start ui busy.
            Context.StartUIBusy();
            // The busy state is set here and cleared in the completion handler below, whatever the
            // outcome.
            Context.IsBusy = true;

            //Check if the function is closed.
            bool functionClose = this.functionClose;
            // The local copy starts from the field's value, and this closing handler replaces the
            // one set in InitializeWriteSettingValue. A close request during the stop sequence
            // therefore changes only this local flag, which the completion handler reads.
            Context.FunctionClosing = (sc, ec) =>
            {
                functionClose = true;
            };

            // The handler is attached before FinishAction is called, so it is in place when the
            // sequence reports completion. It uses the aoSequence created in
            // InitializeWriteSettingValue.
            aoSequence.ReadWriteSequenceCompleted = (s1, e1) =>
            {
                Context.EndUIBusy();
                // A False or Cancel result shows a connection error: the close-app variant if the
                // function is closing, otherwise the normal one. The deferred callback runs only
                // after the sequence succeeds.
                if (e1.Result == SequenceResultType.False || e1.Result == SequenceResultType.Cancel)
                {
                    if (functionClose)
                    {
                        ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(Context);
                    }
                    else
                    {
                        ConnectionErrorMessageUtility.ShowExceptionProcess(Context, Wizard);
                    }
                }
                else
                {
                    if (callback != null)
                    {
                        callback();
                    }
                }
                Context.IsBusy = false;

            };
            // Starts the device stop sequence. The result comes back through the completion
            // handler above.
            aoSequence.FinishAction();
        }
        private void InitializeWriteSettingValue()
        {
            // A new sequence is created for each worker start, and that replaces the sequence the
            // Set commands and the stop path use.
            aoSequence = new AnalogOutputSequence(Context);
            Context.IsBusy = true;
            // While the worker runs, a close request sets the class-level flag and cancels the
            // worker.
            Context.FunctionClosing = (sc, ec) =>
            {
                functionClose = true;

                //Cancel sequence
                ExecuteRepeatTestWorker.CancelWorker();
            };
        }
        private void WriteSetttingValue(Action<RepeatActionEventArgs> callback)
        {
            if (aoSequence != null)
            {
                // The completion handler is attached before the write is requested, so the outcome
                // of this write is reported to the worker's callback.
                aoSequence.ReadWriteSequenceCompleted = (s1, e1) =>
                {
                    bool result;
                    Context.EndUIBusy();
                    //Result of write sequence
                    if (e1.Result == SequenceResultType.True)
                    {
                        // result marks a failure, so only SequenceResultType.True counts as
                        // success. Cancel and any other outcome are treated the same way.
                        result = false;
                    }
                    else if (e1.Result == SequenceResultType.Cancel)
                    {
                        result = true;
                    }
                    else
                    {
                        result = true;
                    }

                    // The argument is inverted, so the worker receives true only when the write
                    // sequence returned True.
                    callback(new RepeatActionEventArgs(!result));
                };
                // Sends the selected point's SettingValue to the device.
                if (CurrentAO != null)
                {
                    aoSequence.WriteAOSetttingValue(CurrentAO.SettingValue);
                }
                // UI busy starts after the write request, and the completion handler ends it.
                Context.StartUIBusy();
            }
            else
            {
                // With no sequence created, the run is reported to the worker as unsuccessful.
                callback(new RepeatActionEventArgs(false));
            }
        }

        /// <summary>
        /// Test sequence completed action.
        /// </summary>
        /// <param name="args">The event argument.</param>
        private void OnWriteSettingValueCompleted(RepeatActionResultArgs args)
        {
            // Cancellation is the expected stop path from GoToStopTest or a close request. It runs
            // the device stop sequence and then the stored OnTestStopped action.
            if (args.Cancelled)
            {
                SetDeviceToStopTest(OnTestStopped);
            }
            else if (functionClose)
            {
                // The worker ended without being cancelled while the function was closing, so the
                // close-app error is shown.
                Context.IsBusy = false;
                //Stop sequence finished with function close
                ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(Context);
            }
            else
            {
                // Any other uncancelled end is treated as a connection error and reported through
                // the wizard.
                Context.IsBusy = false;
                //Sequence finished with exception
                ConnectionErrorMessageUtility.ShowExceptionProcess(Context, Wizard);
            }
        }

        #endregion

        #region Stop Test
        private void GoToStopTest(Action callback)
        {
            // While a write is running, the action cannot run at once. It is stored, and the
            // worker is cancelled. OnWriteSettingValueCompleted then runs the stop sequence, and
            // the action follows on success. A second call before that replaces the stored action.
            if (ExecuteRepeatTestWorker.IsWorkerBusy())
            {
                OnTestStopped = callback;
                ExecuteRepeatTestWorker.CancelWorker();
            }
            else
            {
                // With no worker running, the action runs directly. A null action is ignored.
                if (callback != null)
                {
                    callback();
                }
            }
        }
        #endregion

        #endregion


    }
}
