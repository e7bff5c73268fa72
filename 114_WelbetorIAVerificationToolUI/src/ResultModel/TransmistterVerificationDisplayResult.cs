/*
 * Presents one analog output check as an editable, bindable row. The user types a span and a
 * measured value as text, and valid numbers are written into ResultData. The percent error and
 * Ok/Ng verdict are then recomputed, and change notifications go out for the shown columns. The
 * two text properties cache a first value derived from SpanValue or ResultData, and afterwards
 * hold whatever the user typed. ResultData must be assigned before any property that reads it is
 * used.
 */
using System;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.VerificationTool.UI.ResultModel
{
    public class TransmistterVerificationDisplayResult : DataErrorInfoObject
    {
        private string strSpanValue;
        private string measuredValue;

        /// <summary>
        /// The record that edits are written into and that every read-only column is formatted
        /// from.
        /// </summary>
        public AnalogOutputItemResult ResultData { get; set; }

        /// <summary>
        /// Full-scale span. SettingValue is multiplied by SpanValue / 100, so it acts as a
        /// percentage of this span.
        /// </summary>
        public float SpanValue { get; set; }

        public string StrSpanValue
        {
            get
            {
                // Filled once from SpanValue, so later direct assignments to SpanValue do not
                // refresh this cached text.
                if (strSpanValue == null)
                {
                    strSpanValue = SpanValue.ToString();
                }
                return strSpanValue;
            }
            set
            {
                strSpanValue = value;
                double result = 0;
                // Text that does not parse is still kept and shown, but SpanValue stays unchanged
                // and no data error is raised, unlike in MeasuredValue.
                if (double.TryParse(value, out result))
                {
                    SpanValue = (float)result;
                    this.CalculateResult();
                    this.Refresh();
                }
                this.RaisePropertyChanged("StrSpanValue");
            }
        }

        public string MeasuredValue
        {
            get
            {
                if (measuredValue == null)
                {
                    // Cached from ResultData: empty when the result is None, the NA label when it
                    // is NA, otherwise the stored value with four decimals.
                    measuredValue = this.GetMeasureValue(ResultData);
                }
                return measuredValue;
            }
            set
            {
                double valPrev = 0;
                // The branch depends on whether the previous text was numeric, and only then is a
                // change threshold applied. Retyping the same value, such as "2.50000" over
                // "2.5000", therefore does not recompute the result or restamp LastTime.
                if (double.TryParse(measuredValue, out valPrev))
                {
                    double temp;
                    // Rounded to four decimals to match the F4 text that the getter builds from
                    // ResultData.
                    temp = Math.Round(valPrev, 4, MidpointRounding.AwayFromZero);
                    valPrev = temp;
                    measuredValue = value;
                    if (!string.IsNullOrEmpty(measuredValue))
                    {
                        double valNew = 0;
                        if (double.TryParse(value, out valNew))
                        {
                            var dopValue = Math.Abs(valPrev - valNew);
                            dopValue = Math.Round(dopValue, 6);
                            // Example: previous 4.0000 and new 4.0001 differ by 0.0001, which
                            // passes and updates ResultData. New 4.00002 differs by 0.00002, so
                            // only the text changes.
                            if (dopValue >= 5e-05)
                            {
                                ResultData.MeasuredValue = (float)valNew;
                                this.RemoveDataError("MeasuredValue");
                                this.CalculateResult();
                                this.Refresh();
                            }
                        }
                        else
                        {
                            // Non-numeric text is kept for display with a data error.
                            // ResultData.MeasuredValue keeps its old value, and the None result
                            // blanks ErrorValue and LastTime.
                            this.AddDataError("MeasuredValue", "Please input a float value.");
                            ResultData.Result = VerificationResults.None;
                            this.Refresh();
                        }
                    }
                    else
                    {
                        // Clearing the field is not an error; it only resets the verdict to None.
                        this.RemoveDataError("MeasuredValue");
                        ResultData.Result = VerificationResults.None;
                        this.Refresh();
                    }
                }
                else
                {
                    // The previous text was empty, the NA label or invalid, so any numeric entry
                    // is accepted with no change threshold.
                    measuredValue = value;
                    if (!string.IsNullOrEmpty(measuredValue))
                    {
                        double valNew = 0;
                        if (double.TryParse(value, out valNew))
                        {
                            ResultData.MeasuredValue = (float)valNew;
                            this.RemoveDataError("MeasuredValue");
                            this.CalculateResult();
                            this.Refresh();
                        }
                        else
                        {
                            this.AddDataError("MeasuredValue", "Please input a float value.");
                            ResultData.Result = VerificationResults.None;
                            this.Refresh();
                        }
                    }
                    else
                    {
                        this.RemoveDataError("MeasuredValue");
                        ResultData.Result = VerificationResults.None;
                        this.Refresh();
                    }
                }
                this.RaisePropertyChanged("MeasuredValue");
            }
        }

        private void CalculateResult()
        {
            double measuredCheck;
            // Checks the text rather than ResultData, so nothing is recomputed while the field
            // holds non-numeric text.
            if (double.TryParse(this.MeasuredValue, out measuredCheck))
            {
                double result = 0;
                // The expected output is SettingValue * SpanValue / 100. At a setting of zero it
                // is zero, so the error is taken as a percent of span instead. Example: span 20
                // and setting 50 give expected 10, and measured 10.1 gives 1.0, which is Ok. Span
                // 20, setting 0 and measured 0.3 give 1.5, which is Ng.
                if (ResultData.SettingValue == 0)
                {
                    result = ((double)ResultData.MeasuredValue - (double)ResultData.SettingValue * SpanValue / 100) / SpanValue * 100;
                }
                else
                {
                    result = ((double)ResultData.MeasuredValue - (double)ResultData.SettingValue * SpanValue / 100) / ((double)ResultData.SettingValue * SpanValue / 100) * 100;
                }
                // Rounded to three decimals through text, so the stored ErrorValue and the verdict
                // below use the same value.
                string strError = result.ToString("F3");
                double dError = double.Parse(strError);
                ResultData.ErrorValue = (float)dError;

                // The tolerance is plus or minus 1 percent, inclusive.
                if (Math.Abs(dError) <= 1)
                {
                    ResultData.Result = VerificationResults.Ok;
                }
                else
                {
                    ResultData.Result = VerificationResults.Ng;
                }
                ResultData.LastTime = DateTime.Now;
            }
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
                return this.GetSettingValue(ResultData);
            }
        }

        public string ErrorValue
        {
            get
            {
                return this.GetErrorValue(ResultData);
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
                return this.GetLastTime(ResultData);
            }
        }

        /// <summary>
        /// Raises only the derived columns, because MeasuredValue and StrSpanValue are raised by
        /// their own setters.
        /// </summary>
        private void Refresh()
        {
            this.RaisePropertyChanged("Name");
            this.RaisePropertyChanged("SettingValue");
            this.RaisePropertyChanged("ErrorValue");
            this.RaisePropertyChanged("Result");
            this.RaisePropertyChanged("LastTime");
        }

        private string GetSettingValue(AnalogOutputItemResult result)
        {
            // Shows the expected output; for example, setting 50 and span 20 give "10.0000".
            return (result.SettingValue * SpanValue / 100).ToString("F4");
        }

        private string GetMeasureValue(AnalogOutputItemResult result)
        {
            if (result.Result == VerificationResults.None)
            {
                return string.Empty;
            }
            else if (result.Result == VerificationResults.NA)
            {
                return Resources.Resources.Label_Result_NA;
            }
            return result.MeasuredValue.ToString("F4");
        }

        private string GetErrorValue(AnalogOutputItemResult result)
        {
            if (result.Result == VerificationResults.None)
            {
                return string.Empty;
            }
            else if (result.Result == VerificationResults.NA)
            {
                return Resources.Resources.Label_Result_Unknown;
            }

            // Shown with two decimals, although CalculateResult stores three.
            return result.ErrorValue.ToString("F2");
        }

        private string GetLastTime(AnalogOutputItemResult result)
        {
            if (result.Result == VerificationResults.None)
            {
                return string.Empty;
            }
            return result.LastTime.ToString();
        }
    }
}
