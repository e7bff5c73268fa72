/*
 * Wraps an analog-output verification record for data binding. It shows the record's fields as
 * display strings and turns a typed-in measured value into an error percentage and a pass/fail
 * verdict. Most reads go straight to ResultData, but the MeasuredValue text is cached in a field
 * after its first read. Setting MeasuredValue parses the text and writes the number into
 * ResultData. It then recalculates error, verdict and timestamp and raises change notifications
 * for the bound columns. ResultData must be assigned before any property is used, because every
 * getter dereferences it.
 */
using System;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.VerificationTool.UI.ResultModel
{
    public class AOVerificationDisplayResult : DataErrorInfoObject
    {
        #region Properties
        public AnalogOutputItemResult ResultData { get; set; }

        public string Name
        {
            get { return ResultData.Name; }
        }

        public string SettingValue
        {
            get { return ResultData.SettingValue.ToString(); }
        }


        /// <summary>
        /// Cached display text. It is null until the getter first fills it from ResultData; after
        /// that, the setter replaces it with whatever the user typed.
        /// </summary>
        private string measuredValue;
        public string MeasuredValue
        {
            get
            {
                if (measuredValue == null) 
                {
                    measuredValue = GetMeasureValue(ResultData); 
                    
                }

                return measuredValue; 
            }

            set
            {
                double v = 0;
                // The previous text is parsed before it is replaced, so the new entry can be
                // compared against it. If the old text was not numeric, such as empty or the NA
                // label, the else branch applies any parseable entry directly.
                if (double.TryParse(measuredValue, out v))
                {
                    double v1 = Math.Round(v, 3, MidpointRounding.AwayFromZero);
                    v = v1;
                    measuredValue = value;
                    if (!string.IsNullOrEmpty(measuredValue))
                    {
                        double v2 = 0;
                        if (double.TryParse(value, out v2))
                        {
                            double v3 = Math.Abs(v - v2);
                            v3 = Math.Round(v3, 5);
                            // A change is applied only if it differs by at least 0.0005 from the
                            // previous value rounded to three places. For example, changing 12.000
                            // to 12.0004 stores the new text but leaves ResultData, its verdict
                            // and any existing error as they were.
                            if (v3 >= 0.0005)
                            {
                                ResultData.MeasuredValue = (float)v2;
                                RemoveDataError("MeasuredValue");
                                CalculateResult();
                                Refresh();
                            }
                        }
                        else
                        {
                            // Unparseable text stays displayed but raises a validation error and
                            // resets the verdict to NotVerify, which blanks ErrorValue and
                            // LastTime.
                            AddDataError("MeasuredValue", Resources.Resources.Message_Input_Error);
                            ResultData.Result = VerificationResults.NotVerify;
                            Refresh();
                        }
                    }
                    else
                    {
                        RemoveDataError("MeasuredValue");
                        ResultData.Result = VerificationResults.NotVerify;
                        Refresh();
                    }
                }
                else
                {
                    measuredValue = value;
                    if (!string.IsNullOrEmpty(measuredValue))
                    {
                        double v2 = 0;
                        if (double.TryParse(value, out v2))
                        {
                            ResultData.MeasuredValue = (float)v2;
                            RemoveDataError("MeasuredValue");
                            CalculateResult();
                            Refresh();

                        }
                        else
                        {
                            AddDataError("MeasuredValue", Resources.Resources.Message_Input_Error);
                            ResultData.Result = VerificationResults.NotVerify;
                            Refresh();
                        }
                    }
                    else
                    {
                        RemoveDataError("MeasuredValue");
                        ResultData.Result = VerificationResults.NotVerify;
                        Refresh();
                    }
                }
                // Refresh does not include MeasuredValue, so it is raised here on every path.
                RaisePropertyChanged("MeasuredValue");
            }
        }
        

        public string ErrorValue
        {
            get { return GetErrorValue(ResultData); }
        }


        public VerificationResults Result
        {
            get { return ResultData.Result; }
        }

        public string LastTime
        {
            get { return GetLastTime(ResultData); }
        }

        #endregion

        #region Private
        private void CalculateResult()
        {
            // The error is the deviation divided by 16 and scaled by 100, then rounded to three
            // places through an F3 string round-trip. For example, measured 12.1 against setting
            // 12.0 gives 0.625, a pass, while 12.2 gives 1.25, a fail.
            double v= (ResultData.MeasuredValue - ResultData.SettingValue) / 16.0*100.0;
            string sv =v.ToString("F3");
            double v1 = double.Parse(sv);
            ResultData.ErrorValue =(float)v1;
            // The limit is inclusive, so an error of exactly ±1.000 passes.
            if (Math.Abs(v1) <= 1.0f)
            {
                ResultData.Result = VerificationResults.Pass;
            }
            else
            {
                ResultData.Result = VerificationResults.Fail;
            }
            ResultData.LastTime = DateTime.Now;
        }

        private void Refresh()
        {
            RaisePropertyChanged("Name");
            RaisePropertyChanged("SettingValue");
            RaisePropertyChanged("ErrorValue");
            RaisePropertyChanged("Result");
            RaisePropertyChanged("LastTime");
        }

        private string GetMeasureValue(AnalogOutputItemResult result)
        {
            // NotVerify shows blank and NA shows a label. Any other result shows three places, the
            // same precision the setter compares at.
            if (result.Result == VerificationResults.NotVerify)
            {
                return string.Empty;
            }
            if (result.Result == VerificationResults.NA)
            {
                return Resources.Resources.Label_Result_NA;
            }
            return result.MeasuredValue.ToString("F3");
        }

        /// <summary>
        /// An NA item shows the unknown label here rather than the NA label. Other results show two
        /// places, although CalculateResult stores three.
        /// </summary>
        private string GetErrorValue(AnalogOutputItemResult result)
        {
            if (result.Result == VerificationResults.NotVerify)
            {
                return string.Empty;
            }
            if (result.Result==VerificationResults.NA)
            {
                return Resources.Resources.Label_Result_Unknown;
            }
            return result.ErrorValue.ToString("F2");
        }


        private string GetLastTime(AnalogOutputItemResult result)
        {
            if (result.Result == VerificationResults.NotVerify)
            {
                return string.Empty;
            }
            return result.LastTime.ToString();
        }
        #endregion
    }
}
