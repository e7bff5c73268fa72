/*
 * Backs one pulse-output check row: a typed frequency is parsed into ResultData, compared with the
 * setting and marked passed, failed or NA, and bindings read the formatted fields back. The error
 * is a plain difference in hertz with no span or load scaling, and values are shown with two
 * decimals. AsyncRaisePropertyChanged routes a change notice through the FunctionContext
 * dispatcher when one is present. ResultData must be assigned before any property that reads it.
 */
using System;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.Resources;

namespace Welbetor.IA.SELVATRA.Verification.UI.ResultModel
{
    public class PulseOutputDisplayResult : DataErrorInfoObject
    {        
        private string measuredValue = null;

        /// <summary>
        /// Supplies the dispatcher used by AsyncRaisePropertyChanged; it is set once, in the
        /// constructor.
        /// </summary>
        public VerificationFunctionContext FunctionContext { get; private set; }
        public PulseOutputDisplayResult(VerificationFunctionContext functionContext)
        {           
            this.FunctionContext = functionContext;
        }

        public AnalogOutputItemResult ResultData { get; set; }

        public string MeasuredValue
        {
            get
            {
                // The text is filled from ResultData only while the cache is null. After that, the
                // getter returns whatever the setter last stored.
                if (measuredValue == null)
                {
                    measuredValue = GetMeasureValue(ResultData);
                }
                return measuredValue;
            }
            set
            {
                // An empty entry clears the stored number and any input error, so CalculateResult
                // will mark the row NA.
                if (string.IsNullOrEmpty(value))
                {
                    measuredValue = value;
                    ResultData.MeasuredValue = null;
                    RemoveDataError("MeasuredValue");
                }
                else
                {
                    measuredValue = value;
                    double measuredValueDo = 0;
                    if (double.TryParse(value, out measuredValueDo))
                    {
                        ResultData.MeasuredValue = measuredValueDo;
                        RemoveDataError("MeasuredValue");
                    }
                    else
                    {
                        // On a parse failure the stored ResultData.MeasuredValue is cleared,
                        // while the display text holds the rejected input.
                        ResultData.MeasuredValue = null;
                        AddDataError("MeasuredValue", Resources.Resources.Message_Input_Error);
                        Refresh();
                    }
                }
                RaisePropertyChanged("MeasuredValue");
            }
        }

        /// <summary>
        /// With a dispatcher, the notice is queued with BeginInvoke and raised later on that
        /// dispatcher's thread, while this method returns at once. Without one, it is raised
        /// immediately on the calling thread. FunctionContext must be non-null.
        /// </summary>
        public void AsyncRaisePropertyChanged(string property)
        {
            
                if (this.FunctionContext.Dispatcher != null)
                {
                    this.FunctionContext.Dispatcher.BeginInvoke(new Action(()=>
                        {
                            RaisePropertyChanged(property);
                            ; 
                        }), null);
                    return;
                }
                RaisePropertyChanged(property);                
           
        }

        public void CalculateResult()
        {
            // This tests the display text and ResultData.MeasuredValue. Text that failed to parse
            // leaves no stored number, so the check is marked NA.
            if (!string.IsNullOrEmpty(MeasuredValue) && this.ResultData.MeasuredValue.HasValue)
            {
                // The error is measured minus setting, in hertz, rounded to two decimals in the
                // current culture. Measured 1000.8 against setting 1000 gives 0.80 and passes;
                // 1001.2 gives 1.20 and fails. The ±1.0 limit is inclusive.
                double errorValue = this.ResultData.MeasuredValue.Value - this.ResultData.SettingValue;
                double doError = double.Parse(errorValue.ToString("F2"));
                this.ResultData.ErrorValue = doError;
                if (Math.Abs(doError) <= 1.0)
                {
                    this.ResultData.Result = VerificationResults.Passed;
                }
                else
                {
                    this.ResultData.Result = VerificationResults.Failed;
                }
                this.ResultData.LastTime = DateTime.Now;
            }
            else
            {
                this.ResultData.Result = VerificationResults.NA;
                this.ResultData.LastTime = DateTime.Now;
            }
            // The previous value is copied for every outcome; LastTime was already set in both
            // branches above.
            this.ResultData.PreviousValue = this.ResultData.MeasuredValue;
            Refresh();
        }

        public string Name
        {
            get
            {
                return ResultData.Name;
            }
        }

        public string SettingValue
        {
            get
            {
                return ResultData.SettingValue.ToString();
            }
        }

        public string ErrorValue
        {
            get
            {
                return GetErrorValue(ResultData);
            }
        }

        public VerificationResults Result
        {
            get
            {
                return ResultData.Result;
            }
        }

        public string LastTime
        {
            get
            {
                return GetLastTime(ResultData);
            }
        }

        /// <summary>
        /// Name is not re-announced, only the fields that an entry or a calculation can change.
        /// </summary>
        private void Refresh()
        {            
            RaisePropertyChanged("SettingValue");
            RaisePropertyChanged("MeasuredValue");
            RaisePropertyChanged("ErrorValue");
            RaisePropertyChanged("Result");
            RaisePropertyChanged("LastTime");
        }

        /// <summary>
        /// Blank and NA rows show an empty measurement; other rows show the stored number with two
        /// decimals.
        /// </summary>
        private string GetMeasureValue(AnalogOutputItemResult result)
        {
            if (result.Result == VerificationResults.Blank)
            {
                return string.Empty;
            }
            else if (result.Result == VerificationResults.NA)
            {
                return string.Empty;
            }
            else if (result.MeasuredValue.HasValue)
            {
                return result.MeasuredValue.Value.ToString("F2");
            }
            else
            {
                return string.Empty;
            }
        }

        private string GetErrorValue(AnalogOutputItemResult result)
        {
            if (result.Result == VerificationResults.Blank)
            {
                return string.Empty;
            }
            else if (result.Result == VerificationResults.NA)
            {
                return Resources.Resources.Label_Result_NA;
            }
            else
            {
                // Non-negative differences get a plus sign: 0.8 shows as "+0.80 Hz" and -0.5 as
                // "-0.50 Hz".
                return result.ErrorValue < 0 ? result.ErrorValue.ToString("F2") + " Hz" : "+" + result.ErrorValue.ToString("F2") + " Hz";
            }
        }

        /// <summary>
        /// Only Blank hides the time; NA rows still show it.
        /// </summary>
        private string GetLastTime(AnalogOutputItemResult result)
        {
            if (result.Result == VerificationResults.Blank)
            {
                return string.Empty;
            }
            else
            {
                return result.LastTime.ToString();
            }
        }
    }
}
