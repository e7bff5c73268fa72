/*
 * Backs one pulse-output verification row. The user types a measured value either per second or
 * per minute, and each setter parses it and writes the per-second float into the shared
 * AnalogOutputItemResult. It then fills the other text box by a factor of 60 and recomputes the
 * error against the chosen setting value. Both text boxes are cached in string fields that the
 * getters fill lazily from ResultData, so ResultData must be assigned before any getter runs. Bad
 * input flags a data error and marks the result Empty, blank input clears the errors and marks it
 * Empty, and Refresh then raises change notices for the read-only properties derived from
 * ResultData.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.WPF.Toolkit.MVVM;


namespace Welbetor.IA.VerificationTool.UI.ResultModel
{
    /// <summary>
    /// Modify the MeasuredValue/MeasuredValueCPM logic for PO verify.
    /// When the MeasuredValue is C, MeasuredValueCPM should be 60C.
    /// When the MeasuredValueCPM is C, MeasuredValue should be C/60.
    /// The COM data can only be a float value, so when you input strings.. please convert them to float.
    /// </summary>
    public class POSettingValueItem
    {
        /// <summary>
        /// Pairs a display name with the setting value it stands for; the CurrentItem setter copies
        /// both into ResultData.
        /// </summary>
        public POSettingValueItem(string name,int value)
        {
            Name = name;
            Value = value;
        }
        public string Name { get; set; }
        public int Value { get; set; }
    }
    public class POVerificationDisplayResult : DataErrorInfoObject
    {
        /// <summary>
        /// Cached text of the per-second box. Null means it has not been read yet, so the getter
        /// rebuilds it from ResultData. The setters keep the text as typed, even when it does not
        /// parse.
        /// </summary>
        private string measuredValue;
        /// <summary>
        /// Cached text of the per-minute box; both setters keep it at 60 times the per-second value
        /// or blank it.
        /// </summary>
        private string measuredValueCPM;
        /// <summary>
        /// Shared result record that every read and write goes through; nearly every member
        /// dereferences it, so it must be set first.
        /// </summary>
        public AnalogOutputItemResult ResultData { get; set; }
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
                //get last pps input value, to check the if the measured value changed.
                //when convert a float to double, the diff will be little.. so compare within 0.05

                double lastPPSValue = 0;

                double lastPPSValueOrigin;
                // The previous text decides the branch. If it parsed, new input only takes effect
                // when it differs by 0.05 or more from the previous value rounded to one decimal.
                // Example: previous 100.0 and typed 100.04 give a diff of 0.04, so ResultData, the
                // per-minute text and the result stay as they were; typed 100.1 is applied and the
                // per-minute text becomes 6006.0.
                if (double.TryParse(measuredValue, out lastPPSValue))
                {
                    lastPPSValueOrigin = Math.Round(lastPPSValue, 1, MidpointRounding.AwayFromZero);
                    lastPPSValue = lastPPSValueOrigin;
                    measuredValue = value;
                   
                    if (!string.IsNullOrEmpty(measuredValue))
                    {
                        float measureValue = 0;

                        if (float.TryParse(value, out measureValue))
                        {
                            double diff = Math.Abs(lastPPSValue - measureValue);
                            // Rounding to three places lets a difference that float widening
                            // leaves at, say, 0.04999 still count as 0.05.
                            diff = Math.Round(diff, 3);
                            if (diff >= 0.05)
                            {
                                ResultData.MeasuredValue = measureValue;
                                // Written to the field, not the property, so the per-minute setter
                                // does not run and convert the value back.
                                measuredValueCPM = (ConvertMeasureValuePPSTOCPM(measureValue)).ToString("F1");
                                RaisePropertyChanged("MeasuredValueCPM");
                                RemoveDataError("MeasuredValue");
                                RemoveDataError("MeasuredValueCPM");
                                CalculateResult();
                                Refresh();
                            }
                        }
                        else
                        {
                            // Unparsable text stays in the box with an error on it; the other box
                            // is blanked and its error cleared, so only the box the user typed in
                            // is flagged.
                            AddDataError("MeasuredValue", Resources.Resources.Message_Input_Error);
                            measuredValueCPM = string.Empty;
                            RemoveDataError("MeasuredValueCPM");
                            ResultData.Result = VerificationResults.Empty;
                            Refresh();
                        }
                    }
                    else
                    {
                        // Blank input is not an error: both errors are cleared and the row returns
                        // to Empty, while ResultData.MeasuredValue keeps its old number.
                        RemoveDataError("MeasuredValue");
                        RemoveDataError("MeasuredValueCPM");
                        measuredValueCPM = string.Empty;
                        ResultData.Result = VerificationResults.Empty;
                        Refresh();

                    }
                }
                else
                {
                    // There is no parsable previous value (first entry, blank or error text), so
                    // any parsable input is applied without the 0.05 check.
                    measuredValue = value;

                    if (!string.IsNullOrEmpty(measuredValue))
                    {
                        float measuredPPS = 0;
                        if (float.TryParse(value, out measuredPPS))
                        {
                            ResultData.MeasuredValue = measuredPPS;
                            measuredValueCPM = (ConvertMeasureValuePPSTOCPM(measuredPPS)).ToString("F1");
                            RaisePropertyChanged("MeasuredValueCPM");
                            RemoveDataError("MeasuredValue");
                            RemoveDataError("MeasuredValueCPM");
                            CalculateResult();
                            Refresh();
                        }
                        else
                        {
                            AddDataError("MeasuredValue", Resources.Resources.Message_Input_Error);
                            measuredValueCPM = string.Empty;
                            RemoveDataError("MeasuredValueCPM");
                            ResultData.Result = VerificationResults.Empty;
                            Refresh();
                        }
                    }
                    else
                    {
                        RemoveDataError("MeasuredValue");
                        RemoveDataError("MeasuredValueCPM");
                        measuredValueCPM = string.Empty;
                        ResultData.Result = VerificationResults.Empty;
                        Refresh();

                    }

                }

                // Both notices are raised on every path, including when a small change was
                // ignored.
                RaisePropertyChanged("MeasuredValue");
                RaisePropertyChanged("MeasuredValueCPM");
            }
        }

        public string MeasuredValueCPM
        {
            get
            {
                if (measuredValueCPM == null)
                {
                    measuredValueCPM = GetMeasureValueCPM(ResultData);
                }

                return measuredValueCPM;
            }

            set
            {
                // Unlike the per-second setter, this one has no change threshold, so every
                // parsable entry is applied.
                measuredValueCPM = value;

                if (!string.IsNullOrEmpty(measuredValueCPM))
                {
                    double cpmValue = 0;
                    if (double.TryParse(value, out cpmValue))
                    {
                        // Example: 6000 per minute becomes 100 per second, stored as the float 100
                        // and shown as 100.0.
                        var ppsValue = ConvertMeasureValueCPMTOPPS(cpmValue);
                        ResultData.MeasuredValue = (float)ppsValue;
                        // Written to the field, so the per-second setter, with its threshold and
                        // its conversion back, is skipped.
                        measuredValue = ppsValue.ToString("F1");
                        RaisePropertyChanged("MeasuredValue");
                        CalculateResult();
                        Refresh();
                        RemoveDataError("MeasuredValue");
                        RemoveDataError("MeasuredValueCPM");
                        RaisePropertyChanged("MeasuredValueCPM");
                    }
                    else
                    {
                        AddDataError("MeasuredValueCPM", Resources.Resources.Message_Input_Error);
                        measuredValue = string.Empty;
                        RemoveDataError("MeasuredValue");
                        ResultData.Result = VerificationResults.Empty;
                        Refresh();
                    }
                }
                else
                {
                    RemoveDataError("MeasuredValue");
                    RemoveDataError("MeasuredValueCPM");
                    measuredValue = string.Empty;
                    ResultData.Result = VerificationResults.Empty;
                    Refresh();

                }
                RaisePropertyChanged("MeasuredValue");
                RaisePropertyChanged("MeasuredValueCPM");
            }
        }

        /// <summary>
        /// The wizard context given to the constructor; null for the parameterless one.
        /// </summary>
        private VerificationFunctionContext verificationContext;

        public POVerificationDisplayResult()
        {
        }

        /// <summary>
        /// A display result of one wizard: change notices go through that wizard's dispatcher.
        /// </summary>
        public POVerificationDisplayResult(VerificationFunctionContext verificationContext)
        {
            this.verificationContext = verificationContext;
        }

        /// <summary>
        /// Raises the notice on the wizard's dispatcher when a context was given, otherwise on the
        /// shared FunctionContext dispatcher. BeginInvoke queues the notice and returns at once, so
        /// it arrives later; with no dispatcher it is raised on the calling thread.
        /// </summary>
        public void AsyncRaisePropertyChanged(string property)
        {
            var dispatcher = this.verificationContext != null ? this.verificationContext.Dispatcher : FunctionContext.Instance.Dispatcher;
            if (dispatcher != null)
            {
                dispatcher.BeginInvoke((Action)(() =>
                {
                    RaisePropertyChanged(property);
                }));
            }
            else
            {
                RaisePropertyChanged(property);
            }
        }

        private double ConvertMeasureValuePPSTOCPM(double measureValue)
        {
            return measureValue *  60;

        }

        private double ConvertMeasureValueCPMTOPPS(double measureValue)
        {
            return measureValue / 60;
        }
        private void CalculateResult()
        {
            double measuredCheck;
            // The text only gates the calculation: blank or error text leaves ErrorValue, Result
            // and LastTime unchanged, and the numbers come from ResultData.
            if (double.TryParse(MeasuredValue, out measuredCheck))
            {
                double errorValue = ResultData.MeasuredValue - ResultData.SettingValue;
              
                // Passing the error through F2 text rounds it to two decimals before the pass
                // check. Example: setting 100 and measured 100.8 give 0.8, which is within 1, so
                // Pass; measured 101.5 gives 1.5, so Nopass; a difference of exactly -1 still
                // passes.
                var tempValue = errorValue.ToString("F2");
                var temp = double.Parse(tempValue);

                ResultData.ErrorValue = (float) temp;
                if (Math.Abs(temp) <= 1)
                {
                    ResultData.Result = VerificationResults.Pass;
                }
                else
                {
                    ResultData.Result = VerificationResults.Nopass;
                }
                // Stamped only when a result is actually computed.
                ResultData.LastTime = DateTime.Now;
            }
        }

        public List<POSettingValueItem> poItems;

        public List<POSettingValueItem> POItems
        {
            get
            {
                if (poItems == null)
                {
                    // Built once on first read, with two choices: 100 and 2 per second.
                    poItems = new List<POSettingValueItem>(){new POSettingValueItem(Resources.Resources.PO_Result_Name_100pps,100),
                        new POSettingValueItem(Resources.Resources.PO_Result_Name_2pps,2)
                    };
               
                }
                return poItems;
            }
           
        }

        public POSettingValueItem currentItem;
        public POSettingValueItem CurrentItem
        {
            get
            {
                if (currentItem == null)
                {
                    // Matches by display name against ResultData.Name. When nothing matches, the
                    // field stays null and the lookup is tried again on the next read.
                    currentItem = POItems.Find(p => p.Name == ResultData.Name);
                 
                }
                return currentItem;
            }
            set
            {
                // Null is accepted: ResultData keeps its old setting, but the result is still
                // recomputed.
                currentItem = value;
                if (currentItem != null)
                {
                    ResultData.Name = currentItem.Name;
                    ResultData.SettingValue = currentItem.Value;

                }
                CalculateResult();
                Refresh();
            }
        }
        public string SettingValue
        {
            get { return ResultData.SettingValue.ToString(); }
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
        /// <summary>
        /// Raises notices for the read-only properties that only mirror ResultData; the two
        /// measured-value properties are raised by their own setters.
        /// </summary>
        private void Refresh()
        {
            RaisePropertyChanged("SettingValue");
            RaisePropertyChanged("ErrorValue");
            RaisePropertyChanged("Result");
            RaisePropertyChanged("LastTime");
        }
        private string GetMeasureValue(AnalogOutputItemResult result)
        {
            // Empty and NA rows show blank text or the NA label instead of a number.
            if (result.Result == VerificationResults.Empty)
            {
                return string.Empty;
            }
            else if (result.Result == VerificationResults.NA)
            {
                return Resources.Resources.Label_Result_NA;
            }
            else
            {
                return result.MeasuredValue.ToString("F1");
            }
        }

        private string GetMeasureValueCPM(AnalogOutputItemResult result)
        {
            if (result.Result == VerificationResults.Empty)
            {
                return string.Empty;
            }
            else if (result.Result == VerificationResults.NA)
            {
                return Resources.Resources.Label_Result_NA;
            }
            else
            {
                // Uses the same factor of 60 as ConvertMeasureValuePPSTOCPM, applied to the stored
                // per-second value.
                return (result.MeasuredValue * 60).ToString("F1");
            }
        }


        private string GetErrorValue(AnalogOutputItemResult result)
        {
            if (result.Result == VerificationResults.Empty)
            {
                return string.Empty;
            }
            else if (result.Result == VerificationResults.NA)
            {
                // An NA row shows the unknown label here, not the NA label used for the measured
                // values.
                return Resources.Resources.Label_Result_Unknown;
            }
            else
            {
                return result.ErrorValue.ToString("F1");
            }
        }

        private string GetLastTime(AnalogOutputItemResult result)
        {
            // Only an Empty row hides the time; NA and all other results show it.
            if (result.Result == VerificationResults.Empty)
            {
                return string.Empty;
            }
            else
            {
                return (result.LastTime).ToString();
            }
        }
    }
}
