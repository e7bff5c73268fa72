/*
 * View model for one pulse output, PO1 or PO2, chosen by AOType at construction. Every read and
 * write goes through the shared VerificationToolResult.Instance, picking the PO1 or PO2 result,
 * type and validity flag. Checking N/A swaps the stored result for an N/A placeholder and keeps
 * the old one so unchecking can restore it. DisplayResults rebuilds a one-item list that HasError
 * then inspects. StartCommand releases write protection asynchronously, then asks the owning
 * PulseOutputInitializationViewModel to move to this output's step or to finish.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Welbetor.IA.Dtm.VerificationTool.Datatypes;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.VerificationTool.UI.ResultModel;
using Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    public class PulseOutputGroupModel: DataErrorInfoObject
    {
        private List<POVerificationDisplayResult> displayResults;      
        /// <summary>
        /// Holds the last value given to the CheckedNA setter; the CheckedNA getter reads
        /// POResult.IsNA instead, so the two agree only while nothing else changes the shared
        /// result.
        /// </summary>
        public bool checkedNA;
        /// <summary>
        /// Result saved when N/A is checked, restored when it is unchecked; null until N/A has been
        /// checked once.
        /// </summary>
        private AnalogOutputItemResult currentResults;
        private RelayCommand startCommand;
        
        /// <summary>
        /// PO1 selects the PulseOutput1 members of the shared result; any other value selects the
        /// PulseOutput2 members.
        /// </summary>
        public AOTypes AOType { get; private set; }
        
        public PulseOutputInitializationViewModel ViewModel { get; private set; }

        public PulseOutputGroupModel(AOTypes type, PulseOutputInitializationViewModel viewModel)
        {
            this.AOType = type;
            this.ViewModel = viewModel;
        }

        public string Name
        {
            get 
            {
                if (AOType == AOTypes.PO1)
                {
                    return Resources.Label_PO1;
                }
                else
                {
                    return Resources.Label_PO2;
                }
            }
        }
        
        /// <summary>
        /// Reads and writes go straight to the shared singleton, so another model for the same
        /// output sees the same result.
        /// </summary>
        private PulseOutputOverallResult POResult
        {
            get
            {
                if (AOType == AOTypes.PO1)
                {
                    return VerificationToolResult.Instance.PulseOutput1VerificationResult;
                }
                else
                {
                    return VerificationToolResult.Instance.PulseOutput2VerificationResult;
                }
            }
            set
            {
                if (AOType == AOTypes.PO1)
                {
                    VerificationToolResult.Instance.PulseOutput1VerificationResult = value;
                }
                else
                {
                    VerificationToolResult.Instance.PulseOutput2VerificationResult = value;
                }
            }
        }
        public bool GetDeviceIOTypeValid()
        {
            if (AOType == AOTypes.PO1)
            {
                return VerificationToolResult.Instance.PulseOutput1Valid;
            }
            else
            {
                return VerificationToolResult.Instance.PulseOutput2Valid;
            }
        }
        public List<POVerificationDisplayResult> DisplayResults
        {
            get
            {
                // A new list is built on every read and also kept in the field, so HasError only
                // sees items after a binding has read DisplayResults.
                displayResults = new List<POVerificationDisplayResult>();
                POVerificationDisplayResult poDisplayResult = new POVerificationDisplayResult();
                poDisplayResult.ResultData = POResult.Result;
                displayResults.Add(poDisplayResult);
                return displayResults;
            }
        }

        /// <summary>
        /// True if the base validation fails or any item in the last built display list has an
        /// error; a null or empty list adds no error.
        /// </summary>
        public override bool HasError
        {
            get
            {
                bool hasError = false;
                if (displayResults != null && displayResults.Count > 0)
                {
                    foreach (POVerificationDisplayResult itemDisplayResult in displayResults)
                    {
                        if (itemDisplayResult.HasError)
                        {
                            hasError = true;
                            break;
                        }
                    }
                }
                if (base.HasError)
                {
                    return true;
                }
                else
                {
                    return hasError;
                }
            }
        }

        public bool CheckedNA
        {
            get { return POResult.IsNA; }
            set 
            {
                checkedNA = value;
                // The swap has to run before the change notices, so a re-read of DisplayResults is
                // built from the new result. InvalidateRequerySuggested makes WPF re-ask
                // OnCanStartCommand, which depends on CheckedNA.
                OnCheckedNAChanged();
                this.RaisePropertyChanged("DisplayResults");
                this.RaisePropertyChanged("CheckedNA");
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Example: checking N/A stores the current result and writes an N/A result. Unchecking
        /// writes the stored result back, or a fresh Untested result if N/A was never checked
        /// before.
        /// </summary>
        private void OnCheckedNAChanged()
        {
            POResult.IsNA = checkedNA;
            if (checkedNA)
            {
                currentResults = this.POResult.Result;
                this.POResult.Result = CreateVerificationResultNA();
                // The cached list is dropped so HasError does not judge a stale result until
                // DisplayResults is read again.
                displayResults = null;
            }
            else
            {
                if (currentResults != null)
                {
                    this.POResult.Result = currentResults;
                    displayResults = null;
                }
                else
                {
                    this.POResult.Result = CreateInitializeVerificationResult();
                    displayResults = null;
                }
            }          
        }

        /// <summary>
        /// UL, LL, SafeMode, Poll on PO1 and Bst on PO2 map to the 100 pps setting; Pulse maps to 2
        /// pps. Any other type gets the N/A label and leaves SettingValue unset. The result is
        /// marked NA and stamped with the current time.
        /// </summary>
        private void SetNAResult(AnalogOutputItemResult result, AOTypes aoType, EnhancedVerificationTypeValid validResult)
        {
            if (validResult == EnhancedVerificationTypeValid.UL)
            {
                result.Name = Resources.PO_Result_Name_100pps;
                result.SettingValue = 100;
            }
            else if (validResult == EnhancedVerificationTypeValid.LL)
            {
                result.Name = Resources.PO_Result_Name_100pps;
                result.SettingValue = 100;
            }
            else if (validResult == EnhancedVerificationTypeValid.Pulse)
            {
                result.Name = Resources.PO_Result_Name_2pps;
                result.SettingValue = 2;
            }
            else if (validResult == EnhancedVerificationTypeValid.SafeMode || 
                (aoType == AOTypes.PO1 && validResult == EnhancedVerificationTypeValid.Poll) || (aoType == AOTypes.PO2 && validResult == EnhancedVerificationTypeValid.Bst))
            {
                result.Name = Resources.PO_Result_Name_100pps;
                result.SettingValue = 100;
            }
            else
            {
                result.Name = Resources.Label_Result_NA;
            }
            
            result.Result = VerificationResults.NA;
            result.LastTime = DateTime.Now;
        }

        /// <summary>
        /// Uses the same type-to-setting mapping as SetNAResult, but marks the result Untested with
        /// LastTime set to DateTime.MinValue.
        /// </summary>
        private void SetInitializeResult(AnalogOutputItemResult result, AOTypes aoType, EnhancedVerificationTypeValid validResult)
        {
            if (validResult == EnhancedVerificationTypeValid.UL)
            {
                result.Name = Resources.PO_Result_Name_100pps;
                result.SettingValue = 100;
            }
            else if (validResult == EnhancedVerificationTypeValid.LL)
            {
                result.Name = Resources.PO_Result_Name_100pps;
                result.SettingValue = 100;
            }
            else if (validResult == EnhancedVerificationTypeValid.Pulse)
            {
                result.Name = Resources.PO_Result_Name_2pps;
                result.SettingValue = 2;
            }
            else if (validResult == EnhancedVerificationTypeValid.SafeMode ||
                (aoType == AOTypes.PO1 && validResult == EnhancedVerificationTypeValid.Poll) || (aoType == AOTypes.PO2 && validResult == EnhancedVerificationTypeValid.Bst))
            {
                result.Name = Resources.PO_Result_Name_100pps;
                result.SettingValue = 100;
            }
            else
            {
                result.Name = Resources.Label_Result_NA;
            }
            
            result.Result = VerificationResults.Untested;
            result.LastTime = DateTime.MinValue;
        }

        /// <summary>
        /// Builds the N/A placeholder from this output's configured type, PulseOutput1Type or
        /// PulseOutput2Type.
        /// </summary>
        private AnalogOutputItemResult CreateVerificationResultNA()
        {
            AnalogOutputItemResult result = new AnalogOutputItemResult();
            if (AOType == AOTypes.PO1)
            {
                this.SetNAResult(result, AOType, VerificationToolResult.Instance.PulseOutput1Type);
            }
            else
            {
                this.SetNAResult(result, AOType, VerificationToolResult.Instance.PulseOutput2Type);
            }
            return result;
        }

        private AnalogOutputItemResult CreateInitializeVerificationResult()
        {
            AnalogOutputItemResult result = new AnalogOutputItemResult();
            
            if (AOType == AOTypes.PO1)
            {
                this.SetInitializeResult(result, AOType, VerificationToolResult.Instance.PulseOutput1Type);
            }
            else
            {
                this.SetInitializeResult(result, AOType, VerificationToolResult.Instance.PulseOutput2Type);
            }
            return result;
        }

        /// <summary>
        /// Created once on first read; its can-execute check is OnCanStartCommand.
        /// </summary>
        public ICommand StartCommand
        {
            get 
            {
                if (this.startCommand == null)
                {
                    this.startCommand = new RelayCommand((p) => this.OnStartCommand(p), (p) => this.OnCanStartCommand(p));
                }
                return this.startCommand;
            }
        }

        public FunctionContext FunctionContext
        {
            get 
            {
                return FunctionContext.Instance;
            }
        }

        private void OnStartCommand(object parameter)
        {
            FunctionContext.StartBusy();
            // Setting IsStartAO first disables Back, through RefreshButton, and both outputs'
            // Start commands while the release is pending.
            this.ViewModel.IsStartAO = true;
            FunctionContext.WriteProtect.ReleaseWriteProtect
                (delegate(SequenceReadWriteResult isReleased)
                {
                    // Busy and IsStartAO are cleared before the outcome is handled. On Retry that
                    // leaves the user on this page with Start enabled again.
                    FunctionContext.EndBusy();
                     this.ViewModel.IsStartAO = false;
                     if (isReleased.Result == SequenceResultType.Succeed)
                     {
                         // Success moves the wizard to this output's verification step.
                         this.ViewModel.GoNextPage(this.AOType);
                     }
                     else if (isReleased.Result == SequenceResultType.Retry)
                     { 
                     }
                     else
                     {
                         // Any other outcome ends the wizard. IsOnlyReaded chooses between
                         // returning to the initialized UI and checking whether to close the tool.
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
                 }
                );
        }

        private bool OnCanStartCommand(object parameter)
        {
            // Start is blocked while N/A is checked, while either output's start is running, or
            // while the page reports an error.
            return !this.CheckedNA && !this.ViewModel.IsStartAO && !this.ViewModel.HasError;
        }

        public bool IOTypeValid
        {
            get 
            {
                // Reading this property has a side effect. If the device reports the output as
                // invalid and N/A is not yet checked, it checks N/A, which swaps in the N/A
                // result. Later reads find CheckedNA already true and do not repeat this.
                bool isValid = GetDeviceIOTypeValid();
                if (!isValid && !this.CheckedNA)
                {
                    this.CheckedNA = true;
                    this.RaisePropertyChanged("CheckedNA");
                }
                return isValid;
            }
        }
    }
}
