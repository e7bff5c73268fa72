using System;
using System.Globalization;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel
{
    //this viewmodel is used to represent reference temperature in all the screens
    //it will set the default ID and label and has error checking capabilities
    /// <summary>
    /// ViewModel for all the advanced reference temperature label for Input/Output/Report/TempUpdate
    /// </summary>
    public class AdvIDReferenceViewModel : ViewModelBase, System.ComponentModel.IDataErrorInfo
    {
        private int mID;
        private string mLabel;
        //for duplicate check
        private bool mIsDuplicate;
        private EnumUnit temperatureUnitKey;
        private bool mFirstTimeCheck = true;

        /// <summary>
        /// Gets or sets the temperatureUnitKey.
        /// </summary>
        public EnumUnit TemperatureUnitKey
        {
            get { return temperatureUnitKey; }
            set { temperatureUnitKey = value; }
        }

        /// <summary>
        /// Gets or sets IsDuplicate
        /// </summary>
        public bool IsDuplicate
        {
            get
            {
                return mIsDuplicate;
            }
            set
            {
                mIsDuplicate = value;
                // Duplicate state is reported through the Label validation, so Label is re-raised
                // for bindings to pick up the new error.
                OnPropertyChanged("Label");
            }
        }

        /// <summary>
        /// Gets or sets id for label
        /// </summary>
        public int ID
        {
            get
            {
                return mID;
            }
            set
            {
                mID = value;
                OnPropertyChanged("ID");
            }
        }

        /// <summary>
        /// Gets or sets label displayed
        /// </summary>
        public string Label
        {
            get
            {
                return mLabel;
            }
            set
            {
                // Null or empty input is stored as the BlankHeader resource text, so Label is
                // never null or empty after a set.
                if (string.IsNullOrEmpty(value))
                {
                    mLabel = Properties.Resources.BlankHeader;
                }
                else
                {
                    mLabel = value;
                }
                OnPropertyChanged("Label");
            }
        }

        /// <summary>
        /// Get Errors
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// to check whether error is there in viewmodel's data
        /// </summary>
        public bool ContainsDataError
        {
            get
            {
                bool containsError = false;
                // Clearing this flag first means the label check below counts as an explicit check
                // rather than the first pass.
                mFirstTimeCheck = false;

                // Any non-empty message from the indexer counts as an error: bad format, out of
                // range or duplicate.
                if (!string.IsNullOrEmpty(this["Label"]))
                {
                    containsError = true;
                }

                // Raised so bound views query the indexer again and show the error state that was
                // just computed.
                OnPropertyChanged("Label");

                return containsError;
            }
        }

        /// <summary>
        /// Perform data validation
        /// </summary>
        /// <param name="columnName">Column name</param>
        /// <returns>String indicating error or null if data is valid</returns>
        public string this[string columnName] { get { return this.PerformValidation(columnName); } }

        /// <summary>
        /// Perform the validation of temperature label
        /// </summary>
        /// <param name="columnName">Column name</param>
        /// <returns>String indicating error or null if data is valid</returns>
        public string PerformValidation(string columnName)
        {
            string error = null;

            if (columnName == "Label")
            {
                float result;

                // Empty or N/A is valid
                if (!string.IsNullOrEmpty(Label) && string.Compare(Label, Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    // Parses with the current culture, so the decimal separator depends on the
                    // user's locale settings.
                    if (!float.TryParse(Label, System.Globalization.NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                    {
                        // The message quotes the decimal limits converted to float, so the range
                        // it shows comes from decimal, not float.
                        return string.Format(Properties.Resources.MustBeDecimalValueFormat,
                                                                Convert.ToSingle(decimal.MinValue).ToString("g"),
                                                                Convert.ToSingle(decimal.MaxValue).ToString("g"));
                    }
                }

                decimal labelDecimal;
                // Runs only if the text also parses as decimal. Text that fits a float but not a
                // decimal skips the range check and goes straight to the duplicate check.
                if (decimal.TryParse(Label, System.Globalization.NumberStyles.Float, CultureInfo.CurrentCulture, out labelDecimal))
                {
                    // The bounds are 0 K and 673.15 K (67315 at scale 2). They are
                    // converted from Kelvin into the selected unit unless that unit is Kelvin.
                    decimal minV = new decimal(0, 0, 0, false, 2);
                    decimal maxV = new decimal(67315, 0, 0, false, 2);
                    decimal minimumValue = TemperatureUnitKey == EnumUnit.kUnitDegK ? minV : ConversionUtility.ToAnotherDisplayUnit(minV, EnumUnit.kUnitDegK, TemperatureUnitKey);
                    decimal maximumValue = TemperatureUnitKey == EnumUnit.kUnitDegK ? maxV : ConversionUtility.ToAnotherDisplayUnit(maxV, EnumUnit.kUnitDegK, TemperatureUnitKey);

                    // Both ends are inclusive, so exactly the minimum or maximum is accepted.
                    if (labelDecimal < minimumValue || labelDecimal > maximumValue)
                    {
                        // Find returns null if no unit detail matches the selected key, and
                        // reading UnitDescription on it would then throw.
                        string unitDescription = UnitDetail.GetAllUnits().Find(p => p.UnitKey == TemperatureUnitKey).UnitDescription;
                        return string.Format(Properties.Resources.TemperatureRangeLimit, minimumValue, unitDescription, maximumValue);
                    }
                }

                // The duplicate flag is set from outside. Format and range errors return earlier,
                // so a duplicate message shows only for text that passes them.
                if (IsDuplicate)
                {
                    error = Properties.Resources.DuplicateTemperature;
                }
            }
            return error;
        }
    }
}
