/*
 * View models for the analog output check, with one AnalogOutputGroupModel per output channel
 * (AO1, AO2), both owned by AnalogOutputInitializationViewModel. Each group maps its AOType onto
 * the matching shared result and IO-type flag in VerificationToolResult. It offers the same
 * not-available toggle as the analog input page and starts its own channel's check. Starting sets
 * the owner's IsStartAO, which blocks both groups' start commands and the Back button until the
 * start callbacks clear it. AO1 first reads the loop current mode and only then releases write
 * protection, while AO2 releases it directly; a completed release moves the wizard to that
 * channel's step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ResultModel;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.WPF.Toolkit.Navigation;
using System.Windows;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    /// <summary>
    /// One output channel on the page; every value it reads or writes lives in the shared
    /// VerificationToolResult, selected by AOType.
    /// </summary>
    public class AnalogOutputGroupModel : DataErrorInfoObject
    {
        #region Fields
        /// <summary>
        /// Last list built by DisplayResults; HasError reads only this cache, and an NA change sets
        /// it to null.
        /// </summary>
        private List<AOVerificationDisplayResult> displayResults;

        /// <summary>
        /// Holds the AO1 sequence of the latest start; a new one is created on each start.
        /// </summary>
        private AnalogOutputSequence analogOutputSequence;

        /// <summary>
        /// Working copy of the NA choice; CheckedNA returns the shared IsNA instead.
        /// </summary>
        public bool checkedNA;

        /// <summary>
        /// Results stashed when NA is set and restored when it is cleared; null until NA has been
        /// set once.
        /// </summary>
        private List<AnalogOutputItemResult> currentResults;

        private RelayCommand startCommand;
        #endregion

        #region Ctor

        public AnalogOutputGroupModel(AOTypes type, AnalogOutputInitializationViewModel viewModel)
        {
            this.AOType = type;
            this.ViewModel = viewModel;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The name of AO
        /// </summary>
        public string Name
        {
            get
            {
                // Any AOType other than AO1 shows the AO2 label.
                return AOType == AOTypes.AO1 ? Resources.Label_AO1 : Resources.Label_AO2;
            }
        }

        private AnalogOutputOverallResult AOResult
        {
            get
            {
                // Every AOType except AO1 maps to the AO2 result, in both the getter and the
                // setter.
                return AOType == AOTypes.AO1 ?
                    VerificationToolResult.Instance.AnalogOutput1VerificationResult : VerificationToolResult.Instance.AnalogOutput2VerificationResult;
            }
            set
            {
                if (AOType == AOTypes.AO1)
                {
                    VerificationToolResult.Instance.AnalogOutput1VerificationResult = value;
                }
                else
                {
                    VerificationToolResult.Instance.AnalogOutput2VerificationResult = value;
                }
            }
        }

        /// <summary>
        /// Indicates if target AO is available
        /// </summary>
        public bool GetDeviceIOTypeValid()
        {
            // Uses the same AO1-or-else-AO2 mapping for the device's IO-type flag.
            if (AOType == AOTypes.AO1)
            {
                return VerificationToolResult.Instance.IsIOTypeAO1Valid;
            }
            else
            {
                return VerificationToolResult.Instance.IsIOTypeAO2Valid;
            }
        }

        /// <summary>
        /// Verification Result
        /// </summary>
        public List<AOVerificationDisplayResult> DisplayResults
        {
            get
            {
                // Each read projects the current shared results into new display rows and caches
                // them for HasError; the three test results give three rows.
                displayResults = AOResult.Results.Select(item => new AOVerificationDisplayResult { ResultData = item }).ToList();
                return displayResults;
            }
        }
        #endregion
        
        #region Override
        /// <summary>
        /// Indicates model has correctable error
        /// </summary>
        public override bool HasError
        {
            get
            {
                bool hasResultError = false;
                // Only the cached rows count, so errors show up only after DisplayResults has been
                // read since the last NA change.
                if (null != displayResults && displayResults.Count > 0)
                {
                    foreach (var itemResult in displayResults)
                    {
                        if (itemResult.HasError)
                        {
                            hasResultError = true;
                            break;
                        }
                    }
                }
                return base.HasError || hasResultError;
            }
        }
        #endregion

        /// <summary>
        /// AO Type
        /// </summary>
        public AOTypes AOType { get; private set; }

        /// <summary>
        /// View model
        /// </summary>
        public AnalogOutputInitializationViewModel ViewModel { get; private set; }

        /// <summary>
        /// Indicates if current AO function is not available
        /// </summary>
        public bool CheckedNA
        {
            get
            {
                return AOResult.IsNA;
            }
            set
            {
                // The field is set first because OnCheckedNAChanged copies it into the shared
                // result; the view is then told to re-read the rows and the command states.
                checkedNA = value;
                OnCheckedNAChanged();
                RaisePropertyChanged("DisplayResults");
                RaisePropertyChanged("CheckedNA");
                CommandManager.InvalidateRequerySuggested();
            }
        }

        private void OnCheckedNAChanged()
        {
            AOResult.IsNA = checkedNA;
            if (checkedNA)
            {
                // The current three results are stashed before the NA list replaces them, so
                // unchecking NA brings back the tested values.
                currentResults = AOResult.Results;
                AOResult.Results = CreateVerificationResultNA();

                this.displayResults = null;
            }
            else
            {
                if (null != currentResults)
                {
                    AOResult.Results = currentResults;

                    this.displayResults = null;
                }
                else
                {
                    // With nothing stashed, clearing NA installs three NotTested rows with no
                    // LastTime.
                    AOResult.Results = CreateInitializeVerificationResult();

                    this.displayResults = null;
                }
            }
        }

        private List<AnalogOutputItemResult> CreateVerificationResultNA()
        {
            // The NA rows cover the same 4, 12 and 20 setting values as the test rows, each
            // stamped with the time NA was chosen.
            return new List<AnalogOutputItemResult>
            {
                new AnalogOutputItemResult { Name = Resources.AO_Result_Name_4mA, SettingValue = 4, Result = VerificationResults.NotAvailable, LastTime = DateTime.Now },
                new AnalogOutputItemResult { Name = Resources.AO_Result_Name_12mA, SettingValue = 12, Result = VerificationResults.NotAvailable, LastTime = DateTime.Now },
                new AnalogOutputItemResult { Name = Resources.AO_Result_Name_20mA, SettingValue = 20, Result = VerificationResults.NotAvailable, LastTime = DateTime.Now }
            };
        }

        private List<AnalogOutputItemResult> CreateInitializeVerificationResult()
        {
            return new List<AnalogOutputItemResult>
            {
                new AnalogOutputItemResult { Name = Resources.AO_Result_Name_4mA, SettingValue = 4, Result = VerificationResults.NotTested},
                new AnalogOutputItemResult { Name = Resources.AO_Result_Name_12mA, SettingValue = 12, Result = VerificationResults.NotTested},
                new AnalogOutputItemResult { Name = Resources.AO_Result_Name_20mA, SettingValue = 20, Result = VerificationResults.NotTested}
            };
        }

        #region Command
        /// <summary>
        /// Start command
        /// </summary>
        public ICommand StartCommand
        {
            get
            {
                if (startCommand == null)
                {
                    // Created once, on first read; the CheckedNA setter forces a requery of its
                    // CanExecute.
                    startCommand = new RelayCommand(p => OnStartCommand(p), p => OnCanStartCommand(p));
                }
                return startCommand;
            }
        }

        public FunctionContext FunctionContext
        {
            get { return FunctionContext.Instance; }
        }

        private void OnStartCommand(object parameter)
        {
            // AO1 has an extra first step: the loop current mode is read, and write protection is
            // released only if that read succeeds.
            if (AOType == AOTypes.AO1)
            {
                FunctionContext.StartBusy();
                // IsStartAO becomes true before any asynchronous work starts, so both start
                // commands and the Back button stay blocked until a callback clears it.
                this.ViewModel.IsStartAO = true;
                analogOutputSequence = new AnalogOutputSequence() { SelectAO = AOType };
                // The handler is set before ReadLoopCurrentMode is called, so the completion of
                // that call reaches it.
                analogOutputSequence.ReadLoopCurrentModeCompleted = (s1, e1) =>
                {
                    if (e1.Result)
                    {
                        FunctionContext.WriteProtect.ReleaseWriteProtect(isReleased =>
                                                                            {
                                                                                // Busy and IsStartAO are cleared first in every
                                                                                // release branch, so the page is usable again
                                                                                // whatever the outcome.
                                                                                this.FunctionContext.EndBusy();
                                                                                this.ViewModel.IsStartAO = false;
                                                                                if (isReleased.Result == SequenceResultType.Completed)
                                                                                {
                                                                                        // Completed moves to the AO1 step and Cancel leaves
                                                                                        // the page as it is. Any other result ends the
                                                                                        // wizard, then returns to the initial UI or, when
                                                                                        // IsOnlyReaded is false, runs the close check.
                                                                                        this.ViewModel.GoNextPage(AOType);
                                                                                }
                                                                                else if(isReleased.Result == SequenceResultType.Cancel)
                                                                                {
                                                                                }
                                                                                else
                                                                                {
                                                                                    this.ViewModel.Finish();
                                                                                    if(isReleased.IsOnlyReaded)
                                                                                    {
                                                                                        ConnectionErrorMessageUtility.ReturnInitailezedUI();
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                                                                                    }
                                                                                    
                                                                                }
                                                                            });
                    }
                    else
                    {
                        // A failed loop-current-mode read skips the release and returns to the
                        // initial UI without calling Finish.
                        this.ViewModel.IsStartAO = false;
                        this.FunctionContext.EndBusy();
                        ConnectionErrorMessageUtility.ReturnInitailezedUI();
                    }
                };
                analogOutputSequence.ReadLoopCurrentMode();
            }
            // This is a separate if, not an else: for AO2 the release runs without the
            // loop-current-mode read, with the same branches as AO1.
            if (AOType == AOTypes.AO2)
            {
                    FunctionContext.StartBusy();
                    this.ViewModel.IsStartAO = true;

                    FunctionContext.WriteProtect.ReleaseWriteProtect(isReleased =>
                                                                        {
                                                                        this.FunctionContext.EndBusy();
                                                                        this.ViewModel.IsStartAO = false;
                                                                        if (isReleased.Result == SequenceResultType.Completed)
                                                                        {
                                                                                this.ViewModel.GoNextPage(AOType);
                                                                        }
                                                                        else if(isReleased.Result == SequenceResultType.Cancel)
                                                                        {
                                                                        }
                                                                        else
                                                                        {
                                                                            this.ViewModel.Finish();
                                                                            if(isReleased.IsOnlyReaded)
                                                                            {
                                                                                        ConnectionErrorMessageUtility.ReturnInitailezedUI();
                                                                            }
                                                                            else
                                                                            {
                                                                                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                                                                            }
                                                                            
                                                                        }
                                                                    });
            }
        }

        private bool OnCanStartCommand(object parameter)
        {
            // ViewModel.HasError covers both groups, so an error in either channel's rows disables
            // both start commands.
            return !CheckedNA && !this.ViewModel.IsStartAO && !this.ViewModel.HasError;
        }

        #endregion

        public bool IOTypeValid
        {
            get
            {
                // Reading this property can change state. If the device's IO type for this channel
                // is invalid, or a start is in progress, and NA is not already set, it sets
                // CheckedNA, which swaps in the NA rows. Example: with IsIOTypeAO2Valid false, the
                // first read marks AO2 as NA and returns false.
                bool model = GetDeviceIOTypeValid();
                if ((!model || ViewModel.IsStartAO) && !this.CheckedNA)
                {
                    this.CheckedNA = true;
                    this.RaisePropertyChanged("CheckedNA");
                }
                return model;
            }
        }
    }

    /// <summary>
    /// Page holding the two output groups; it owns IsStartAO, which both groups share, and the
    /// state of the Back button.
    /// </summary>
    public class AnalogOutputInitializationViewModel : EnhancedWizardPage
    {
        #region Properties

        private AnalogOutputGroupModel ao1;

        public AnalogOutputGroupModel AO1
        {
            get
            {
                // Created on first access with this page as owner; HasError and RefreshButton
                // touch both groups, so both exist after either is called.
                if (null == ao1)
                {
                    ao1 = new AnalogOutputGroupModel(AOTypes.AO1, this);
                }
                return ao1;
            }
        }

        private AnalogOutputGroupModel ao2;
        public AnalogOutputGroupModel AO2
        {
            get
            {
                if (null == ao2)
                {
                    ao2 = new AnalogOutputGroupModel(AOTypes.AO2, this);
                }
                return ao2;
            }
        }

        public override bool HasError
        {
            get
            {
                // True when the base page or either group reports an error; both groups' start
                // commands and the Back button depend on this value.
                return base.HasError || AO1.HasError || AO2.HasError;
            }
        }

        private bool isStartAO;
        /// <summary>
        /// Indicates AO is started or not
        /// </summary>
        public bool IsStartAO
        {
            get { return isStartAO; }
            set
            {
                // Every change refreshes the Back button, so it stays disabled for the whole start
                // sequence.
                isStartAO = value;
                this.RaisePropertyChanged("IsStartAO");
                RefreshButton();
            }
        }

        public void GoNextPage(AOTypes aoType)
        {
            // Maps the channel to its wizard step; any value other than AO1 goes to the
            // AnalogOutput2 step.
            if (aoType == AOTypes.AO1)
            {
                Wizard.GoNext((int)VerificationSteps.AnalogOutput1);
            }
            else
            {
                Wizard.GoNext((int)VerificationSteps.AnalogOutput2);
            }
        }

        public void RefreshButton()
        {
            // The Back button is created in the constructor.
            YApplicationSpecificActionItemCustom itemCustom = this.specificActions.Find(item =>
            {
                return item.ID == (int)CustomActionIds.Back;
            });

            if (itemCustom != null)
            {
                // Back is enabled only when no start is running and no group has an error.
                // Example: with IsStartAO true, Enabled is false even when there are no errors.
                itemCustom.Enabled = !IsStartAO && !this.HasError;
            }
            // Called even when no Back item is found.
            this.RaiseFunctionChanged();
        }

        #endregion

        public AnalogOutputInitializationViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // RefreshButton finds this item by its Back ID and changes only its Enabled flag.
            specificActions = new List<YApplicationSpecificActionItemCustom>
                                  {
                                      new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Label_Back, Resources.Label_Back, true, true)
                                  };
        }
    }
}
