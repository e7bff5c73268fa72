/*
 * Exposes temperature settings (a reference temperature and an operating range minimum and
 * maximum) for binding, in a selectable unit, and validates them through IDataErrorInfo. Each
 * field is held twice: as raw text that the UI edits and as a decimal in the settings model. A
 * text setter stores whatever was typed, pushes it to the model only if it parses, and raises
 * change notifications; the binding then queries the indexer, which runs PerformValidation.
 * Assigning a whole model refreshes the text fields and selects the unit without raising
 * UnitChange, and each field's error stays hidden the first time it is queried.
 */
namespace Welbetor.IA.Rcct4.UI.Concentration.Standard
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using Welbetor.IA.Rcct.Common;

    /// <summary>
    /// ViewModel for Temperature Settings Control
    /// </summary>
    public class TemperatureViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Collection of Temperature Units
        /// </summary>
        private List<UnitDetail> mTemperatureUnits;

        /// <summary>
        /// Model which contains the data
        /// </summary>
        private Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel.TemperatureSettings mTemperatureSettings;

        /// <summary>
        /// Wrapper string for ReferenceTemperature
        /// </summary>
        private string mReferenceTemp;

        /// <summary>
        /// Wrapper string for OperatingRange Min
        /// </summary>
        private string mOperatingRangeMin;

        /// <summary>
        /// Wrapper string for OperatingRange Max
        /// </summary>
        private string mOperatingRangeMax;

        /// <summary>
        /// Collection of values indicates if it is first time load. 
        /// When it is first time load, no error will be shown
        /// Afterwards, the error should be shown
        /// </summary>
        private Dictionary<string, bool> mFirstTimeLoad;

        /// <summary>
        /// Constant: ReferenceTemp
        /// </summary>
        private const string REFERENCE_TEMP = "ReferenceTemp";

        /// <summary>
        /// Constant: Operating Range Min
        /// </summary>
        private const string OEPRATING_RANGE_MIN = "OperatingRangeMin";

        /// <summary>
        /// Constant: Operating Range Max
        /// </summary>
        private const string OEPRATING_RANGE_MAX = "OperatingRangeMax";

        /// <summary>
        /// Constant: Min Default value
        /// </summary>
        private const string MIN_TEMP_DEF = "0";

        /// <summary>
        /// Constant: Max Default value
        /// </summary>
        private const string MAX_TEMP_DEF = "100";

        /// <summary>
        /// Temperature Minimum Value in Deg C
        /// </summary>
        private decimal minRangeinDegC = (decimal)-273.15;

        /// <summary>
        /// Temperature Maximum value in Deg C
        /// </summary>
        private decimal maxRangeinDegC = 400;

        /// <summary>
        /// Check and notify program that data has been updated from Model/ other sender, not from itself
        /// </summary>
        private bool mUpdatedFromModel = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="TemperatureViewModel" /> class.
        /// </summary>
        public TemperatureViewModel()
        {
            // Reading Unit here goes through the TemperatureSettings getter, which lazily builds
            // default settings (reference 20, range 0 to 100) and their text forms. The setter
            // ignores null, so nothing is selected if the list has no °C entry.
            this.Unit = this.TemperatureUnits.Find(p => p.UnitKey == EnumUnit.kUnitDegC);

            // The keys must match the property names passed to OnPropertyChanged, because
            // PerformValidation indexes this dictionary with the name it is asked about.
            this.mFirstTimeLoad = new Dictionary<string, bool>();
            this.mFirstTimeLoad.Add(REFERENCE_TEMP, true);
            this.mFirstTimeLoad.Add(OEPRATING_RANGE_MIN, true);
            this.mFirstTimeLoad.Add(OEPRATING_RANGE_MAX, true);
        }

        /// <summary>
        /// Event UnitChange declaration
        /// </summary>
        public event EventHandler<UnitChangeEventArgs> UnitChange;

        /// <summary>
        /// Gets or sets Temperature Unit
        /// </summary>
        public UnitDetail Unit
        {
            get
            {
                return this.TemperatureSettings.CommonSettings.Unit;
            }

            set
            {
                if (value != null)
                {
                    // When the model has no unit yet, the new key is reported as the previous one
                    // too, so the first assignment reports an unchanged unit.
                    var previous = this.TemperatureSettings.CommonSettings.Unit == null ? value.UnitKey : this.TemperatureSettings.CommonSettings.Unit.UnitKey;
                    this.TemperatureSettings.CommonSettings.Unit = value;
                    // A model load (TemperatureSettings setter) sets mUpdatedFromModel so that
                    // restoring the stored unit is not reported as a user change.
                    if (this.mUpdatedFromModel == false)
                    {
                        if (this.UnitChange != null)
                        {
                            this.UnitChange.Invoke(this, new UnitChangeEventArgs(previous, this.TemperatureSettings.CommonSettings.Unit.UnitKey));
                        }
                    }

                    // The flag is cleared on every non-null assignment, so only the single Unit
                    // assignment that follows a model load is kept silent.
                    this.mUpdatedFromModel = false;
                    this.OnPropertyChanged("Unit");
                }
            }
        }

        /// <summary>
        /// Gets the temperature units.
        /// Collection of Temperature Units
        /// </summary>
        public List<UnitDetail> TemperatureUnits
        {
            get
            {
                // Built once on first read and reused, so entries found with Find keep the same
                // object identity across calls.
                if (this.mTemperatureUnits == null)
                {
                    this.mTemperatureUnits = UnitDetail.GetTemperatureUnits();
                }

                return this.mTemperatureUnits;
            }
        }

        /// <summary>
        /// Gets or sets the temperature settings.
        /// Model which contains the data
        /// </summary>
        public Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel.TemperatureSettings TemperatureSettings
        {
            get
            {
                // The default model's values are expressed in °C, matching the unit the
                // constructor selects.
                if (this.mTemperatureSettings == null)
                {
                    this.mTemperatureSettings = new Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel.TemperatureSettings { ReferenceTemperature = 20 };
                    this.mTemperatureSettings.TemperatureRange.Minimum = decimal.Zero;
                    this.mTemperatureSettings.TemperatureRange.Maximum = 100; // default is deg C
                    
                    // The text fields are seeded together with the model so the getters never
                    // return null before a model is assigned.
                    this.mReferenceTemp = mTemperatureSettings.ReferenceTemperature.ToString(CultureInfo.CurrentCulture);
                    this.mOperatingRangeMin = ConversionUtility.ToDecimalString(this.mTemperatureSettings.TemperatureRange.Minimum);
                    this.mOperatingRangeMax = ConversionUtility.ToDecimalString(this.mTemperatureSettings.TemperatureRange.Maximum);
                }

                return this.mTemperatureSettings;
            }

            set
            {
                this.mTemperatureSettings = value;
                // Consumed and cleared by the Unit setter further down in this setter.
                this.mUpdatedFromModel = true;

                var result = decimal.MinValue;

                // A text field is refreshed from the new model only when its current text parses;
                // text that does not parse is left in place, so its error stays visible after the
                // load.
                if (decimal.TryParse(this.mReferenceTemp.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                {
                    this.mReferenceTemp = ConversionUtility.ToDecimalString(this.TemperatureSettings.ReferenceTemperature);
                }

                if (decimal.TryParse(this.mOperatingRangeMin.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                {
                    this.mOperatingRangeMin = ConversionUtility.ToDecimalString(this.mTemperatureSettings.TemperatureRange.Minimum);
                }

                if (decimal.TryParse(this.mOperatingRangeMax.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                {
                    this.mOperatingRangeMax = ConversionUtility.ToDecimalString(this.mTemperatureSettings.TemperatureRange.Maximum);
                }

                // Looks up the entry from TemperatureUnits with the model's unit key, so Unit ends
                // up holding an instance from that list rather than the model's own object.
                UnitDetail unit = this.TemperatureUnits.Find(p => p.UnitKey == mTemperatureSettings.CommonSettings.Unit.UnitKey);
                if (unit != null)
                {
                    this.Unit = unit;
                }

                // Raised for all three fields because their text may have changed above and their
                // validation results depend on the new model.
                this.OnPropertyChanged(REFERENCE_TEMP);
                this.OnPropertyChanged(OEPRATING_RANGE_MIN);
                this.OnPropertyChanged(OEPRATING_RANGE_MAX);
            }
        }

        /// <summary>
        /// Gets or sets Reference Temp
        /// </summary>
        public string ReferenceTemp
        {
            get
            {
                return this.mReferenceTemp;
            }

            set
            {
                // The raw text is always stored, even when it does not parse, so the UI shows
                // exactly what was typed and validation can report it.
                this.mReferenceTemp = value;

                var result = decimal.MinValue;

                // Parsed with the current culture and NumberStyles.Float (sign, decimal point and
                // exponent allowed). If parsing fails, the model keeps its last valid value:
                // typing "abc" over 20 leaves ReferenceTemperature at 20.
                if (decimal.TryParse(this.mReferenceTemp.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                {
                    this.TemperatureSettings.ReferenceTemperature = result;
                }

                this.OnPropertyChanged(REFERENCE_TEMP);
            }
        }

        /// <summary>
        /// Gets or sets OperatingRange Min
        /// </summary>
        public string OperatingRangeMin
        {
            get
            {
                return this.mOperatingRangeMin;
            }

            set
            {
                // Same text-then-model pattern as ReferenceTemp.
                this.mOperatingRangeMin = value;

                var result = decimal.MinValue;

                if (decimal.TryParse(this.mOperatingRangeMin.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                {
                    this.TemperatureSettings.TemperatureRange.Minimum = result;
                }

                // The other two fields are re-notified because their checks read this minimum:
                // maximum must exceed it, and the reference temperature must lie at or above it.
                this.OnPropertyChanged(OEPRATING_RANGE_MIN);
                this.OnPropertyChanged(OEPRATING_RANGE_MAX);
                this.OnPropertyChanged(REFERENCE_TEMP);
            }
        }

        /// <summary>
        /// Gets or sets OperatingRange Max
        /// </summary>
        public string OperatingRangeMax
        {
            get
            {
                return this.mOperatingRangeMax;
            }

            set
            {
                this.mOperatingRangeMax = value;

                var result = decimal.MinValue;

                if (decimal.TryParse(this.mOperatingRangeMax.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                {
                    this.TemperatureSettings.TemperatureRange.Maximum = result;
                }

                // Notifies minimum and reference too, since both are validated against the
                // maximum.
                this.OnPropertyChanged(OEPRATING_RANGE_MAX);
                this.OnPropertyChanged(OEPRATING_RANGE_MIN);
                this.OnPropertyChanged(REFERENCE_TEMP);
            }
        }

        /// <summary>
        /// Gets a value indicating whether if this instance contains data error.
        /// Check if the program contains error
        /// </summary>
        public bool ContainsDataError
        {
            // Reading this property has side effects: it turns off first-load suppression for
            // every field and raises change notifications so bound controls re-query and show any
            // errors.
            get
            {
                var result = false;

                // Loop through keys of dictionary
                // Set the firstTime flag to false so that error will be shown
                // Do the validation. If there is error then mark the result
                IDataErrorInfo errorInterface = (IDataErrorInfo)this;
                // Keys are copied to a list so the dictionary can be written inside the loop
                // without disturbing its enumeration.
                var keys = mFirstTimeLoad.Keys.ToList();

                foreach (var key in keys)
                {
                    // Cleared before the query so PerformValidation reports the real error instead
                    // of the silent first-load result.
                    this.mFirstTimeLoad[key] = false;

                    // The loop does not stop at the first error, so every field's flag is cleared
                    // and every field is validated.
                    if (!string.IsNullOrEmpty(errorInterface[key]))
                    {
                        result = true;                        
                    }                   
                }

                this.OnPropertyChanged(REFERENCE_TEMP);
                this.OnPropertyChanged(OEPRATING_RANGE_MIN);
                this.OnPropertyChanged(OEPRATING_RANGE_MAX);

                return result;
            }
        }

        /// <summary>
        /// Check if the Unit Change Event is registered
        /// </summary>
        /// <param name="methodName">method name</param>
        /// <returns>boolean</returns>
        public bool IsEventUnitChangedRegistered(string methodName)
        {
            if (this.UnitChange != null)
            {
                Delegate[] delegates = this.UnitChange.GetInvocationList();

                if (delegates != null)
                {
                    // Matches by handler method name only, ignoring case and the target object, so
                    // any subscribed method with that name counts.
                    if (delegates.Count(p => p.Method.Name.Equals(methodName, StringComparison.InvariantCultureIgnoreCase)) > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Gets a message that describes any error.
        /// </summary>
        string IDataErrorInfo.Error
        {
            // No object-level error; all messages are per property via the indexer.
            get { return null; }
        }

        /// <summary>
        /// Gets error message for the property with the given name.
        /// Do the validation
        /// </summary>
        /// <param name="columnName">Property Name</param>
        /// <returns>error message</returns>
        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                return this.PerformValidation(columnName);
            }
        }

        /// <summary>
        /// Perform Validation and return the error messages
        /// </summary>
        /// <param name="propertyName">Property Name</param>
        /// <returns>error message</returns>
        private string PerformValidation(string propertyName)
        {
            // A null result means the property is valid; names other than the three handled below
            // also return null.
            string messages = null;

            var result = decimal.MinValue;

            switch (propertyName)
            {
                case REFERENCE_TEMP:

                    // On the first query for this field the checks are skipped and null is
                    // returned; the flag is cleared at the end of the case so later queries
                    // validate.
                    if (this.mFirstTimeLoad[REFERENCE_TEMP] == false)
                    {
                        if (string.IsNullOrEmpty(this.ReferenceTemp))
                        {
                            messages = Properties.Resources.ValueRequired;
                        }
                        else if (decimal.TryParse(this.ReferenceTemp, NumberStyles.Float, CultureInfo.CurrentCulture, out result) == false)
                        {
                            // The bounds in the message are the decimal limits converted to float
                            // and printed in general format, about ±7.9E+28.
                            messages = string.Format(Properties.Resources.MustBeDecimalValueFormat, Convert.ToSingle(decimal.MinValue).ToString("g"), Convert.ToSingle(decimal.MaxValue).ToString("g"));
                        }
                        else
                        {
                            try
                            {
                                // The minimum, maximum and reference are all converted from the
                                // current unit to the internal unit before comparing, so the range
                                // test happens on one common scale. The bounds come from the
                                // model, which holds the last values that parsed.
                                var min = ConversionUtility.ToInternalUnit(this.TemperatureSettings.TemperatureRange.Minimum, this.Unit.UnitKey);
                                var max = ConversionUtility.ToInternalUnit(this.TemperatureSettings.TemperatureRange.Maximum, this.Unit.UnitKey);
                                var refTemp = ConversionUtility.ToInternalUnit(result, this.Unit.UnitKey);

                                // The bounds are inclusive: with a range of 0 to 100, a reference
                                // of 100 passes and 150 gets the out-of-range message.
                                if (refTemp < min || refTemp > max)
                                {
                                    messages = Properties.Resources.ReferenceTempMustWithinRange;
                                }
                            }
                            catch (OverflowException ex)
                            {
                                // Overflow during conversion is logged and reported as an invalid
                                // value instead of propagating to the binding engine.
                                LoggerUtility.Log(ex.Message, ex.StackTrace);
                                messages = Properties.Resources.InvalidValue;
                            }
                        }
                    }

                    // Cleared even when checks were skipped, which is what makes the next query
                    // validate.
                    this.mFirstTimeLoad[REFERENCE_TEMP] = false;
                    break;
                case OEPRATING_RANGE_MIN:

                    if (this.mFirstTimeLoad[OEPRATING_RANGE_MIN] == false)
                    {
                        if (string.IsNullOrEmpty(this.OperatingRangeMin))
                        {
                            messages = Properties.Resources.ValueRequired;
                        }
                        else if (decimal.TryParse(this.OperatingRangeMin, NumberStyles.Float, CultureInfo.CurrentCulture, out result) == false)
                        {
                            messages = string.Format(Properties.Resources.MustBeDecimalValueFormat, Convert.ToSingle(decimal.MinValue).ToString("g"), Convert.ToSingle(decimal.MaxValue).ToString("g"));
                        }
                        else
                        {
                            // The lower limit is stored in °C (-273.15, absolute zero) and
                            // converted into the displayed unit when another unit is selected.
                            var lowWarn = this.Unit.UnitKey == EnumUnit.kUnitDegC ? this.minRangeinDegC : ConversionUtility.ToAnotherDisplayUnit(this.minRangeinDegC, EnumUnit.kUnitDegC, this.Unit.UnitKey);

                            // The ordering check comes first: with minimum 50 and maximum 50, only
                            // MinOperatingRangeError is reported, even if a limit is also
                            // exceeded.
                            if (this.TemperatureSettings.TemperatureRange.Minimum >= this.TemperatureSettings.TemperatureRange.Maximum)
                            {
                                messages = Properties.Resources.MinOperatingRangeError;
                            }
                            else if (this.TemperatureSettings.TemperatureRange.Minimum < lowWarn)
                            {
                                messages = string.Format(Properties.Resources.LowerTemperatureLimit, lowWarn, this.Unit.UnitDescription);
                            }
                        }
                    }

                    this.mFirstTimeLoad[OEPRATING_RANGE_MIN] = false;
                    break;
                case OEPRATING_RANGE_MAX:
                    if (this.mFirstTimeLoad[OEPRATING_RANGE_MAX] == false)
                    {
                        if (string.IsNullOrEmpty(this.OperatingRangeMax))
                        {
                            messages = Properties.Resources.ValueRequired;
                        }
                        else if (decimal.TryParse(this.OperatingRangeMax, NumberStyles.Float, CultureInfo.CurrentCulture, out result) == false)
                        {
                            messages = string.Format(Properties.Resources.MustBeDecimalValueFormat, Convert.ToSingle(decimal.MinValue).ToString("g"), Convert.ToSingle(decimal.MaxValue).ToString("g"));
                        }
                        else
                        {
                            // The upper limit is 400 °C, converted into the displayed unit when
                            // another unit is selected.
                            var highWarn = this.Unit.UnitKey == EnumUnit.kUnitDegC ? this.maxRangeinDegC : ConversionUtility.ToAnotherDisplayUnit(this.maxRangeinDegC, EnumUnit.kUnitDegC, this.Unit.UnitKey);

                            // Mirrors the minimum's ordering check, so when the two are equal both
                            // fields show an error.
                            if (this.TemperatureSettings.TemperatureRange.Maximum <= this.TemperatureSettings.TemperatureRange.Minimum)
                            {
                                messages = Properties.Resources.MaxOperatingRangeError;
                            }
                            else if (this.TemperatureSettings.TemperatureRange.Maximum > highWarn)
                            {
                                messages = string.Format(Properties.Resources.UpperTemperatureLimit, highWarn, this.Unit.UnitDescription);
                            }
                        }
                    }

                    // Same first-load handling as the other two cases.
                    this.mFirstTimeLoad[OEPRATING_RANGE_MAX] = false;
                    break;
            }

            return messages;
        }
    }
}
