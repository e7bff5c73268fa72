using System;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.SELVATRA.Verification.Datatypes;

namespace Welbetor.IA.SELVATRA.Verification.UI.ResultModel
{
    /// <summary>
    /// The analog input check as shown: the value the user applies to the input (InputValue), the
    /// average value the device measured and the error against a 16 mA span (4 to 20 mA); within
    /// 1 % the check is Normal.
    /// </summary>
    public class AnalogInputDisplayResult : DataErrorInfoObject
    {
        private string inputValue;

        public AnalogInputItemResult ResultData { get; set; }

        /// <summary>
        /// The applied input value as typed; a number sets ResultData.SettingValue, an empty text
        /// clears it.
        /// </summary>
        public string InputValue
        {
            get
            {
                if (inputValue == null && ResultData != null && ResultData.SettingValue.HasValue)
                {
                    inputValue = ResultData.SettingValue.Value.ToString("F3");
                }
                return inputValue;
            }
            set
            {
                inputValue = value;
                if (string.IsNullOrEmpty(value))
                {
                    ResultData.SettingValue = null;
                    RemoveDataError("InputValue");
                }
                else
                {
                    double setting;
                    if (double.TryParse(value, out setting))
                    {
                        ResultData.SettingValue = setting;
                        RemoveDataError("InputValue");
                    }
                    else
                    {
                        AddDataError("InputValue", Resources.Resources.Message_Input_Error);
                    }
                }
                RaisePropertyChanged("InputValue");
            }
        }

        /// <summary>
        /// Computes the error from the setting and the measured value; without a setting the check
        /// is NA.
        /// </summary>
        public void CalculateResult()
        {
            if (ResultData.SettingValue.HasValue)
            {
                // Rounded to three decimals through text before the limit test, as the analog
                // output check does.
                double errorValue = (ResultData.MeasuredValue - ResultData.SettingValue.Value) / 16 * 100;
                double doError = double.Parse(errorValue.ToString("F3"));
                ResultData.ErrorValue = doError;
                ResultData.Result = Math.Abs(doError) <= 1.0 ? VerificationResults.Passed : VerificationResults.Failed;
            }
            else
            {
                ResultData.Result = VerificationResults.NA;
            }

            ResultData.LastTime = DateTime.Now;
            ResultData.PreviousValue = ResultData.SettingValue;
            RaisePropertyChanged("Result");
            RaisePropertyChanged("ErrorValue");
        }

        public VerificationResults Result
        {
            get { return ResultData.Result; }
        }

        /// <summary>
        /// The error in percent with its sign, or NA.
        /// </summary>
        public string ErrorValue
        {
            get
            {
                if (ResultData.Result == VerificationResults.NA)
                {
                    return Resources.Resources.Label_Result_NA;
                }
                return ResultData.ErrorValue < 0 ? ResultData.ErrorValue.ToString("F2") + " %" : "+" + ResultData.ErrorValue.ToString("F2") + " %";
            }
        }
    }
}
