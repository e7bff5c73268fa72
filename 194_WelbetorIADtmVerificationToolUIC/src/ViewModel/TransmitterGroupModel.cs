/*
 * Backs one transmitter group on the initialization page. It exposes the transmitter result held
 * in the shared VerificationResult as an editable span value, an N/A flag and one display row per
 * result point, and it offers two commands that run device sequences. Toggling N/A swaps the
 * five-point result list (0, 25, 50, 75, 100) for an N/A list, and switching it back restores the
 * stashed list. The start command first waits for write-protect release, then runs the initial
 * read/write sequence and asks the owning page to move on when it completes. The read command
 * fetches the span from the device and routes it back through the SpanValue setter.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Input;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.VerificationTool.UI.ResultModel;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.MVVM;
using System.Globalization;
using System.Windows;
using Resources = Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    public class TransmitterGroupModel : VerificationModelBase
    {
        /// <summary>
        /// Cache of the rows last built by DisplayResults; HasError inspects only this cache, and
        /// every result-list swap clears it to null.
        /// </summary>
        List<TransmistterVerificationDisplayResult> displayResults;
        public bool checkedNA = false;
        /// <summary>
        /// Result list saved when N/A is switched on, so switching N/A off brings back the earlier
        /// values instead of a fresh NotVerify list.
        /// </summary>
        List<AnalogOutputItemResult> currentResults;
        /// <summary>
        /// Text last shown or typed for the span; the setter parses it as the previous value to
        /// decide whether a new entry really differs.
        /// </summary>
        string spanValue;
        RelayCommand startCommand;
        /// <summary>
        /// Holds the most recent sequence; each command run replaces it, and the read callback
        /// takes the span from this field.
        /// </summary>
        TransmitterSequence transmitterSequence;
        RelayCommand readSpanValueCommand;

        #region PublicMethod

        public AOTypes AOType { get; private set; }

        /// <summary>
        /// ViewModel
        /// </summary>
        public TransmitterInitializationViewModel ViewModel { get; private set; }

        /// <summary>
        /// Initializes a new instance of the TransmitterGroupModel
        /// </summary>
        public TransmitterGroupModel(AOTypes type, TransmitterInitializationViewModel viewModel, VerificationFunctionContext context)
            : base(context)
        {
            AOType = type;
            this.ViewModel = viewModel;
        }

        #endregion

        #region ResultModel

        /// <summary>
        /// Get or set VerificationResult instance
        /// </summary>
        TransmitterVerificationResult TransmitterResult
        {
            get
            {
                // Always maps to the Transmitter1 slot of the shared result, whatever AOType this
                // group was built with.
                return this.VerificationResult.Transmitter1VerificationResult;
            }

            set
            {
                this.VerificationResult.Transmitter1VerificationResult = value;
            }
        }

        /// <summary>
        /// Get result
        /// </summary>
        public List<TransmistterVerificationDisplayResult> DisplayResults
        {
            get
            {
                // Rebuilt on every get: one row per stored result item, each carrying the current
                // span, and the new list replaces the cache that HasError reads.
                this.displayResults = (from item in TransmitterResult.Results
                                       select new TransmistterVerificationDisplayResult
                                       {
                                           ResultData = item
                                           , SpanValue = TransmitterResult.SpanValue
                                       }).ToList<TransmistterVerificationDisplayResult>();

                return displayResults;
            }
        }

        public override Boolean HasError
        {
            get
            {
                Boolean flag = false;
                // Only rows from the last DisplayResults read count; if the cache was cleared and
                // not read again, the base errors alone decide.
                if (null != displayResults && 0 < displayResults.Count)
                {
                    foreach (TransmistterVerificationDisplayResult item in displayResults)
                    {
                        if (item.HasError)
                        {
                            flag = true;
                            break;
                        }
                    }
                }
                return base.HasError || flag;
            }
        }

        /// <summary>
        /// Create N/A Verification Result
        /// </summary>
        /// <returns>List of AnalogOutputItemResult </returns>
        private List<AnalogOutputItemResult> CreateVerificationResultNA()
        {
            // Same five points as the initial list, but marked NA and stamped with the current
            // time.
            List<AnalogOutputItemResult> analogOutputItemResults = new List<AnalogOutputItemResult>() {                                                                                                             
                    new AnalogOutputItemResult{Name = Resources.Resources.Tramsmitter_Result_Name_0, SettingValue = 0, Result = VerificationResults.NA,LastTime = DateTime.Now}
                    ,new AnalogOutputItemResult{Name = Resources.Resources.Tramsmitter_Result_Name_25, SettingValue = 25, Result = VerificationResults.NA,LastTime = DateTime.Now}
                    ,new AnalogOutputItemResult{Name = Resources.Resources.Tramsmitter_Result_Name_50, SettingValue = 50, Result = VerificationResults.NA,LastTime = DateTime.Now}
                    ,new AnalogOutputItemResult{Name = Resources.Resources.Tramsmitter_Result_Name_75, SettingValue = 75, Result = VerificationResults.NA,LastTime = DateTime.Now}
                    ,new AnalogOutputItemResult{Name = Resources.Resources.Tramsmitter_Result_Name_100, SettingValue = 100, Result = VerificationResults.NA,LastTime = DateTime.Now}
                };
            return analogOutputItemResults;
        }
        private List<AnalogOutputItemResult> CreateInitializeVerificationResult()
        {
            // Fresh, unverified results for the five percent points; unlike the N/A list, no
            // LastTime is set.
            List<AnalogOutputItemResult> analogOutputItemResults = new List<AnalogOutputItemResult>() {                                                                                                             
                    new AnalogOutputItemResult{Name = Resources.Resources.Tramsmitter_Result_Name_0, SettingValue = 0, Result = VerificationResults.NotVerify} 
                    ,new AnalogOutputItemResult{Name = Resources.Resources.Tramsmitter_Result_Name_25, SettingValue = 25, Result = VerificationResults.NotVerify} 
                    ,new AnalogOutputItemResult{Name = Resources.Resources.Tramsmitter_Result_Name_50, SettingValue = 50, Result = VerificationResults.NotVerify} 
                    ,new AnalogOutputItemResult{Name = Resources.Resources.Tramsmitter_Result_Name_75, SettingValue = 75, Result = VerificationResults.NotVerify} 
                    ,new AnalogOutputItemResult{Name = Resources.Resources.Tramsmitter_Result_Name_100, SettingValue = 100, Result = VerificationResults.NotVerify}
                };
            return analogOutputItemResults;
        }

        /// <summary>
        /// Get or set CheckedNA value
        /// </summary>
        public Boolean CheckedNA
        {
            get
            {
                // Read from the stored result rather than the field, so the flag follows whichever
                // result object is current.
                return TransmitterResult.IsNA;
            }

            set
            {
                // The field must be written before OnCheckedNAChanged, which copies it into the
                // result and picks the branch from it.
                this.checkedNA = value;
                displayResults = null;
                OnCheckedNAChanged();

                // Notifications are raised after the swap so the view rebuilds from the new list;
                // the requery lets both commands re-evaluate, since their CanExecute depends on
                // CheckedNA.
                this.RaisePropertyChanged("DisplayResults");
                this.RaisePropertyChanged("CheckedNA");
                CommandManager.InvalidateRequerySuggested();
            }
        }

        private void OnCheckedNAChanged()
        {
            TransmitterResult.IsNA = checkedNA;
            if (checkedNA)
            {
                // The live list is stashed before being replaced; checking and then unchecking N/A
                // brings back this same list object with its results.
                currentResults = TransmitterResult.Results;
                TransmitterResult.Results = CreateVerificationResultNA();
                displayResults = null;
            }
            else
            {
                if (null != currentResults)
                {
                    TransmitterResult.Results = currentResults;
                    displayResults = null;
                }
                else
                {
                    // Nothing was stashed, because N/A was never switched on in this instance, so
                    // a fresh NotVerify list is used.
                    TransmitterResult.Results = CreateInitializeVerificationResult();
                    displayResults = null;
                }
            }


        }


        /// <summary>
        /// Get or Set SpanValue
        /// </summary>
        public string SpanValue
        {
            get
            {
                // Formats the stored span with two decimals and refreshes the field, so the
                // setter's baseline is the text the view last read.
                spanValue = TransmitterResult.SpanValue.ToString("F2");
                return this.spanValue;
            }
            set
            {
                double oldSpanValue = 0;
                // Two paths: if the previous text parses, the new value is stored only when it
                // differs enough from the old value rounded to two places; otherwise any parseable
                // value is stored.
                if (double.TryParse(spanValue, out oldSpanValue))
                {
                    oldSpanValue = Math.Round(oldSpanValue, 2, MidpointRounding.AwayFromZero);

                    this.spanValue = value;

                    float spanValueFloat = 0;

                    if (float.TryParse(value, out spanValueFloat))
                    {
                        RemoveDataError("SpanValue");
                        // Example: old text "10.00" and new "10.004" give a difference of 0.004,
                        // so the stored span stays at 10 while the field keeps the typed text; new
                        // "10.01" gives 0.01 and is stored.
                        if (Math.Round(Math.Abs(oldSpanValue - spanValueFloat), 4) >= 0.005)
                        {
                            TransmitterResult.SpanValue = spanValueFloat;
                            RemoveDataError("SpanValue");
                            OnSpanValueChanged(spanValueFloat);
                        }
                    }
                    else
                    {
                        // Unparseable text stays in the field and is reported as a data error on
                        // SpanValue; the stored span keeps its last value.
                        AddDataError("SpanValue", "Please input a float value.");
                    }
                }
                else
                {
                    // The previous text did not parse, so there is no baseline to compare against
                    // and any parseable value is stored directly.
                    this.spanValue = value;

                    float spanValueFloat = 0;

                    if (float.TryParse(value, out spanValueFloat))
                    {
                        TransmitterResult.SpanValue = spanValueFloat;
                        RemoveDataError("SpanValue");

                        OnSpanValueChanged(spanValueFloat);
                    }
                    else
                    {
                        AddDataError("SpanValue", "Please input a float value.");
                    }
                }

                this.RaisePropertyChanged("SpanValue");

                // The page's Back button depends on HasError, so it is refreshed after every edit.
                this.ViewModel.RefreshButton();
            }
        }

        private void OnSpanValueChanged(float spanValue)
        {
            foreach (TransmistterVerificationDisplayResult displayResult in displayResults)
            {
                // Pushes the new span into the text of each cached row.
                displayResult.StrSpanValue = spanValue.ToString();                
            }
        }

        #endregion

        /// <summary>
        /// Get StartCommand
        /// </summary>
        public ICommand StartCommand
        {
            get
            {
                if (null == startCommand)
                {
                    // Created once on first access and reused afterwards.
                    startCommand = new RelayCommand(p => OnStartCommand(p), p => OnCanStartCommand(p));
                }
                return startCommand;
            }
        }

        private void OnStartCommand(object parameter)
        {
            // Start busy
            this.VerificationContext.StartBusy();

            // Inside the callback, the current thread's UI culture is set to the dispatcher
            // thread's and restored at the end, so text produced there uses the UI culture.
            this.VerificationContext.WriteProtect.ReleaseWriteProtect(
                isReleased =>
                {
                    CultureInfo originalUiCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(this.VerificationContext.Dispatcher.Thread.CurrentUICulture.Name);
                    // Only a completed release goes on to the sequence; Cancel just ends busy, and
                    // any other result ends busy and runs the connection-error handling.
                    if (isReleased.Result == SequenceResultType.Completed)
                    {
                        // While this is true, both commands and the Back button are disabled;
                        // every callback path clears it again.
                        this.ViewModel.IsStartAO = true;
                        transmitterSequence = new TransmitterSequence(this.VerificationContext);
                        // The handler is attached before ProcessParameterAdvancesetting starts the
                        // sequence. It ends busy and advances the wizard on Completed. On a
                        // non-cancel failure it returns to the initial UI when IsOnlyReaded is
                        // set, and otherwise checks and closes the tool.
                        transmitterSequence.InitialReadWriteSequenceCompleted = (s, e) =>
                        {
                            CultureInfo originalUiCulturetransmitter = System.Threading.Thread.CurrentThread.CurrentUICulture;
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo(this.VerificationContext.Dispatcher.Thread.CurrentUICulture.Name);
                            // End busy
                            this.VerificationContext.EndBusy();
                            this.ViewModel.IsStartAO = false;
                            if (e.Result.Result == SequenceResultType.Completed)
                            {
                                this.ViewModel.GoNextPage(AOType);
                            }
                            else if (e.Result.Result != SequenceResultType.Cancel)
                            {
                                if (e.Result.IsOnlyReaded)
                                {
                                    ConnectionErrorMessageUtility.ReturnInitailezedUI(this.VerificationContext);
                                }
                                else
                                {
                                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool(this.VerificationContext);
                                }                                
                            }
                            // Reset original CurrentUICulture
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo(originalUiCulturetransmitter.Name);
                        };
                        transmitterSequence.ProcessParameterAdvancesetting();
                    }
                    else if (isReleased.Result == SequenceResultType.Cancel)
                    {
                        this.ViewModel.IsStartAO = false;
                        this.VerificationContext.EndBusy();
                    }
                    else
                    {
                        this.ViewModel.IsStartAO = false;
                        this.VerificationContext.EndBusy();
                        if (isReleased.IsOnlyReaded)
                        {
                            ConnectionErrorMessageUtility.ReturnInitailezedUI(this.VerificationContext);
                        }
                        else
                        {
                            ConnectionErrorMessageUtility.CheckAndCloseVerificationTool(this.VerificationContext);
                        }
                    }
                    // Reset original CurrentUICulture
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(originalUiCulture.Name);
                });
        }

        private bool OnCanStartCommand(object parameter)
        {
            // Start is allowed only when the group is not N/A, no sequence is running and the page
            // reports no errors.
            return !this.CheckedNA && !this.ViewModel.IsStartAO && !ViewModel.HasError;
        }

        /// <summary>
        /// Get ReadSpanValueCommand
        /// </summary>
        public ICommand ReadSpanValueCommand
        {
            get
            {
                if (null == readSpanValueCommand)
                {
                    readSpanValueCommand = new RelayCommand(p => OReadSpanValueCommand(p), p => OnCanReadSpanValueCommand(p));
                }
                return readSpanValueCommand;
            }
        }

        private void OReadSpanValueCommand(object parameter)
        {
            // Start busy
            this.VerificationContext.StartBusy();

            // A new sequence replaces any earlier one, and the completion handler reads the span
            // from this instance.
            transmitterSequence = new TransmitterSequence(this.VerificationContext);
            transmitterSequence.ReadWriteSequenceCompleted = (s, e) =>
            {
                // End busy
                this.VerificationContext.EndBusy();
                this.ViewModel.IsStartAO = false;
                if (e.Result == SequenceResultType.Completed)
                {
                    // The device value is stored first and then fed through the SpanValue setter
                    // as two-decimal text; the setter compares it with the previously shown text
                    // and may store nothing further if they differ by less than 0.005.
                    VerificationResult.Transmitter1VerificationResult.SpanValue = transmitterSequence.GetVelocityCheckValue();
                    this.SpanValue = VerificationResult.Transmitter1VerificationResult.SpanValue.ToString("F2");
                    this.RaisePropertyChanged("SpanValue");
                    this.ViewModel.RefreshButton();
                }
                else if (e.Result != SequenceResultType.Cancel)
                {
                    // Any failure other than Cancel returns to the initial UI; unlike the start
                    // command, this path never checks and closes the tool.
                    ConnectionErrorMessageUtility.ReturnInitailezedUI(this.VerificationContext);
                }
            };
            transmitterSequence.ReadSpanValueAgain();
        }

        private bool OnCanReadSpanValueCommand(object parameter)
        {
            return !this.CheckedNA && !this.ViewModel.IsStartAO && !ViewModel.HasError;
        }
    }
}
