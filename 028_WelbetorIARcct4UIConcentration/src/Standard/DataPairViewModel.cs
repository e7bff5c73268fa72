/*
 * Holds one editable pair of string values, X and Y, for a grid row and reports per-column
 * validation through the IDataErrorInfo indexer, which routes through the virtual
 * PerformValidations to PerformValidation. The firstTimeLoad flags hide messages for a column
 * until that column has been validated once or ContainsDataError has been read. IEditableObject
 * calls are passed on as the BeginEditItem and EndEditItem events so an owner can react to row
 * edits. A private adequacy check parses X as a temperature and Y as a density and compares the
 * pair with the rows in CurrentList to report missing values, exact duplicates and repeated X
 * values with a different Y.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Globalization;

using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration.Standard
{
    public class DataPairViewModel : ViewModelBase, IEditableObject, IDataErrorInfo
    {
        private string mXValue;
        private string mYValue;
        private const string XVALUE = "XValue";
        private const string YVALUE = "YValue";
        /// <summary>
        /// Keyed by XVALUE and YVALUE; true means the column has not been validated yet, so
        /// PerformValidation returns no message for it. An entry turns false after that column's
        /// first validation, and both turn false when ContainsDataError is read.
        /// </summary>
        protected Dictionary<String, bool> firstTimeLoad;
        /// <summary>
        /// When false, a blank or whitespace-only X or Y value produces the ValueRequired message
        /// once the column has been validated.
        /// </summary>
        private bool mAllowBlank;
        /// <summary>
        /// Set by the adequacy check to the same text it returns, so a bound view can show
        /// row-level problems.
        /// </summary>
        private string mRowErrorMessage;
        private EnumUnit densityUnitKey;
        private EnumUnit temperatureUnitKey;
        private int mXValueDecPlaces = 5;
        private int mYValueDecPlaces = 5;
        /// <summary>
        /// Created on first read of CurrentList and filled by the owner; it holds the rows that the
        /// adequacy check compares against.
        /// </summary>
        private List<DataPairViewModel> mCurrentList;

        /// <summary>
        /// Both columns start as not yet validated, so a freshly added row shows no required-value
        /// errors before the user types.
        /// </summary>
        public DataPairViewModel()
        {
            firstTimeLoad = new Dictionary<string, bool>();
            this.firstTimeLoad.Add(XVALUE, true);
            this.firstTimeLoad.Add(YVALUE, true);
        }

        public EnumUnit TemperatureUnitKey
        {
            get
            {
                return this.temperatureUnitKey;
            }
            set
            {
                this.temperatureUnitKey = value;
            }
        }

        public EnumUnit DensityUnitKey
        {
            get
            {
                return this.densityUnitKey;
            }
            set
            {
                this.densityUnitKey = value;
            }
        }

        public string XValue
        {
            get
            {
                return mXValue;
            }
            set
            {
                this.mXValue = value;
                // The notification lets bound views re-read the value and re-query the indexer,
                // which validates the column again.
                base.OnPropertyChanged(XVALUE);
            }
        }

        public string YValue
        {
            get
            {
                return mYValue;
            }
            set
            {
                this.mYValue = value;
                base.OnPropertyChanged(YVALUE);
            }
        }

        /// <summary>
        /// Reading this property has side effects: it marks both columns as validated, so blank or
        /// invalid values now yield messages, and it raises change notifications for X and Y so
        /// views redisplay their errors. It returns true if either column has a message, or if
        /// AllowBlank is false and Error is non-empty.
        /// </summary>
        public bool ContainsDataError
        {
            get
            {
                bool hasErrorInfo = false;

                IDataErrorInfo dataErrorinfo = this as IDataErrorInfo;

                // The keys are copied to a list so the loop can write to the dictionary while
                // iterating.
                foreach (String key in this.firstTimeLoad.Keys.ToList())
                {
                    // The flag is cleared before the indexer is queried, so the validation really
                    // runs instead of returning null for a first-time column.
                    this.firstTimeLoad[key] = false;
                    if (!String.IsNullOrEmpty(dataErrorinfo[key]))
                        hasErrorInfo = true;
                }

                if (!AllowBlank && !String.IsNullOrEmpty(dataErrorinfo.Error))
                    hasErrorInfo = true;

                base.OnPropertyChanged(XVALUE);
                base.OnPropertyChanged(YVALUE);

                return hasErrorInfo;
            }
        }

        /// <summary>
        /// Callers never receive null: an empty list is created on first access and kept.
        /// </summary>
        public List<DataPairViewModel> CurrentList
        {
            get
            {
                if (this.mCurrentList == null)
                    this.mCurrentList = new List<DataPairViewModel>();
                return this.mCurrentList;
            }
        }

        public string RowErrorMessage
        {
            get
            {
                return this.mRowErrorMessage;
            }
            set
            {
                this.mRowErrorMessage = value;
                base.OnPropertyChanged("RowErrorMessage");
            }
        }

        public bool AllowBlank
        {
            get
            {
                return this.mAllowBlank;
            }
            set
            {
                this.mAllowBlank = value;
            }
        }

        public int XValueDecPlaces
        {
            get
            {
                return this.mXValueDecPlaces;
            }
            set
            {
                this.mXValueDecPlaces = value;
            }
        }

        public int YValueDecPlaces
        {
            get
            {
                return this.mYValueDecPlaces;
            }
            set
            {
                this.mYValueDecPlaces = value;
            }
        }

        /// <summary>
        /// Both events are raised with null event arguments; only the sender identifies the row.
        /// </summary>
        public event ItemEndEditEventHandler BeginEditItem;

        public event ItemEndEditEventHandler EndEditItem;

        /// <summary>
        /// No snapshot of the values is taken here; subscribers are only notified that an edit
        /// started.
        /// </summary>
        public void BeginEdit()
        {
            if (null != BeginEditItem)
            {
                this.BeginEditItem(this, null);
            }
        }

        /// <summary>
        /// Nothing is restored, so values already written through XValue and YValue stay after a
        /// cancel.
        /// </summary>
        public void CancelEdit()
        {
        }

        public void EndEdit()
        {
            if (null != EndEditItem)
            {
                this.EndEditItem(this, null);
            }
        }

        /// <summary>
        /// Performs validation for duplicate entries when more than 
        /// one data item is added. This can be called within the IDatainfo
        /// this[] indexer, but that's going to pick the duplicate on every
        /// keystroke, which can be annoying for a large database. Instead, call it
        /// from the EndEdit event on the Databinding Object by subscribing to the
        /// event manually, and call this method from the event handler
        /// </summary>
        /// <returns></returns>
        private string PerformAdequacyErrorCheck()
        {
            List<DataPairViewModel> duplicates = new List<DataPairViewModel>();
            StringBuilder builder = new StringBuilder();
            float HighXValue = float.NaN;
            float HighYValue = float.NaN;
            float LowXValue = float.NaN;
            float LowYValue = float.NaN;
            // Finds the nearest X values above and below this one in CurrentList, together with
            // their Y values.
            GetImmediatePairs(this, out HighXValue, out HighYValue, out LowXValue, out LowYValue);

            List<DataPairViewModel> duplicatePairsByTemp = GetDuplicatePairsByTemp(this);
            List<DataPairViewModel> duplicatePairsByDensity = GetDuplicatePairsByDensity(this);

            // NaN is passed as the fallback value, so a text that does not convert is detected by
            // the IsNaN test below.
            float inputTemperature = ConversionUtility.ToFloatFromString(this.XValue, float.NaN);
            float inputDensity = ConversionUtility.ToFloatFromString(this.YValue, float.NaN);

            // When either value fails to convert, only ValueXYRequired is returned, and the
            // duplicate checks below are skipped.
            if (float.IsNaN(inputTemperature) || float.IsNaN(inputDensity))
            {
                builder.Append(Properties.Resources.ValueXYRequired);
                return builder.ToString();
            }

            // Get all pairs where both the temperature and density values are the same for
            // different entries.
            duplicates.AddRange(duplicatePairsByTemp);
            // Adds rows with the same Y whose X and Y pair does not already appear among the
            // same-X rows, so no pair is counted twice. Example: the list holds (10, 1.2) and (20,
            // 1.2) and this row is (10, 1.2); the same-X rows give (10, 1.2), and only (20, 1.2)
            // is added here.
            IEnumerable<DataPairViewModel> sameDensities =
                    duplicatePairsByDensity.Where(p => (duplicatePairsByTemp.Count(
                        x => ConversionUtility.ToFloatFromString(x.XValue, float.NaN) == ConversionUtility.ToFloatFromString(p.XValue, float.NaN) &&
                             ConversionUtility.ToFloatFromString(x.YValue, float.NaN) == ConversionUtility.ToFloatFromString(p.YValue, float.NaN))) == 0);
            if (null != sameDensities)
                duplicates.AddRange(sameDensities);

            // A count above one means at least two rows hold exactly this pair. Example: two rows
            // of (10, 1.2) both appear among the same-X rows, so the count is 2 and DuplicateEntry
            // is appended.
            IEnumerable<DataPairViewModel> duplicatesInput =
                duplicates.Where(p => (ConversionUtility.ToFloatFromString(p.XValue, float.NaN) == inputTemperature &&
                                        ConversionUtility.ToFloatFromString(p.YValue, float.NaN) == inputDensity));
            if ((null != duplicatesInput) && (duplicatesInput.Count() > 1))
            {
                if (builder.Length > 0)
                    builder.Append("\r\n");

                builder.Append(Properties.Resources.DuplicateEntry);
            }

            // Same Temperatures
            IEnumerable<DataPairViewModel> sameTemps =
                          duplicatePairsByTemp.Where(p => (ConversionUtility.ToFloatFromString(p.XValue, float.NaN) == inputTemperature &&
                                                    ConversionUtility.ToFloatFromString(p.YValue, float.NaN) != inputDensity));

            // check if the temperatures being inputted are duplicates to avoid neg slopes
            if ((null != sameTemps) && (sameTemps.Count() > 0))
            {
                if (builder.Length > 0)
                    builder.Append("\r\n");

                builder.Append(Properties.Resources.SameTemp);
            }

            // The text is stored in RowErrorMessage, which raises its change notification, and is
            // also returned; an empty string means no problem was found.
            this.RowErrorMessage = builder.ToString();
            return builder.ToString();
        }

        private void GetImmediatePairs(DataPairViewModel item, out float HighXValue, out float HighYValue,
                                        out float LowXValue, out float LowYValue)
        {
            // High takes the smallest X greater than the item's and low takes the largest X
            // smaller than it. Example: X values 10, 20 and 30 with the item at 20 give high 30
            // and low 10. A NaN value fails every comparison, so rows that do not convert are left
            // out.
            IEnumerable<DataPairViewModel> highTempPairs =
                            CurrentList.Where(p => ConversionUtility.ToFloatFromString(p.XValue, float.NaN) != ConversionUtility.ToFloatFromString(item.XValue, float.NaN) &&
                                                ConversionUtility.ToFloatFromString(p.XValue, float.NaN) > ConversionUtility.ToFloatFromString(item.XValue, float.NaN));

            IEnumerable<DataPairViewModel> lowTempPairs =
                            CurrentList.Where(p => ConversionUtility.ToFloatFromString(p.XValue, float.NaN) != ConversionUtility.ToFloatFromString(item.XValue, float.NaN) &&
                                                ConversionUtility.ToFloatFromString(p.XValue, float.NaN) < ConversionUtility.ToFloatFromString(item.XValue, float.NaN));

            // An output stays NaN when no row lies on that side of the item's X.
            HighXValue = float.NaN;
            HighYValue = float.NaN;
            LowXValue = float.NaN;
            LowYValue = float.NaN;

            if (null != highTempPairs && highTempPairs.Count() > 0)
            {
                float minHighX = highTempPairs.Min(p => ConversionUtility.ToFloatFromString(p.XValue, float.NaN));
                // When several rows share the nearest X, the first one in list order supplies the
                // Y value.
                DataPairViewModel highPair = highTempPairs.First(p => ConversionUtility.ToFloatFromString(p.XValue, float.NaN) == minHighX);
                HighXValue = ConversionUtility.ToFloatFromString(highPair.XValue, float.NaN);
                HighYValue = ConversionUtility.ToFloatFromString(highPair.YValue, float.NaN);
            }

            if (null != lowTempPairs && lowTempPairs.Count() > 0)
            {
                float maxLowX = lowTempPairs.Max(p => ConversionUtility.ToFloatFromString(p.XValue, float.NaN));
                DataPairViewModel lowPair = lowTempPairs.First(p => ConversionUtility.ToFloatFromString(p.XValue, float.NaN) == maxLowX);
                LowXValue = ConversionUtility.ToFloatFromString(lowPair.XValue, float.NaN);
                LowYValue = ConversionUtility.ToFloatFromString(lowPair.YValue, float.NaN);
            }
        }

        private List<DataPairViewModel> GetDuplicatePairsByTemp(DataPairViewModel item)
        {
            List<DataPairViewModel> duplicates = new List<DataPairViewModel>();
            // Matches by parsed float equality, not by text, so "10" and "10.0" match. NaN never
            // equals NaN, so a row whose X does not convert matches nothing, not even itself.
            IEnumerable<DataPairViewModel> temp = CurrentList.Where(p => ConversionUtility.ToFloatFromString(p.XValue, float.NaN) == ConversionUtility.ToFloatFromString(item.XValue, float.NaN));

            if (null != temp)
                duplicates = temp.ToList();
            return duplicates;
        }

        private List<DataPairViewModel> GetDuplicatePairsByDensity(DataPairViewModel item)
        {
            List<DataPairViewModel> duplicates = new List<DataPairViewModel>();
            IEnumerable<DataPairViewModel> temp = CurrentList.Where(p => ConversionUtility.ToFloatFromString(p.YValue, float.NaN) == ConversionUtility.ToFloatFromString(item.YValue, float.NaN));
            if (null != temp)
                duplicates = temp.ToList();
            return duplicates;
        }

        /// <summary>
        /// Subclasses can override this hook to add or replace column validation; the indexer
        /// always goes through it.
        /// </summary>
        protected virtual string PerformValidations(string columnName)
        {
            return this.PerformValidation(columnName);
        }

        private string PerformValidation(String columnName)
        {
            String validationMessage = null;
            String propertyValue = String.Empty;
            bool mustValidate = false;

            // Only XVALUE and YVALUE are validated; any other column name returns null.
            switch (columnName)
            {
                case XVALUE:
                    propertyValue = XValue;
                    int tempDecPlaces = XValueDecPlaces;
                    mustValidate = true;
                    break;
                case YVALUE:
                    propertyValue = YValue;
                    int densDecPlaces = YValueDecPlaces;
                    mustValidate = true;
                    break;
            }

            if (mustValidate == true)
            {
                if (!firstTimeLoad[columnName])
                {
                    if (!this.AllowBlank && string.IsNullOrWhiteSpace(propertyValue))
                    {
                        validationMessage = Properties.Resources.ValueRequired;
                    }
                    else if (!string.IsNullOrWhiteSpace(propertyValue))
                    {
                        // Validate it is a valid value.
                        decimal propValue;
                        // NumberStyles.Float with the current culture allows a sign, a decimal
                        // point and an exponent, but no thousands separator, and follows the
                        // user's locale. Example: "1,000" fails to parse under a culture that uses
                        // a period as the decimal separator.
                        if (!decimal.TryParse(propertyValue, NumberStyles.Float, CultureInfo.CurrentCulture, out propValue))
                        {
                            ////For the parsing on front-end, all monotonic are backward parsed to float.
                            validationMessage = String.Format(Properties.Resources.MustBeDecimalValueFormat,
                                Convert.ToSingle(decimal.MinValue).ToString("g"),
                                Convert.ToSingle(decimal.MaxValue).ToString("g"));
                        }
                        else if (propValue < decimal.MinValue || propValue >= decimal.MaxValue)
                        {
                            validationMessage = Properties.Resources.InvalidValue;
                        }
                    }
                }
                // After its first query a column counts as validated even when no message was
                // produced, so the next query reports real errors.
                firstTimeLoad[columnName] = false;
            }
            return validationMessage;
        }

        /// <summary>
        /// Returning null means row-level problems reach the view only through the column indexer
        /// and RowErrorMessage.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Bindings query this indexer per column, and it defers to the virtual hook so that
        /// overrides take effect.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                return this.PerformValidations(columnName);
            }
        }
    }
}
