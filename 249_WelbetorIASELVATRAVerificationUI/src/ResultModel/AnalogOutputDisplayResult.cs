/*
 * Backs one analog-output check row: it turns a typed measurement into a percent error against the
 * expected output and gives a passed, failed or NA verdict. The VFResult's voltmeter/ammeter
 * setting decides how the expected value is derived; for an ammeter the setting is scaled by
 * LoadResistanceValue / 1000. The MeasuredValue setter parses text into ResultData, and
 * CalculateResult writes error and verdict there. The read-only properties format ResultData back
 * into text, and Refresh tells bindings to reread them. ResultData must be assigned before any
 * property that reads it.
 */
using System;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.SELVATRA.Verification.Resources;

namespace Welbetor.IA.SELVATRA.Verification.UI.ResultModel
{
    public class AnalogOutputDisplayResult : DataErrorInfoObject
    {
        private string expectedValue;
        private string measuredValue = null;
        /// <summary>
        /// Defaults to 500. It scales both the ammeter expected value and the ammeter error span.
        /// </summary>
        private int loadResistanceValue = 500;
        private VFResult vFResult;

        public AnalogOutputDisplayResult(VFResult result)
        {
            this.vFResult = result;
        }

        public AnalogOutputItemResult ResultData { get; set; }

        public int LoadResistanceValue
        {
            get
            {
                return loadResistanceValue;
            }
            set
            {
                loadResistanceValue = value;
            }
        }
        /// <summary>
        /// Computed on first read and cached. Later changes to LoadResistanceValue or the setting
        /// type do not change the returned text. A type that is neither voltmeter nor ammeter
        /// caches an empty string.
        /// </summary>
        public string ExpectedValue
        {
            get
            {
                if (expectedValue == null)
                {
                    expectedValue = GetExpectedValue(ResultData);
                }
                return expectedValue;
            }
        }
        /// <summary>
        /// Besides returning text with three decimals, this writes the numeric expectation into
        /// ResultData.ExpectValue. Ammeter example: setting 12 with load 500 gives 12 × 500 / 1000
        /// = 6, shown as "6.000".
        /// </summary>
        private string GetExpectedValue(AnalogOutputItemResult resultData)
        {
            if (VFResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
            {
                double expectedValue = resultData.SettingValue;
                this.ResultData.ExpectValue = expectedValue;
                return expectedValue.ToString("F3");
            }
            if (VFResult.SelectedVASetting == EnumAnalogOutputType.Ammeter)
            {
                double expectedValue = ((double)resultData.SettingValue * (double)LoadResistanceValue / 1000);
                this.ResultData.ExpectValue = expectedValue;
                return expectedValue.ToString("F3");
            }
            return string.Empty;
        }

        public string MeasuredValue
        {
            get
            {
                // The text is filled from ResultData only while the cache is null. After the
                // setter runs, the typed text is returned as entered.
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

        public VFResult VFResult
        {
            get { return vFResult; }
        }

        /// <summary>
        /// Run after MeasuredValue is set. It writes ErrorValue, Result, LastTime and PreviousValue
        /// into ResultData and then notifies bindings.
        /// </summary>
        public void CalculateResult()
        {
            // This tests the display text and ResultData.MeasuredValue. Text that failed to parse
            // leaves no stored number, so the check is marked NA.
            if (!string.IsNullOrEmpty(MeasuredValue) && this.ResultData.MeasuredValue.HasValue)
            {
                double errorValue = 0;
                if (VFResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    // Voltmeter error is a percentage of a fixed span of 16. Measured 12.1 against
                    // setting 12 gives 0.1 / 16 × 100 = 0.625.
                    errorValue = (this.ResultData.MeasuredValue.Value - this.ResultData.SettingValue) / 16 * 100;
                    this.ResultData.SelectedType = EnumAnalogOutputType.Voltmeter;
                }
                else if (VFResult.SelectedVASetting == EnumAnalogOutputType.Ammeter)
                {
                    double expectedValue = ((double)this.ResultData.SettingValue * (double)LoadResistanceValue / 1000);
                    // Ammeter span is 16 × load / 1000, so load 500 gives a span of 8. Measured
                    // 6.05 against expected 6 gives 0.05 / 8 × 100 = 0.625.
                    errorValue = (this.ResultData.MeasuredValue.Value - expectedValue) / (16.0 * LoadResistanceValue / 1000.0) * 100;
                    this.ResultData.SelectedType = EnumAnalogOutputType.Ammeter;
                }
                // The error is rounded to three decimals by formatting it and parsing it back in
                // the current culture. The ±1.0 limit is inclusive, so 1.0 passes and 1.001 fails.
                // If the setting is neither type, errorValue stays 0 and the row passes.
                double doError = double.Parse(errorValue.ToString("F3"));
                this.ResultData.ErrorValue = doError;
                if (Math.Abs(doError) <= 1.0)
                {
                    this.ResultData.Result = VerificationResults.Passed;
                }
                else
                {
                    this.ResultData.Result = VerificationResults.Failed;
                }
            }
            else
            {
                this.ResultData.Result = VerificationResults.NA;
            }

            // The time stamp and previous value are updated for every outcome, NA included.
            this.ResultData.LastTime = DateTime.Now;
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

        private void Refresh()
        {
            RaisePropertyChanged("Name");
            RaisePropertyChanged("MeasuredValue");
            RaisePropertyChanged("SettingValue");
            RaisePropertyChanged("ErrorValue");
            RaisePropertyChanged("Result");
            RaisePropertyChanged("LastTime");
        }

        /// <summary>
        /// Blank and NA rows show no measurement, even when ResultData holds one.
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
                return result.MeasuredValue.Value.ToString("F3");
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
                // Non-negative errors get an explicit plus sign: 0.5 shows as "+0.50 %", -1.2 as
                // "-1.20 %" and zero as "+0.00 %".
                return result.ErrorValue < 0 ? result.ErrorValue.ToString("F2") + " %" : "+" + result.ErrorValue.ToString("F2") + " %";
            }
        }

        /// <summary>
        /// NA rows still show their time; only Blank hides it.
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
