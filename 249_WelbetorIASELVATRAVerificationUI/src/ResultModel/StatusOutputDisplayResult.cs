/*
 * Backs one status-output check row: the user picks the observed level (high, low or NA) from a
 * fixed list, and the row checks it against the expected open or close state. SOItems supplies the
 * choices, and CurrentItem maps the chosen entry to ResultData.MeasuredValue and back.
 * CalculateResult derives the verdict from ResultData alone, and Refresh tells bindings to reread
 * the row. ResultData must be assigned before CurrentItem or CalculateResult is used.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.Resources;

namespace Welbetor.IA.SELVATRA.Verification.UI.ResultModel
{
    /// <summary>
    /// Pairs a display label with the measure value it stands for, one per choice offered to the
    /// user.
    /// </summary>
    public class SOSettingValueItem
    {
        public SOSettingValueItem(string name, EnumStatusOutputMeasureType value)
        {
            this.Name = name;
            this.Value = value;
        }
        public string Name { get; set; }
        public EnumStatusOutputMeasureType Value { get; set; }
    }

    public class StatusOutputDisplayResult : DataErrorInfoObject
    {
        public StatusOutputItemResult ResultData { get; set; }

        public List<SOSettingValueItem> soItems = null;

        /// <summary>
        /// Built on first read with three entries, High, Low and NA in that order, and then reused.
        /// </summary>
        public List<SOSettingValueItem> SOItems
        {
            get
            {
                if (soItems == null)
                {
                    soItems = new List<SOSettingValueItem>()
                    {
                        new SOSettingValueItem(Resources.Resources.Label_High,EnumStatusOutputMeasureType.High),
                        new SOSettingValueItem(Resources.Resources.Label_Low,EnumStatusOutputMeasureType.Low),
                        new SOSettingValueItem(Resources.Resources.Label_Result_NA,EnumStatusOutputMeasureType.NA),
                    };
                }
                return soItems;
            }
        }

        public SOSettingValueItem currentItem = null;

        /// <summary>
        /// The getter looks for the entry whose value equals ResultData.MeasuredValue. List.Find
        /// returns null when none matches, and a null result is not cached, so the search runs
        /// again on each later read.
        /// </summary>
        public SOSettingValueItem CurrentItem
        {
            get
            {
                if (currentItem == null)
                {
                    currentItem = SOItems.Find(
                        delegate(SOSettingValueItem p)
                        {
                            return p.Value == ResultData.MeasuredValue;
                        });
                }
                return currentItem;
            }
            set
            {
                // A null selection is stored but leaves ResultData.MeasuredValue unchanged.
                currentItem = value;
                if (currentItem != null)
                {
                    ResultData.MeasuredValue = currentItem.Value;
                }
                Refresh();
            }
        }       

        /// <summary>
        /// Open expects High and Close expects Low. The opposite level fails, NA gives NA, and any
        /// other measure value gives Blank; for example, Close with Low measured passes. If the
        /// setting is neither Open nor Close, Result keeps its earlier value, while LastTime and
        /// PreviousValue are still updated.
        /// </summary>
        public void CalculateResult()
        {
            if (this.ResultData.SettingValue == EnumStatusOutputSettingType.Open)
            {
                if (this.ResultData.MeasuredValue == EnumStatusOutputMeasureType.High)
                {
                    this.ResultData.Result = VerificationResults.Passed;
                }
                else if (this.ResultData.MeasuredValue == EnumStatusOutputMeasureType.Low)
                {
                    this.ResultData.Result = VerificationResults.Failed;
                }
                else if (this.ResultData.MeasuredValue == EnumStatusOutputMeasureType.NA)
                {
                    this.ResultData.Result = VerificationResults.NA;
                }
                else
                {
                    this.ResultData.Result = VerificationResults.Blank;
                }
            }
            else if (this.ResultData.SettingValue == EnumStatusOutputSettingType.Close)
            {
                if (this.ResultData.MeasuredValue == EnumStatusOutputMeasureType.Low)
                {
                    this.ResultData.Result = VerificationResults.Passed;
                }
                else if (this.ResultData.MeasuredValue == EnumStatusOutputMeasureType.High)
                {
                    this.ResultData.Result = VerificationResults.Failed;
                }
                else if (this.ResultData.MeasuredValue == EnumStatusOutputMeasureType.NA)
                {
                    this.ResultData.Result = VerificationResults.NA;
                }
                else
                {
                    this.ResultData.Result = VerificationResults.Blank;
                }
            }
            this.ResultData.LastTime = DateTime.Now;
            this.ResultData.PreviousValue = this.ResultData.MeasuredValue;
            Refresh();
        }
        public string SettingValue
        {
            get
            {
                return ResultData.SettingValue.ToString();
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
            RaisePropertyChanged("SettingValue");
            RaisePropertyChanged("MeasuredValue");
            RaisePropertyChanged("Result");
            RaisePropertyChanged("LastTime");
            RaisePropertyChanged("CurrentItem");
        }

        /// <summary>
        /// Only Blank rows hide the time; NA and decided rows show it.
        /// </summary>
        private string GetLastTime(StatusOutputItemResult result)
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
