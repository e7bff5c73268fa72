/*
 * Holds one X/Y pair of text values for an editable grid row and reports errors through
 * IDataErrorInfo. The column indexer checks each value alone: required, numeric, and the number of
 * decimal places. Error compares the pair with the other entries in CurrentList. It rejects a
 * second entry with the same pair or another Y for the same X, and requires Y to fall as X rises
 * between the nearest lower and higher X. Column checks stay silent until a column has been
 * queried once, and reading ContainsDataError ends that quiet phase. Error also sets HasRowError
 * and RowErrorMessage.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Welbetor.RCCT.Common;
using System.Windows.Controls;
using System.ComponentModel;



namespace Welbetor.RCCT.UI.Concentration_004204.Standard
{
    public class DataPairViewModel : ViewModelBase, IEditableObject, IDataErrorInfo
    {
        private const string XVALUE = "XValue";
        private const string YVALUE = "YValue";

        private string mXValue;
        private string mYValue;
        /// <summary>
        /// Maximum digits allowed after the decimal separator for each column; 5 unless changed
        /// through XValueDecPlaces or YValueDecPlaces.
        /// </summary>
        private int mXValueDecPlaces = 5;
        private int mYValueDecPlaces = 5;

        /// <summary>
        /// Per-column flag that is true until that column's validation has run once; while it is
        /// true, PerformValidation returns no error, so a newly created row shows nothing on its
        /// first check.
        /// </summary>
        private Dictionary<string, bool> mFirstTimeLoad;

        private bool mHasRowError
        { get; set; }

        private bool mAllowBlank { get; set; }
        private string mRowErrorMessage;
        private List<DataPairViewModel> mCurrentList;

        public DataPairViewModel()
        {
            mFirstTimeLoad = new Dictionary<string, bool>();
            mFirstTimeLoad.Add(XVALUE, true);
            mFirstTimeLoad.Add(YVALUE, true);
        }

        public EnumUnit DensityUnit { get; set; }

        public string XValue
        {
            get { return mXValue; }
            set
            {
                mXValue = value;
                OnPropertyChanged(XVALUE);
            }
        }

        public string YValue
        {
            get { return mYValue; }
            set
            {
                mYValue = value;
                OnPropertyChanged(YVALUE);
            }
        }

        /// <summary>
        /// Forces full validation. It marks both columns as loaded, runs each column check and,
        /// unless AllowBlank is set, the row-level check via Error. It then raises change
        /// notifications for XValue and YValue so bound controls re-read their now active errors.
        /// Reading it therefore changes state and can set HasRowError.
        /// </summary>
        public bool ContainsDataError
        {
            get
            {

                bool containsError = false;
                IDataErrorInfo idataError = this;

                // Keys are copied to a list because the loop writes into the dictionary, and
                // changing a Dictionary while enumerating its Keys can invalidate the enumerator.
                foreach (string key in mFirstTimeLoad.Keys.ToList())
                {
                    // Cleared before the indexer call so PerformValidation really checks the value
                    // instead of treating it as a first load.
                    mFirstTimeLoad[key] = false;
                    if (!string.IsNullOrEmpty(idataError[key]))
                    {
                        containsError = true;
                    }
                }
                // With AllowBlank set, the row-level relations (duplicates, ordering) are not part
                // of the result.
                if (!AllowBlank && !string.IsNullOrEmpty(idataError.Error))
                {
                    containsError = true;
                }
                OnPropertyChanged(XVALUE);
                OnPropertyChanged(YVALUE);
                return containsError;
            }
        }

        /// <summary>
        /// The entries the row-level checks compare against; created empty on first read if never
        /// set, in which case no neighbours or duplicates are found.
        /// </summary>
        public List<DataPairViewModel> CurrentList
        {
            get
            {
                if (mCurrentList == null)
                {
                    mCurrentList = new List<DataPairViewModel>();
                }
                return mCurrentList;
            }
            set
            {
                mCurrentList = value;
            }
        }

        public bool HasRowError
        {
            get
            {
                return mHasRowError;
            }
            set
            {
                mHasRowError = value;
                // Clearing the flag also clears the message, so PerformAdequacyErrorCheck, which
                // starts with HasRowError = false, wipes the old text before rebuilding it.
                if (!mHasRowError)
                {
                    RowErrorMessage = string.Empty;
                }
                OnPropertyChanged("HasRowError");
            }
        }

        public string RowErrorMessage
        {
            get
            {
                return mRowErrorMessage;
            }
            set
            {
                mRowErrorMessage = value;
                OnPropertyChanged("RowErrorMessage");
            }
        }

        public bool AllowBlank
        {
            get { return mAllowBlank; }
            set { mAllowBlank = value; }
        }

        public int XValueDecPlaces
        {
            get { return mXValueDecPlaces; }
            set { mXValueDecPlaces = value; }
        }

        public int YValueDecPlaces
        {
            get { return mYValueDecPlaces; }
            set { mYValueDecPlaces = value; }
        }

        #region 事件

        /// <summary>
        /// 项表单开始编辑事件
        /// </summary>
        public event ItemEndEditEventHandler BeginEditItem;

        /// <summary>
        /// 项表单结束编辑事件
        /// </summary>
        public event ItemEndEditEventHandler EndEditItem;

        #endregion

        #region IEditableObject接口成员

        /// <summary>
        /// The grid calls BeginEdit and EndEdit through IEditableObject; they only forward to
        /// subscribers of the events, and CancelEdit does nothing, so edits are not rolled back
        /// here.
        /// </summary>
        public void BeginEdit()
        {
            if (BeginEditItem != null)
            {
                BeginEditItem(this);
            }
        }

        public void CancelEdit()
        {
        }

        public void EndEdit()
        {
            if (EndEditItem != null)
            {
                EndEditItem(this);
            }
        }

        #endregion

        /// <summary>
        /// Row-level check behind IDataErrorInfo.Error. Returns the messages found, joined by CRLF,
        /// or an empty string, and sets HasRowError and RowErrorMessage. Neighbours and same-X or
        /// same-Y entries are gathered from CurrentList before the typed values are converted.
        /// </summary>
        private string PerformAdequacyErrorCheck()
        {
            StringBuilder err;
            List<DataPairViewModel> lstDuplicatePairs = new List<DataPairViewModel>();
            HasRowError = false;
            err = new StringBuilder();
            float HighX, HighY, LowX, LowY;
            GetImmediatePairs(this, out HighX, out HighY, out LowX, out LowY);
            List<DataPairViewModel> temp = GetDuplicatePairsByTemp(this);
            List<DataPairViewModel> density = GetDuplicatePairsByDensity(this);
            float inputTemperature = ConversionUtility.ToFloatFromString(XValue, float.NaN);
            float inputDensity = ConversionUtility.ToFloatFromString(YValue, float.NaN);


            // A missing or non-numeric value ends the check with ValueXYRequired. HasRowError
            // stays false and RowErrorMessage keeps the empty text set through HasRowError, so
            // only the returned string carries this message.
            if (float.IsNaN(inputTemperature) || float.IsNaN(inputDensity))
            {
                err.Append(Properties.Resources.ValueXYRequired);
                return err.ToString();
            }

            lstDuplicatePairs.AddRange(temp);

            // Adds the same-Y entries that match no same-X entry in both values, so a pair found
            // by both searches is counted once.
            var result = density.Where(p => temp.Count(x =>
                ConversionUtility.ToFloatFromString(x.XValue, float.NaN) == ConversionUtility.ToFloatFromString(p.XValue, float.NaN) &&
                ConversionUtility.ToFloatFromString(x.YValue, float.NaN) == ConversionUtility.ToFloatFromString(p.YValue, float.NaN)) == 0);

            if (result != null)
            {
                lstDuplicatePairs.AddRange(result);
            }

            // Entries equal to this row in both values; more than one is a duplicate, e.g. two
            // entries of (20, 0.998) give a count of 2 and DuplicateEntry.
            var result1 = lstDuplicatePairs.Where(p => ConversionUtility.ToFloatFromString(p.XValue, float.NaN) == inputTemperature
                 && ConversionUtility.ToFloatFromString(p.YValue, float.NaN) == inputDensity);

            if (result1 != null && result1.Count() > 1)
            {
                if (err.Length > 0)
                {
                    err.Append("\r\n");
                }
                err.Append(Properties.Resources.DuplicateEntry);
                HasRowError = true;
            }

            // An entry at the same X with a different Y means one X has two Y values, e.g. (20,
            // 0.998) against (20, 0.997) adds SameTemp.
            var result2 = temp.Where(p => ConversionUtility.ToFloatFromString(p.XValue, float.NaN) == inputTemperature
                && ConversionUtility.ToFloatFromString(p.YValue, float.NaN) != inputDensity);

            
            if (result2 != null && result2.Count() > 0)
            {
                if (err.Length > 0)
                {
                    err.Append("\r\n");
                }
                err.Append(Properties.Resources.SameTemp);
                HasRowError = true;
            }
             
            Boolean resultInc = true;
            Boolean resultDec = true;

            // No numeric neighbour on either side, as in a list holding only this row, leaves
            // nothing to order against.
            if (float.IsNaN(HighX) && float.IsNaN(HighY) && float.IsNaN(LowX) && float.IsNaN(LowY))
            {
                resultInc = true;
                resultDec = true;
            }
            else
            {
                // Against the nearest lower X, Y must be smaller. With neighbours (10, 1.000) and
                // (30, 0.995), input (20, 0.998) passes both tests, while (20, 1.001) fails this
                // one and adds TemperatureIncDensityDec.
                if (!float.IsNaN(LowX) && !float.IsNaN(LowY) && inputTemperature > LowX)
                {
                    if (inputDensity < LowY)
                    {
                        resultInc = true;
                    }
                    else if (!float.IsNaN(LowY))
                    {
                        resultInc = false;
                    }
                }
                // Against the nearest higher X, Y must be larger; with the same neighbours, (20,
                // 0.990) fails here and adds TemperatureDecDensityInc.
                if (!float.IsNaN(HighX) && !float.IsNaN(HighY) && inputTemperature < HighX)
                {
                    if (inputDensity > HighY)
                    {
                        resultDec = true;
                    }
                    else if (!float.IsNaN(HighY))
                    {
                        resultDec = false;
                    }
                }
            }

            if (!resultInc)
            {
                if (err.Length > 0)
                {
                    err.Append("\r\n");
                }
                err.Append(Properties.Resources.TemperatureIncDensityDec);
                HasRowError = true;
            }

            if (!resultDec)
            {
                if (err.Length > 0)
                {
                    err.Append("\r\n");
                }
                err.Append(Properties.Resources.TemperatureDecDensityInc);
                HasRowError = true;
            }

            // HasRowError is true whenever at least one message was added above, and the message
            // text is stored here for display.
            RowErrorMessage = err.ToString();
            return err.ToString();
        }

        /// <summary>
        /// Finds the nearest entries of CurrentList on each side of item's X: the smallest X above
        /// it and the largest X below it. It returns their converted X and Y, or NaN for a side
        /// with no entry. Entries whose X converts to NaN fail every comparison and are skipped,
        /// and if several share the nearest X the first in list order is used.
        /// </summary>
        private void GetImmediatePairs(DataPairViewModel item, out float HighXValue, out float HighYValue, out float LowXValue, out float LowYValue)
        {
            var HigherPair = CurrentList.Where(p => ConversionUtility.ToFloatFromString(p.XValue, float.NaN) != ConversionUtility.ToFloatFromString(item.XValue, float.NaN)
                && ConversionUtility.ToFloatFromString(p.XValue, float.NaN) > ConversionUtility.ToFloatFromString(item.XValue, float.NaN));

            var LowerPair = CurrentList.Where(p => ConversionUtility.ToFloatFromString(p.XValue, float.NaN) != ConversionUtility.ToFloatFromString(item.XValue, float.NaN)
                && ConversionUtility.ToFloatFromString(p.XValue, float.NaN) < ConversionUtility.ToFloatFromString(item.XValue, float.NaN));
            HighXValue = float.NaN; HighYValue = float.NaN;
            LowXValue = float.NaN; LowYValue = float.NaN;
            if (HigherPair != null && HigherPair.Count() > 0)
            {
                float minX = HigherPair.Min(p => ConversionUtility.ToFloatFromString(p.XValue, float.NaN));
                var lowpair = HigherPair.First(p => ConversionUtility.ToFloatFromString(p.XValue, float.NaN) == minX);
                HighXValue = ConversionUtility.ToFloatFromString(lowpair.XValue, float.NaN);
                HighYValue = ConversionUtility.ToFloatFromString(lowpair.YValue, float.NaN);
            }

            if (LowerPair != null && LowerPair.Count() > 0)
            {
                float maxX = LowerPair.Max(p => ConversionUtility.ToFloatFromString(p.XValue, float.NaN));
                var highpair = LowerPair.First(p => ConversionUtility.ToFloatFromString(p.XValue, float.NaN) == maxX);
                LowXValue = ConversionUtility.ToFloatFromString(highpair.XValue, float.NaN);
                LowYValue = ConversionUtility.ToFloatFromString(highpair.YValue, float.NaN);
            }
        }

        /// <summary>
        /// Entries of CurrentList whose X converts to the same float as item's; since NaN never
        /// equals NaN, an unconvertible X matches nothing.
        /// </summary>
        private List<DataPairViewModel> GetDuplicatePairsByTemp(DataPairViewModel item)
        {
            var duplicatePairs = new List<DataPairViewModel>();
            var result = CurrentList.Where(p => ConversionUtility.ToFloatFromString(p.XValue, float.NaN) == ConversionUtility.ToFloatFromString(item.XValue, float.NaN));
            if (result != null)
            {
                duplicatePairs = result.ToList();
            }
            return duplicatePairs;
        }

        /// <summary>
        /// Same search as GetDuplicatePairsByTemp, applied to Y.
        /// </summary>
        private List<DataPairViewModel> GetDuplicatePairsByDensity(DataPairViewModel item)
        {
            var duplicatePairs = new List<DataPairViewModel>();
            var result = CurrentList.Where(p => ConversionUtility.ToFloatFromString(p.YValue, float.NaN) == ConversionUtility.ToFloatFromString(item.YValue, float.NaN));
            if (result != null)
            {
                duplicatePairs = result.ToList();
            }
            return duplicatePairs;
        }

        /// <summary>
        /// Single-column check behind the IDataErrorInfo indexer; column names other than XValue
        /// and YValue return null without touching mFirstTimeLoad. The first call for a column
        /// returns null. Later calls report ValueRequired for a blank value unless AllowBlank is
        /// set, ValueMustBeNumeric when parsing fails, or DecimalPartViolation when too many digits
        /// follow the separator.
        /// </summary>
        private string PerformValidation(string columnName)
        {
            string errmsg = null;
            string data = string.Empty;
            int decPlaces = 5;
            bool validationTarget = false;

            switch (columnName)
            {
                case XVALUE:
                    data = XValue;
                    decPlaces = XValueDecPlaces;
                    validationTarget = true;
                    break;
                case YVALUE:
                    data = YValue;
                    decPlaces = YValueDecPlaces;
                    validationTarget = true;
                    break;
            }

            if (validationTarget)
            {
                if (!mFirstTimeLoad[columnName])
                {
                    if (!AllowBlank && string.IsNullOrEmpty(data))
                    {
                        errmsg = Properties.Resources.ValueRequired;
                    }

                    if (!string.IsNullOrEmpty(data))
                    {
                        float result;
                        // float.TryParse without a culture argument uses the current culture, the
                        // same one whose separator is used for the digit count below.
                        bool parsed = float.TryParse(data, out result);
                        if (!parsed)
                        {
                            errmsg = Properties.Resources.ValueMustBeNumeric;
                        }
                        else
                        {
                            string decimalPoint = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                            if (data.IndexOf(decimalPoint) > -1)
                            {
                                // Takes the text after the first separator: "0.998123" with a '.'
                                // separator gives "998123", 6 digits, which exceeds the default 5
                                // and yields DecimalPartViolation with {0} replaced by 5.
                                string fractional = data.Split(new string[] { decimalPoint }, StringSplitOptions.None)[1];
                                if (fractional.Length > decPlaces)
                                {
                                    errmsg = Properties.Resources.DecimalPartViolation.Replace("{0}", decPlaces.ToString());
                                }
                            }
                        }
                    }
                }
                // Set after the check, so only the first query for a column is skipped and every
                // later one validates.
                mFirstTimeLoad[columnName] = false;
            }
            return errmsg;
        }

        /// <summary>
        /// RowDataInfoValidationRule reads this for each row item, so every row validation reruns
        /// the row-level check and updates HasRowError and RowErrorMessage.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return PerformAdequacyErrorCheck(); }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get { return PerformValidation(columnName); }
        }
    }
}
