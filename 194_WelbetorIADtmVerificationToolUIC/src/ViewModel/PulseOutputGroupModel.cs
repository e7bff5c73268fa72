/*
 * Drives one pulse output on the pulse output initialization page, choosing the first or second
 * output's entries in the shared VerificationResult from AOType. The result stored there is shown
 * as a one-item display list. An N/A check swaps that result for a generated placeholder and can
 * later bring it back. A Start command marks the owning page as started, releases write protection
 * through the verification context, and in the callback moves the page to this output's step or
 * finishes it. Whether Start is enabled depends on this model's N/A state and on the owning page's
 * IsStartAO and HasError.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Threading;
using System.Globalization;

using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.VerificationTool.UI.ResultModel;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    /// <summary>
    /// Pulse output group model
    /// </summary>
    public class PulseOutputGroupModel : VerificationModelBase
    {
        /// <summary>
        /// Rebuilt on every read of DisplayResults and set to null whenever N/A changes, so
        /// HasError only sees the display results from the last read since then.
        /// </summary>
        private List<POVerificationDisplayResult> displayResults;
        /// <summary>
        /// Holds the real result while N/A is checked so that unchecking can restore it. It is not
        /// cleared after restoring, and the next check overwrites it.
        /// </summary>
        private AnalogOutputItemResult currentResults;
        private RelayCommand startCommand;

        /// <summary>
        /// Gets the output type, AO1 or AO2
        /// </summary>
        public AOTypes AOType
        {
            get;
            private set;
        }


        /// <summary>
        /// Gets the View-Model of initialization page.
        /// </summary>
        public PulseOutputInitializationViewModel ViewModel
        {
            get;
            private set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PulseOutputGroupModel(AOTypes type, PulseOutputInitializationViewModel viewModel, VerificationFunctionContext context)
            : base(context)
        {
            this.AOType = type;
            this.ViewModel = viewModel;
        }

        /// <summary>
        /// Name of <see cref="PulseOutputGroupModel"/>
        /// </summary>
        public string Name
        {
            get
            {
                if (this.AOType == AOTypes.AO1)
                    return Resources.Label_PO1;

                return Resources.Label_PO2;
            }
        }

        /// <summary>
        /// Any AOType other than AO1 reads and writes the second pulse output's result.
        /// </summary>
        private PulseOutputOverallResult POResult
        {
            get
            {
                if (this.AOType == AOTypes.AO1)
                {
                    return this.VerificationResult.PulseOutput1VerificationResult;
                }
                else
                {
                    return this.VerificationResult.PulseOutput2VerificationResult;
                }
            }
            set
            {
                if (this.AOType == AOTypes.AO1)
                {
                    this.VerificationResult.PulseOutput1VerificationResult = value;
                }
                else
                {
                    this.VerificationResult.PulseOutput2VerificationResult = value;
                }
            }
        }

        /// <summary>
        /// Gets IOType Valid
        /// </summary>
        /// <returns></returns>
        public bool GetDeviceIOTypeValid()
        {
            // Reads the device validity flag for this output from the shared result. As with
            // POResult, every type other than AO1 maps to the second output.
            if (this.AOType == AOTypes.AO1)
            {
                return this.VerificationResult.PulseOutput1Valid ;
            }
            else
            {
                return this.VerificationResult.PulseOutput2Valid ;
            }
        }

        /// <summary>
        /// POVerificationDisplayResults
        /// </summary>
        public List<POVerificationDisplayResult> DisplayResults
        {
            get
            {
                // A new list and a new display result are built on each get, so a binding that
                // re-reads after a property change sees the current POResult.Result.
                this.displayResults = new List<POVerificationDisplayResult>();
                POVerificationDisplayResult displayResult = new POVerificationDisplayResult(this.VerificationContext);
                displayResult.ResultData = this.POResult.Result;
                this.displayResults.Add(displayResult);
                return this.displayResults;
            }
        }

        /// <summary>
        /// HasError
        /// </summary>
        public override bool HasError
        {
            get
            {
                bool hasError = false;
                // After an N/A change the field is null until DisplayResults is read again, and
                // only base.HasError counts until then.
                if (this.displayResults != null && this.displayResults.Count > 0)
                {
                    foreach (var diaplayResult in this.displayResults)
                    {
                        if (diaplayResult.HasError)
                        {
                            hasError = true;
                            break;
                        }
                    }
                }
                return base.HasError || hasError;
            }
        }

        /// <summary>
        /// The CheckedNA getter does not read this field. It only passes the value most recently
        /// assigned to the setter into OnCheckedNAChanged.
        /// </summary>
        public bool checkedNA = false;
        /// <summary>
        /// Gets or sets the CheckedNA Value.
        /// </summary>
        public bool CheckedNA
        {
            get
            {
                // Reads the flag stored on the shared result, so the checkbox follows whatever
                // OnCheckedNAChanged last wrote there.
                return POResult.IsNA;
            }
            set
            {
                this.checkedNA = value;
                // The stored result is swapped before DisplayResults is raised, so the rebuilt
                // list shows the new result. InvalidateRequerySuggested then makes WPF re-query
                // StartCommand, whose CanExecute depends on CheckedNA.
                this.OnCheckedNAChanged();
                this.RaisePropertyChanged("DisplayResults");
                this.RaisePropertyChanged("CheckedNA");
                CommandManager.InvalidateRequerySuggested();

            }
        }

        /// <summary>
        /// Executed when check N/A
        /// </summary>
        private void OnCheckedNAChanged()
        {
            // IsNA is written first, so CheckedNA already returns the new state when the
            // notifications below are raised.
            POResult.IsNA = checkedNA;
            if (checkedNA)
            {
                // For example, checking N/A saves the measured result and stores a Pass
                // placeholder. Unchecking puts the saved result back, or builds a NotVerify result
                // if nothing was ever saved.
                this.currentResults = POResult.Result;
                POResult.Result = this.CreateVerificationResultNA();
                displayResults = null;

            }
            else
            {
                if (this.currentResults != null)
                {
                    POResult.Result = this.currentResults;
                    displayResults = null;
                }
                else
                {
                    POResult.Result = this.CreateInitializeVerificationResult();
                    displayResults = null;
                }
            }
        }

        /// <summary>
        /// Chooses the result name and setting value from the output's configured type. UL, LL,
        /// SafeMode, Poll on the first output and Bst on the second output give the 100 pps name
        /// and a setting of 100. Pulse gives the 2 pps name and a setting of 2. Any other type gets
        /// the N/A label and keeps its existing SettingValue. The result is then marked Pass with
        /// the current time.
        /// </summary>
        private void SetNAResult(AnalogOutputItemResult result ,AOTypes aoType, EnhancedVerificationTypeValid validResult)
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
            else if (validResult == EnhancedVerificationTypeValid.SafeMode
                || (aoType == AOTypes.AO1 && validResult == EnhancedVerificationTypeValid.Poll)
                || (aoType == AOTypes.AO2 && validResult == EnhancedVerificationTypeValid.Bst))
            {
                result.Name = Resources.PO_Result_Name_100pps;
                result.SettingValue = 100;
            }
            else
            {
                result.Name = Resources.Label_Result_NA;
            }
            result.Result = VerificationResults.Pass;
            result.LastTime = DateTime.Now;
        }

        /// <summary>
        /// Uses the same type mapping as SetNAResult, but marks the result NotVerify with
        /// DateTime.MinValue as its time. For example, the second output set to Poll falls through
        /// to the N/A label.
        /// </summary>
        private void SetInitializeResult(AnalogOutputItemResult result ,AOTypes aoType, EnhancedVerificationTypeValid validResult)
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
            else if (validResult == EnhancedVerificationTypeValid.SafeMode
                || (aoType == AOTypes.AO1 && validResult == EnhancedVerificationTypeValid.Poll)
                || (aoType == AOTypes.AO2 && validResult == EnhancedVerificationTypeValid.Bst))
            {
                result.Name = Resources.PO_Result_Name_100pps;
                result.SettingValue = 100;
            }
            else
            {
                result.Name = Resources.Label_Result_NA;
            }

            result.Result = VerificationResults.NotVerify;
            result.LastTime = DateTime.MinValue;
        }

        /// <summary>
        /// Builds a new object each time, so the result saved in currentResults is never modified.
        /// </summary>
        private AnalogOutputItemResult CreateVerificationResultNA()
        {
            AnalogOutputItemResult naResult = new AnalogOutputItemResult();
            if (AOType == AOTypes.AO1)
            {
                this.SetNAResult(naResult, this.AOType, this.VerificationResult.PulseOutput1Type);
            }
            else
            {
                this.SetNAResult(naResult, this.AOType,this.VerificationResult.PulseOutput2Type);
            }
            return naResult;
        }

        private AnalogOutputItemResult CreateInitializeVerificationResult()
        {
            AnalogOutputItemResult initializeResult = new AnalogOutputItemResult();
            if (AOType == AOTypes.AO1)
            {
                this.SetInitializeResult(initializeResult, this.AOType, this.VerificationResult.PulseOutput1Type);
            }
            else
            {
                this.SetInitializeResult(initializeResult, this.AOType, this.VerificationResult.PulseOutput2Type);
            }
            return initializeResult;
        }

        /// <summary>
        /// StartRelayCommannd
        /// </summary>
        public ICommand StartCommand
        {
            get
            {
                // Created on first read and cached, so every binding shares one command instance.
                if (this.startCommand == null)
                {
                    this.startCommand = new RelayCommand(p =>
                    {
                        this.OnStartCommand(p);

                    }, p =>
                    {
                        return OnCanStartCommand(p);
                    });
                }
                return this.startCommand;
            }
        }

        /// <summary>
        /// Execute when Start command
        /// </summary>
        /// <param name="parameter"></param>
        private void OnStartCommand(object parameter)
        {
            //LET'S STAR VERIFICAIONT BY PO.
            this.VerificationContext.StartBusy();
            // While this is true, OnCanStartCommand returns false. Through the owning page's
            // setter, it also disables the Back button until the callback below resets it.
            this.ViewModel.IsStartAO = true;
            // The callback runs once release finishes and clears the busy state and IsStartAO
            // whatever the outcome.
            this.VerificationContext.WriteProtect.ReleaseWriteProtect((isReleased) =>
            {
                // The callback thread's UI culture is set to the dispatcher thread's culture while
                // the callback runs, and the previous culture is put back at the end.
                CultureInfo currentculture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(this.VerificationContext.Dispatcher.Thread.CurrentUICulture.Name);

                //WRITE-PROTECTION RELEASED
                this.VerificationContext.EndBusy();
                //END OF INTERACTING
                this.ViewModel.IsStartAO = false;
                // Success moves the wizard to this output's step. Cancel only leaves the page idle
                // again. Any other result finishes the page, and IsOnlyReaded then chooses between
                // returning to the initial UI and checking whether to close the tool.
                if (isReleased.Result == SequenceResultType.Success)
                {
                    //GO TO NEXT TEST 
                    this.ViewModel.GoNextPage(this.AOType);
                }
                else if (isReleased.Result != SequenceResultType.Cancel)
                {
                    //ERROR OCCURED 
                    this.ViewModel.Finish();
                    if (isReleased.IsOnlyReaded)
                    {
                        ConnectionErrorMessageUtility.ReturnInitailezedUI(this.VerificationContext);
                    }
                    else
                    {
                        ConnectionErrorMessageUtility.CheckAndCloseVerificationTool(this.VerificationContext);
                    }
                }
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(currentculture.Name);
            });
        }

        /// <summary>
        /// Executed when check canStart
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool OnCanStartCommand(object parameter)
        {
           // Start needs N/A unchecked, no start already in progress and no error on the owning
           // page. The owning page's HasError includes this model's HasError.
           return !this.CheckedNA && !this.ViewModel.IsStartAO && !this.ViewModel.HasError;
        }

        /// <summary>
        /// Indicates whether supported AO
        /// </summary>
        public bool IOTypeValid
        {
            get
            {
                bool isSupported = this.GetDeviceIOTypeValid();

                // Reading this property has a side effect. When the device does not support this
                // output, it forces N/A on through the setter, which replaces the stored result
                // with the N/A placeholder.
                if (!isSupported && !this.CheckedNA)
                {
                    this.CheckedNA = true;
                    this.RaisePropertyChanged("CheckedNA");
                }

                return isSupported;
            }
        }
    }
}
