/*
 * Wraps an insulation-resistance verification record for data binding. It turns a typed value into
 * a pass/fail verdict against a minimum that depends on the resistance type. The open-loop and NA
 * flags on ResultData take priority over any number and clear pending input errors. The
 * MeasuredValue text is regenerated from ResultData on every read. The setter compares new input
 * with that last shown text before writing the number back, recalculating and notifying bound
 * properties. ResultData must be set before binding.
 */
using System;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.VerificationTool.UI.ResultModel
{
    public class InsResistanceItemdisplayResult : DataErrorInfoObject
    {
        #region Properties

        public InsResistanceItemResult ResultData { get; set; }
        /// <summary>
        /// These flags are separate from ResultData's IsOpenLoop and IsNA; the getter and
        /// GetMeasureValue consult only ResultData's.
        /// </summary>
        public bool IsOpenLoop { get; set; }
        public bool IsNA { get; set; }
        private string name;
        public string Name 
        {
            get { return name; }
            set { name = value; }
        }

        private string measuredValue;
        public string MeasuredValue
        {
            get
            {
                if (ResultData.IsOpenLoop)
                {
                    RemoveDataError("MeasuredValue");
                    return Resources.Resources.Label_OpenLoop;
                }
                if (ResultData.IsNA)
                {
                    RemoveDataError("MeasuredValue");
                    return Resources.Resources.Label_Result_NA;
                }
                // The field is overwritten on every read, so the setter always compares against
                // whatever text was last displayed.
                measuredValue = GetMeasureValue(ResultData);
                return measuredValue;
            }


            set
            {

                double v = 0;
                // The previous text is parsed before it is replaced. If it was not numeric, such
                // as empty or the open-loop label, the else branch applies any parseable entry
                // directly.
                if (double.TryParse(measuredValue, out v))
                {
                    double v1 = Math.Round(v, 2, MidpointRounding.AwayFromZero);
                    v = v1;
                    measuredValue = value;

                    if (!string.IsNullOrEmpty(measuredValue))
                    {
                        double v2 = 0;
                        if (double.TryParse(value, out v2))
                        {
                            double v3 = Math.Abs(v - v2);
                            v3 = Math.Round(v3, 4);
                            // Changes under 0.005 from the previous value rounded to two places
                            // are ignored. For example, 150.00 to 150.004 leaves ResultData, its
                            // verdict and any existing error unchanged.
                            if (v3 >= 0.005)
                            {
                                ResultData.MeasuredValue = (float)v2;
                                CalculateResult(v2);
                                RemoveDataError("MeasuredValue");
                                Refresh();
                            }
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
                else
                {
                    measuredValue = value;

                    if (!string.IsNullOrEmpty(measuredValue))
                    {
                        double v2 = 0;
                        if (double.TryParse(value, out v2))
                        {
                            ResultData.MeasuredValue = (float)v2;
                            CalculateResult(v2);
                            RemoveDataError("MeasuredValue");
                            Refresh();

                        }
                        else
                        {
                            // Unparseable text stays displayed with a validation error, and the
                            // item reverts to NotVerify, which blanks LastTime.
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
                // Refresh already raises MeasuredValue, so on most paths this notifies a second
                // time. When a small change is ignored, this is the only notification.
                RaisePropertyChanged("MeasuredValue");



            }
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

        private void CalculateResult(double measureValue)
        {
            // The value is rounded to three places through an F3 string round-trip before
            // comparison. So 99.9996 becomes 100.000 and passes an Input or Output check, while
            // 99.9994 becomes 99.999 and fails.
            string sv = measureValue.ToString("F3");
            double v1 = double.Parse(sv);
            // NF items need at least 1.0 and Input or Output items at least 100.0, both inclusive.
            // Any other type leaves Result and LastTime unchanged.
            if (ResultData.Type == ResistanceTypes.NF)
            {
                if (v1 >= 1.0f)
                {
                    ResultData.Result = VerificationResults.Pass;
                }
                else
                {
                    ResultData.Result = VerificationResults.Fail;
                }
                ResultData.LastTime = DateTime.Now;
            }
            else if (ResultData.Type == ResistanceTypes.Input || ResultData.Type == ResistanceTypes.Output)
            {
                if (v1 >= 100.0f)
                {
                    ResultData.Result = VerificationResults.Pass;
                }
                else
                {
                    ResultData.Result = VerificationResults.Fail;
                }
                ResultData.LastTime = DateTime.Now;
            }
        }

        private void Refresh()
        {
            RaisePropertyChanged("MeasuredValue");
            RaisePropertyChanged("Result");
            RaisePropertyChanged("LastTime");
        }

        /// <summary>
        /// This repeats the open-loop and NA flag checks, so it returns the same labels when called
        /// on its own. Otherwise NotVerify shows blank, an NA result shows the NA label, and
        /// anything else shows two places, the precision the setter compares at.
        /// </summary>
        private string GetMeasureValue(InsResistanceItemResult result)
        {
            if (result.IsOpenLoop)
            {
                RemoveDataError("MeasuredValue");
                return Resources.Resources.Label_OpenLoop;
            }
            if (result.IsNA)
            {
                RemoveDataError("MeasuredValue");
                return Resources.Resources.Label_Result_NA;
            }
            if (result.Result == VerificationResults.NotVerify)
            {
                return string.Empty;
            }
            if (result.Result == VerificationResults.NA)
            {
                return Resources.Resources.Label_Result_NA;
            }
            return result.MeasuredValue.ToString("F2");
        }


        /// <summary>
        /// Only the NotVerify result blanks the time; the open-loop and NA flags are not checked
        /// here.
        /// </summary>
        private string GetLastTime(InsResistanceItemResult result)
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
