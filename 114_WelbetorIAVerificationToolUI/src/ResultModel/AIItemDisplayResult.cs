/*
 * Wraps one AnalogInputItemResult as a bindable row that turns typed text into numbers and a
 * pass/fail verdict. The InputValue and MeasuredValue texts are filled lazily from ResultData on
 * first read. Their setters parse the new text, write the number back into ResultData, record or
 * clear a data error, and run CalculateResult, which sets ErrorValue, Result and LastTime in
 * ResultData. The read-only properties are recomputed from ResultData on every read, so Refresh
 * only needs to raise change notifications for them.
 */
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.VerificationTool.UI.ResultModel
{
    using System;
    using WPF.Toolkit.MVVM;

    public class AIItemDisplayResult : DataErrorInfoObject
    {
        /// <summary>
        /// Cached display texts: null means "not yet read", and the getters then fill them from
        /// ResultData.
        /// </summary>
        private string inputValue;
        private string measuredValue;
        public AnalogInputItemResult ResultData { get; set; }

        public string InputValue
        {
            get
            {
                if (this.inputValue == null)
                {
                    // Result Unknown gives an empty text and Off gives the not-applicable label;
                    // otherwise the setting value is shown with three decimals.
                    this.inputValue = this.GetSettingValue(this.ResultData);
                }

                return this.inputValue;
            }

            // Parses the new text and updates ResultData. Empty text clears the error and sets
            // Result to Unknown. Text that does not parse adds an input error and also sets Result
            // to Unknown. The new text is stored in every case, and the change notification is
            // always raised at the end.
            set
            {
                double oldValue = 0.0f;
                // This reads the backing field, not the property, so if the getter has never run,
                // or the old text was empty or not a number, the else branch below accepts any
                // number that parses.
                if (double.TryParse(this.inputValue, out oldValue))
                {
                    // The old text is rounded to three decimals to match the F3 display before it
                    // is compared.
                    double roundOldValue = Math.Round(oldValue, 3, MidpointRounding.AwayFromZero);
                    oldValue = roundOldValue;
                    this.inputValue = value;

                    if (!string.IsNullOrEmpty(this.inputValue))
                    {
                        double newValue = 0.0f;
                        if (double.TryParse(value, out newValue))
                        {
                            // A change smaller than 0.0005 is treated as display rounding and is
                            // ignored. For example, old "12.000" and new "12.0004" leave
                            // ResultData and the verdict untouched, while new "12.001" (gap 0.001)
                            // updates them.
                            double gab = Math.Abs(oldValue - newValue);
                            gab = Math.Round(gab, 5);
                            //精度的偏差，不做修改，忽略
                            if (gab >= 0.0005)
                            {
                                this.ResultData.SettingValue = (float)newValue;
                                this.RemoveDataError("InputValue");
                                this.CalculateResult();
                                this.Refresh();
                            }
                        }
                        else
                        {
                            this.AddDataError("InputValue", Welbetor.IA.VerificationTool.Resources.Resources.Message_Input_Error);
                            this.ResultData.Result = VerificationResults.Unknown;
                            this.Refresh();
                        }
                    }
                    else
                    {
                        this.RemoveDataError("InputValue");
                        this.ResultData.Result = VerificationResults.Unknown;
                        this.Refresh();
                    }
                }
                else
                {
                    this.inputValue = value;
                    if (!string.IsNullOrEmpty(this.inputValue))
                    {
                        double newValue = 0.0f;
                        if (double.TryParse(value, out newValue))
                        {
                            this.ResultData.SettingValue = (float)newValue;
                            this.RemoveDataError("InputValue");
                            this.CalculateResult();
                            this.Refresh();
                        }
                        else
                        {
                            this.AddDataError("InputValue", Welbetor.IA.VerificationTool.Resources.Resources.Message_Input_Error);
                            this.ResultData.Result = VerificationResults.Unknown;
                            this.Refresh();
                        }
                    }
                    else
                    {
                        this.RemoveDataError("InputValue");
                        this.ResultData.Result = VerificationResults.Unknown;
                        this.Refresh();
                    }
                }

                this.RaisePropertyChanged("InputValue");
            }
        }

        public string MeasuredValue
        {
            get
            {
                if (this.measuredValue == null)
                {
                    this.measuredValue = this.GetMeasureValue(this.ResultData);
                }

                return this.measuredValue;
            }

            // Follows the same rules as the InputValue setter, applied to ResultData.MeasuredValue
            // and the "MeasuredValue" error key.
            set
            {
                double oldValue = 0.0f;
                if (double.TryParse(this.measuredValue, out oldValue))
                {
                    double roundOldValue = Math.Round(oldValue, 3, MidpointRounding.AwayFromZero);
                    oldValue = roundOldValue;
                    this.measuredValue = value;

                    if (!string.IsNullOrEmpty(this.measuredValue))
                    {
                        double newValue = 0.0f;
                        if (double.TryParse(value, out newValue))
                        {
                            double gab = Math.Abs(oldValue - newValue);
                            gab = Math.Round(gab, 5);
                            //精度的偏差，不做修改，忽略
                            if (gab >= 0.0005)
                            {
                                this.ResultData.MeasuredValue = (float)newValue;
                                this.RemoveDataError("MeasuredValue");
                                this.CalculateResult();
                                this.Refresh();
                            }
                        }
                        else
                        {
                            this.AddDataError("MeasuredValue", Welbetor.IA.VerificationTool.Resources.Resources.Message_Input_Error);
                            this.ResultData.Result = VerificationResults.Unknown;
                            this.Refresh();
                        }
                    }
                    else
                    {
                        this.RemoveDataError("MeasuredValue");
                        this.ResultData.Result = VerificationResults.Unknown;
                        this.Refresh();
                    }
                }
                else
                {
                    this.measuredValue = value;

                    if (!string.IsNullOrEmpty(this.measuredValue))
                    {
                        double newValue = 0.0f;
                        if (double.TryParse(value, out newValue))
                        {
                            this.ResultData.MeasuredValue = (float)newValue;
                            this.RemoveDataError("MeasuredValue");
                            this.CalculateResult();
                            this.Refresh();
                        }
                        else
                        {
                            this.AddDataError("MeasuredValue", Welbetor.IA.VerificationTool.Resources.Resources.Message_Input_Error);
                            this.ResultData.Result = VerificationResults.Unknown;
                            this.Refresh();
                        }
                    }
                    else
                    {
                        this.RemoveDataError("MeasuredValue");
                        this.ResultData.Result = VerificationResults.Unknown;
                        this.Refresh();
                    }
                }

                this.RaisePropertyChanged("MeasuredValue");
            }
        }

        /// <summary>
        /// Runs only when both texts parse as numbers; reading the properties here may lazily fill
        /// them from ResultData.
        /// </summary>
        private void CalculateResult()
        {
            double parsedValue = 0.0f;
            // Both texts are parsed only to check that they are numbers; the calculation itself
            // uses the float values already stored in ResultData.
            if (double.TryParse(this.InputValue, out parsedValue) && double.TryParse(this.MeasuredValue, out parsedValue))
            {
                // Error in percent: (measured - setting) / 16 * 100. For example, setting 4.0 and
                // measured 4.5 give 3.125 and Fail, while measured 4.125 gives about 0.78 and
                // Pass.
                double gab = (this.ResultData.MeasuredValue - this.ResultData.SettingValue) / 16.0f * 100.0f;
                // The error is rounded by formatting it to three decimals and parsing it back, so
                // the stored ErrorValue and the pass test both use the rounded number.
                string gabString = gab.ToString("F3");
                double gabResult = double.Parse(gabString);
                this.ResultData.ErrorValue = (float)gabResult;

                // The limit includes its bounds, so an error of exactly plus or minus 1 still
                // passes.
                if (Math.Abs(gabResult) <= 1f)
                {
                    this.ResultData.Result = VerificationResults.Pass;
                }
                else
                {
                    this.ResultData.Result = VerificationResults.Fail;
                }

                // The timestamp is updated only when a verdict was calculated; the Unknown paths
                // in the setters leave it as it was.
                this.ResultData.LastTime = DateTime.Now;
            }
        }

        public string Name
        {
            get
            {
                return this.ResultData.Name;
            }
        }

        public string ErrorValue
        {
            get
            {
                // Recomputed on every read: empty for Unknown, the unknown-result label for Off,
                // and otherwise two decimals, although the stored value is rounded to three.
                return this.GetErrorValue(this.ResultData);
            }
        }

        public VerificationResults Result
        {
            get
            {
                return this.ResultData.Result;
            }
        }

        public string LastTime
        {
            get
            {
                return this.GetLastTime(this.ResultData);
            }
        }

        /// <summary>
        /// Only the derived read-only properties are notified here; the two editable texts raise
        /// their own notification at the end of their setters.
        /// </summary>
        private void Refresh()
        {
            this.RaisePropertyChanged("Name");
            this.RaisePropertyChanged("ErrorValue");
            this.RaisePropertyChanged("Result");
            this.RaisePropertyChanged("LastTime");
        }

        private string GetName(AnalogInputItemResult result)
        {
            if (result.Result == VerificationResults.Unknown)
            {
                return string.Empty;
            }

            if (result.Result == VerificationResults.Off)
            {
                return Welbetor.IA.VerificationTool.Resources.Resources.Label_Result_NA;
            }

            return result.Name.ToString();
        }

        private string GetSettingValue(AnalogInputItemResult result)
        {
            if (result.Result == VerificationResults.Unknown)
            {
                return string.Empty;
            }

            if (result.Result == VerificationResults.Off)
            {
                return Welbetor.IA.VerificationTool.Resources.Resources.Label_Result_NA;
            }

            return result.SettingValue.ToString("F3");
        }

        private string GetMeasureValue(AnalogInputItemResult result)
        {
            if (result.Result == VerificationResults.Unknown)
            {
                return string.Empty;
            }

            if (result.Result == VerificationResults.Off)
            {
                return Welbetor.IA.VerificationTool.Resources.Resources.Label_Result_NA;
            }

            return result.MeasuredValue.ToString("F3");
        }

        private string GetErrorValue(AnalogInputItemResult result)
        {
            if (result.Result == VerificationResults.Unknown)
            {
                return string.Empty;
            }

            if (result.Result == VerificationResults.Off)
            {
                return Welbetor.IA.VerificationTool.Resources.Resources.Label_Result_Unknown;
            }

            return result.ErrorValue.ToString("F2");
        }

        private string GetLastTime(AnalogInputItemResult result)
        {
            if (result.Result == VerificationResults.Unknown)
            {
                return string.Empty;
            }

            // Unknown gives an empty text; every other result, including Off, shows the stored
            // timestamp in default format.
            return result.LastTime.ToString();
        }
    }
}
