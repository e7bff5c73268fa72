/*
 * Holds temperature settings for a WPF form as text fields, converts them to and from a
 * TemperatureSettings model, and validates them through IDataErrorInfo. Reading
 * TemperatureSettings parses the five text fields into the model, passing NaN as the fallback.
 * Assigning a model formats its numbers back into text and then picks the matching unit from the
 * unit list. The Unit setter raises UnitChange with the old and new unit keys unless the change
 * came from a model assignment. A field's validation errors stay hidden until that field has been
 * queried once or ContainsDataError has been read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel;
using Welbetor.RCCT.Common;
using Welbetor.RCCT.UI.Concentration_004204.Properties;
using System.Globalization;

namespace Welbetor.RCCT.UI.Concentration_004204.Standard
{
    /// <summary>
    /// View Model of Temperature
    /// </summary>
    public class TemperatureViewModel : ViewModelBase, IDataErrorInfo
    {
        #region - Fields -

        /// <summary>
        /// Each constant is both the PropertyChanged name and the IDataErrorInfo column name of its
        /// property, and the first five also key mFirstTimeLoad, so each value must equal its
        /// property's name exactly.
        /// </summary>
        private const string REFERENCE_TEMP = "ReferenceTemp";
        private const string OEPRATING_RANGE_MIN = "OperatingRangeMin";
        private const string OEPRATING_RANGE_MAX = "OperatingRangeMax";
        private const string ACCURACY = "Accuracy";
        private const string VARIANCE = "Variance";
        private const string UNIT = "Unit";

        private List<UnitDetail> mTemperatureUnits;
        /// <summary>
        /// Created on first read of TemperatureSettings; its number fields are overwritten from the
        /// text fields on every read, and it holds the unit that Unit reads and writes.
        /// </summary>
        private TemperatureSettings mTemperatureSettings;
        private string mOperatingRangeMin;
        private string mOperatingRangeMax;
        private string mReferenceTemp;
        private string mAccuracy;
        private string mVariance;
        /// <summary>
        /// True while a field's errors are still suppressed; PerformValidation clears the reference
        /// temperature flag after its first query, and ContainsDataError clears every flag.
        /// </summary>
        private Dictionary<string, bool> mFirstTimeLoad;
        /// <summary>
        /// Set when a model is assigned, so the Unit assignment that follows raises no UnitChange;
        /// cleared by the Unit setter.
        /// </summary>
        private bool mUpdatedFromModel;

        #endregion

        #region - Ctor -

        /// <summary>
        /// Constructor of Temperature View Model
        /// </summary>
        public TemperatureViewModel()
        {
            // The defaults are formatted with the current culture, so their decimal separator
            // matches the one PerformValidation checks for; for example, 0.5 shows as "0,5" under
            // a comma culture.
            ReferenceTemp = Convert.ToSingle(20D).ToString("0.#####");
            Accuracy = Convert.ToSingle(0.5).ToString("0.#");
            Variance = Convert.ToSingle(0.005).ToString("0.##########");
            // Setting Unit reads TemperatureSettings, which creates the model on first use; with
            // no unit stored yet, the previous key equals the new one.
            Unit = TemperatureUnits.Find(p => p.UnitKey == EnumUnit.kUnitDegC);

            // All five fields start suppressed, so a fresh form reports no errors until
            // ContainsDataError is read or a field is validated.
            mFirstTimeLoad = new Dictionary<string, bool>();
            mFirstTimeLoad.Add(REFERENCE_TEMP, true);
            mFirstTimeLoad.Add(OEPRATING_RANGE_MIN, true);
            mFirstTimeLoad.Add(OEPRATING_RANGE_MAX, true);
            mFirstTimeLoad.Add(ACCURACY, true);
            mFirstTimeLoad.Add(VARIANCE, true);
        }

        #endregion

        #region - Properties -

        /// <summary>
        /// Gets or sets the unit property
        /// </summary>
        public UnitDetail Unit
        {
            get
            {
                // Each read goes through the TemperatureSettings getter, so it also re-parses
                // every text field into the model.
                return TemperatureSettings.CommonSettings.Unit;
            }
            set
            {
                // With no unit stored yet, the previous key falls back to the new one, so the
                // event reports no change.
                var previousUnit = TemperatureSettings.CommonSettings.Unit == null
                    ? value.UnitKey
                    : TemperatureSettings.CommonSettings.Unit.UnitKey;
                TemperatureSettings.CommonSettings.Unit = value;

                // Only changes that do not come from a model assignment, and that have at least
                // one subscriber, raise the event; switching from key A to key B passes (A, B).
                if (!mUpdatedFromModel
                    && UnitChange != null)
                {
                    UnitChange(this, new UnitChangeEventArgs(
                        previousUnit,
                        TemperatureSettings.CommonSettings.Unit.UnitKey));
                }

                // Reset after every assignment, so a later user change raises UnitChange again.
                mUpdatedFromModel = false;
                OnPropertyChanged(UNIT);
            }
        }

        /// <summary>
        /// Gets or sets the list of Units for Temperature
        /// </summary>
        public List<UnitDetail> TemperatureUnits
        {
            get
            {
                // Loaded once; later reads return the same list, and unit lookups match against it
                // by UnitKey.
                if (mTemperatureUnits == null)
                {
                    // Get Unit list 
                    mTemperatureUnits = UnitDetail.GetTemperatureUnits();
                }

                return mTemperatureUnits;
            }

            set
            {
                mTemperatureUnits = value;
            }
        }

        /// <summary>
        /// Gets or Sets the TemperatureSettings Object consisting of all values
        /// </summary>
        public TemperatureSettings TemperatureSettings
        {
            get
            {
                if (mTemperatureSettings == null)
                {
                    mTemperatureSettings = new TemperatureSettings();
                }

                // Each read re-parses the text, passing NaN as the fallback, so the returned model
                // follows whatever the fields hold at that moment.
                mTemperatureSettings.ReferenceTemperature = ConversionUtility.ToFloatFromString(ReferenceTemp, float.NaN);
                mTemperatureSettings.TemperatureRange.Minimum = ConversionUtility.ToFloatFromString(OperatingRangeMin, float.NaN);
                mTemperatureSettings.TemperatureRange.Maximum = ConversionUtility.ToFloatFromString(OperatingRangeMax, float.NaN);
                mTemperatureSettings.CommonSettings.Variance = ConversionUtility.ToFloatFromString(Variance, float.NaN);
                mTemperatureSettings.CommonSettings.PerformanceSpecificationAccuracy = ConversionUtility.ToFloatFromString(Accuracy, float.NaN);

                return mTemperatureSettings;
            }
            set
            {
                mTemperatureSettings = value;
                mUpdatedFromModel = true;
                // Each field is cleared first and refilled only when the model value is not NaN,
                // so a NaN value shows as an empty box.
                ReferenceTemp = string.Empty;
                if (!float.IsNaN(mTemperatureSettings.ReferenceTemperature))
                {
                    ReferenceTemp = mTemperatureSettings.ReferenceTemperature.ToString("0.#####");
                }

                OperatingRangeMin = string.Empty;
                if (!float.IsNaN(mTemperatureSettings.TemperatureRange.Minimum))
                {
                    // Range and accuracy keep at most one decimal, reference temperature five, and
                    // variance ten; a minimum of 23.456 shows as "23.5".
                    OperatingRangeMin = mTemperatureSettings.TemperatureRange.Minimum.ToString("0.#");
                }

                OperatingRangeMax = string.Empty;
                if (!float.IsNaN(mTemperatureSettings.TemperatureRange.Maximum))
                {
                    OperatingRangeMax = mTemperatureSettings.TemperatureRange.Maximum.ToString("0.#");
                }

                Variance = string.Empty;
                if (!float.IsNaN(mTemperatureSettings.CommonSettings.Variance))
                {
                    Variance = mTemperatureSettings.CommonSettings.Variance.ToString("0.##########");
                }

                Accuracy = string.Empty;
                if (!float.IsNaN(mTemperatureSettings.CommonSettings.PerformanceSpecificationAccuracy))
                {
                    Accuracy = mTemperatureSettings.CommonSettings.PerformanceSpecificationAccuracy.ToString("0.#");
                }

                // The unit is taken from TemperatureUnits by key, so the bound list holds the
                // selected instance. Setting Unit reads the TemperatureSettings getter, which
                // writes the formatted text back into the model, so a minimum of 23.456 becomes
                // 23.5 there.
                var unit = TemperatureUnits.Find(p => p.UnitKey == mTemperatureSettings.CommonSettings.Unit.UnitKey);

                if (unit != null)
                {
                    Unit = unit;
                }
            }
        }

        /// <summary>
        /// Gets or set the ReferenceTemp Property
        /// </summary>
        public string ReferenceTemp
        {
            get
            {
                return mReferenceTemp;
            }
            set
            {
                // No parsing happens here; the text is parsed only when TemperatureSettings is
                // read and checked only in PerformValidation.
                mReferenceTemp = value;
                OnPropertyChanged(REFERENCE_TEMP);
            }
        }

        /// <summary>
        /// Gets or sets the MinimumOperatingRange Property
        /// </summary>
        public string OperatingRangeMin
        {
            get
            {
                return mOperatingRangeMin;
            }
            set
            {
                mOperatingRangeMin = value;
                OnPropertyChanged(OEPRATING_RANGE_MIN);
            }
        }

        /// <summary>
        /// Gets or sets the MaximumOperatingRange Property
        /// </summary>
        public string OperatingRangeMax
        {
            get
            {
                return mOperatingRangeMax;
            }
            set
            {
                mOperatingRangeMax = value;
                OnPropertyChanged(OEPRATING_RANGE_MAX);
            }
        }

        /// <summary>
        /// Gets or sets the Accuracy Property
        /// </summary>
        public string Accuracy
        {
            get
            {
                return mAccuracy;
            }
            set
            {
                mAccuracy = value;
                OnPropertyChanged(ACCURACY);
            }
        }

        /// <summary>
        /// Gets or sets the Variance Property
        /// </summary>
        public string Variance
        {
            get
            {
                return mVariance;
            }
            set
            {
                mVariance = value;
                OnPropertyChanged(VARIANCE);
            }
        }

        /// <summary>
        /// Gets whether there is any data error
        /// </summary>
        public bool ContainsDataError
        {
            get
            {
                var result = false;

                IDataErrorInfo errorInfo = this;

                // Keys are copied to a list, so the loop writes flags without enumerating the
                // dictionary it changes.
                var keys = mFirstTimeLoad.Keys.ToList();

                foreach (var key in keys)
                {
                    // Clearing the flag before the query makes the validation run for real, and it
                    // stays cleared afterwards.
                    mFirstTimeLoad[key] = false;

                    // Only the reference temperature has validation rules, so only it can make the
                    // result true.
                    if (!string.IsNullOrEmpty(errorInfo[key]))
                    {
                        result = true;
                    }
                }

                // The change notices make bound controls re-query IDataErrorInfo and show errors
                // that were suppressed until now, so reading this property affects the UI.
                OnPropertyChanged(ACCURACY);
                OnPropertyChanged(VARIANCE);
                OnPropertyChanged(REFERENCE_TEMP);
                OnPropertyChanged(OEPRATING_RANGE_MIN);
                OnPropertyChanged(OEPRATING_RANGE_MAX);

                return result;
            }
        }

        #endregion

        #region - Events -

        /// <summary>
        /// Triggered when Unit value is changed
        /// </summary>
        public event EventHandler<UnitChangeEventArgs> UnitChange;

        #endregion

        /// <summary>
        /// Compares handler method names case-insensitively and ignores the target object, so any
        /// handler whose method has that name counts; returns false when nothing is subscribed.
        /// </summary>
        public bool IsEventUnitChangedRegistered(string methodName)
        {
            if (UnitChange != null)
            {
                var methodList = UnitChange.GetInvocationList();
                if (methodList != null)
                {
                    if (methodList.Count(p => p.Method.Name.Equals(methodName,
                         StringComparison.InvariantCultureIgnoreCase)) > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #region - IDataErrorInfo -

        string IDataErrorInfo.Error
        {
            get
            {
                // No object-level error is reported; errors come only from the per-property
                // indexer.
                return null;
            }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                return PerformValidation(columnName);
            }
        }

        /// <summary>
        /// UserDefinedHandler to the Data Error Event of IDataErrorInfo
        /// </summary>
        /// <param name="propertyName">Property Name</param>
        /// <returns>Error Message</returns>
        private string PerformValidation(string propertyName)
        {
            string result = null;
            // The separator follows the current culture, as float.TryParse does, so the decimal
            // check agrees with how the text is parsed.
            var parseCharacter = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string[] parseCharacters = { parseCharacter };
            var decimalCount = 5;
            switch (propertyName)
            {
                case REFERENCE_TEMP:
                    float value;
                    // On the first query the flag is still set, so no error is returned; the flag
                    // is cleared below, and later queries run the checks.
                    if (!mFirstTimeLoad[REFERENCE_TEMP])
                    {
                        if (string.IsNullOrEmpty(ReferenceTemp))
                        {
                            // The checks run in order and the first failure wins: empty, then not
                            // a number, then too many decimals.
                            result = Properties.Resources.ValueRequired;
                        }
                        else if (!float.TryParse(ReferenceTemp, out value))
                        {
                            result = Properties.Resources.ValueMustBeNumeric;
                        }
                        else if (ReferenceTemp.IndexOf(parseCharacter) > -1)
                        {
                            decimalCount = 5;
                            // The separator is known to be present, so index 1 exists. With a "."
                            // separator, "20.123456" gives "123456", six digits over the limit of
                            // five, while "20.12345" passes.
                            var strChar = ReferenceTemp.Split(parseCharacters, StringSplitOptions.None)[1];
                            if (strChar.Length > decimalCount)
                            {
                                // The {0} placeholder in the resource text is replaced with the
                                // limit, 5.
                                result = Properties.Resources.DecimalPartViolation.Replace("{0}", decimalCount.ToString());
                            }
                        }
                    }

                    mFirstTimeLoad[REFERENCE_TEMP] = false;
                    break;
            }

            // Any other property name, including the four other fields, returns null, which means
            // no error.
            return result;
        }

        #endregion
    }
}
