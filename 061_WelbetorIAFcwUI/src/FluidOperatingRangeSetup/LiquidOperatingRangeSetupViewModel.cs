/*
 * Lets a view edit a liquid's operating range and writes the edits back: a minimum temperature, a
 * maximum temperature with its unit, and a reference temperature with its unit. The three values
 * are kept as strings so that any text can be bound. Initialize copies a FluidOperatingRangeInfo
 * into these strings and into two TemperatureDataViewModel unit holders, and it must run before
 * validation or StoreValues, because both read the stored info object. The view then queries
 * errors through the IDataErrorInfo indexer, which goes through PerformValidation,
 * CheckTemperature and Validator. StoreValues converts the strings back into the same info object
 * and returns it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Globalization;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.FluidOperatingRangeSetup;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.UI.Common.Attributes;
using Welbetor.IA.Fcw.UI.Common.Utility;
using Welbetor.IA.Fcw.UI.ViewModel.Data;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Resource.Properties;
using SITemperatureUnits = Welbetor.IA.Fcw.Datatypes.Units.SI.TemperatureUnits;

namespace Welbetor.IA.Fcw.UI.FluidOperatingRangeSetup
{
    /// <summary>
    /// Each validation result is written to the shared error field, so Error always shows the
    /// outcome of the most recent property query.
    /// </summary>
    public class LiquidOperatingRangeSetupViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Initial Value
        /// </summary>
        private const double InitialValue = -999999d;

        /// <summary>
        /// minimum Temperature
        /// </summary>
        private string minimumTemperature;

        /// <summary>
        /// maximum Temperature
        /// </summary>
        private string maximumTemperature;

        /// <summary>
        /// Reference Temperature
        /// </summary>
        private string referenceTemperatureDataValue;

        /// <summary>
        /// Error popup string
        /// </summary>
        private string error;

        /// <summary>
        /// Boolean variable for checking the Current Region is Japan
        /// </summary>
        private bool isJapanCurrentRegion;

        /// <summary>
        /// Gets or sets the minimum temperature.
        /// </summary>
        /// <value>
        /// The minimum temperature.
        /// </value>
        [Validate("MinimumTemperature")]
        public string MinimumTemperature
        {
            get
            {
                return this.minimumTemperature;
            }

            set
            {
                this.minimumTemperature = value;
                // Both names are raised because the minimum and maximum are checked against each
                // other. For example, with min 50 and max 40, editing min to 30 also makes the
                // view ask for max's error again, so the stale error there clears.
                this.OnPropertyChanged("MinimumTemperature");
                this.OnPropertyChanged("MaximumTemperature");

            }
        }

        /// <summary>
        /// Gets or sets the maximum temperature.
        /// </summary>
        /// <value>
        /// The maximum temperature.
        /// </value>
        [Validate("MaximumTemperature")]
        public string MaximumTemperature
        {
            get
            {
                return this.maximumTemperature;
            }

            set
            {
                this.maximumTemperature = value;
                this.OnPropertyChanged("MaximumTemperature");
                this.OnPropertyChanged("MinimumTemperature");
            }
        }

        /// <summary>
        /// Gets or sets the temperature unit.
        /// </summary>
        /// <value>
        /// The temperature unit.
        /// </value>
        [Validate("TemperatureUnit")]
        public TemperatureUnits TemperatureUnit
        {
            get
            {
                return this.TemperatureData.DataValue.Unit;
            }

            set
            {
                // The unit is held in TemperatureData.DataValue and is not kept as its own field.
                // Raising MaximumTemperature and MinimumTemperature re-runs CheckTemperature,
                // whose range check for LiquidDippr fluids reads this unit.
                this.TemperatureData.DataValue.Unit = value;
                this.OnPropertyChanged("MaximumTemperature");
                this.OnPropertyChanged("MinimumTemperature");
                this.OnPropertyChanged("TemperatureUnit");
            }
        }

        /// <summary>
        /// variable containg the calculation option temperature data.
        /// </summary>
        private TemperatureDataViewModel temperatureData;

        /// <summary>
        /// Property containg the calculation option temperature data.
        /// </summary>
        public TemperatureDataViewModel TemperatureData
        {
            get
            {
                // The object is created lazily, so the TemperatureUnit getter always has an
                // instance to read. If the setter below assigns null, the next get creates a fresh
                // instance, and the unit held before is lost.
                if (temperatureData == null)
                {
                    temperatureData = new TemperatureDataViewModel();
                }

                return temperatureData;
            }
            set
            {
                // A replaced instance takes over as the source of TemperatureUnit and of the unit
                // written by StoreValues; no change notification is raised here.
                this.temperatureData = value;
            }
        }

        /// <summary>
        /// Gets or sets the reference temperature.
        /// </summary>
        /// <value>
        /// The reference temperature.
        /// </value>
        [Validate("ReferenceTemperatureDataValue")]
        public string ReferenceTemperatureDataValue
        {
            get
            {
                return this.referenceTemperatureDataValue;
            }

            set
            {
                this.referenceTemperatureDataValue = value;
                this.OnPropertyChanged("ReferenceTemperatureDataValue");
            }
        }

        /// <summary>
        /// Gets or sets the reference temperature unit.
        /// </summary>
        /// <value>
        /// The reference temperature unit.
        /// </value>
        [Validate("ReferenceTemperatureUnit")]
        public TemperatureUnits ReferenceTemperatureUnit
        {
            get
            {
                return this.ReferenceTemperatureData.DataValue.Unit;
            }

            set
            {
                this.ReferenceTemperatureData.DataValue.Unit = value;
                // ReferenceTemperatureDataValue is raised because its LiquidDippr range check
                // reads this unit.
                this.OnPropertyChanged("ReferenceTemperatureDataValue");
                this.OnPropertyChanged("ReferenceTemperatureUnit");
            }
        }

        /// <summary>
        /// variable containg the calculation option reference temperature data.
        /// </summary>
        private TemperatureDataViewModel referenceTemperatureData;

        /// <summary>
        /// Property containg the calculation option reference temperature data.
        /// </summary>
        public TemperatureDataViewModel ReferenceTemperatureData
        {
            get
            {
                // This holder is also created lazily, but it has no setter, so the same instance
                // lasts for the life of the view model.
                if (referenceTemperatureData == null)
                {
                    referenceTemperatureData = new TemperatureDataViewModel();
                }

                return referenceTemperatureData;
            }
        }

        /// <summary>
        /// The Fluid Operating Range related information.
        /// </summary>
        private FluidOperatingRangeInfo operatingRangeInfo;

        /// <summary>
        /// Cultural ID to show error messages corresponding to the language selected
        /// </summary>
        private int cultureID;

        /// <summary>
        /// Initializes a new instance of the <see cref="LiquidOperatingRangeSetupViewModel"/> class.
        /// </summary>
        public LiquidOperatingRangeSetupViewModel()
        {
            // The region is read once, at construction. Initialize uses it to decide which stored
            // units it will accept.
            this.isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
        }

        /// <summary>
        /// Method used to initialize the view values.
        /// </summary>
        /// <param name="operatingRangeInformation">The operating Range Information.</param>
        /// <param name="cultureID">The culture ID.</param>
        public void Initialize(FluidOperatingRangeInfo operatingRangeInformation, int cultureID)
        {
            // A null info object is rejected at once, because every later step reads from it.
            if (operatingRangeInformation == null)
            {
                throw new System.ArgumentNullException("operatingRangeInformation");
            }

            // The object is kept by reference, and StoreValues later writes into this same
            // instance.
            this.operatingRangeInfo = operatingRangeInformation;
            this.cultureID = cultureID;
            // A stored value equal to InitialValue is shown as 0. For example, -999999 becomes
            // "0", while 25.5 becomes "25.5", or "25,5" in a culture that uses a decimal comma.
            // PerformValidation parses with CurrentCulture, so the text round-trips.
            double minTempValue = this.operatingRangeInfo.MinimumTemperature == LiquidOperatingRangeSetupViewModel.InitialValue ? 0d : this.operatingRangeInfo.MinimumTemperature;
            this.MinimumTemperature = minTempValue.ToString(System.Globalization.CultureInfo.CurrentCulture);
            
            // "0" stays in place when Temperature is null; in that case StoreValues does not write
            // the maximum back.
            this.MaximumTemperature = "0";
            if (this.operatingRangeInfo.Temperature != null)
            {
                double MaxTempValue = this.operatingRangeInfo.Temperature.Value == LiquidOperatingRangeSetupViewModel.InitialValue ? 0d : this.operatingRangeInfo.Temperature.Value;
                this.MaximumTemperature = MaxTempValue.ToString(System.Globalization.CultureInfo.CurrentCulture);
                // In the Japan region, a unit whose integer value is not defined in the SI
                // TemperatureUnits enum is set to None, which the TemperatureUnit validation then
                // reports as an error. Otherwise a unit defined in TemperatureUnits is copied, and
                // an undefined value leaves the current unit unchanged.
                if (isJapanCurrentRegion && !Enum.IsDefined(typeof(SITemperatureUnits), (int)this.operatingRangeInfo.Temperature.Unit))
                {
                    this.TemperatureUnit = TemperatureUnits.None;
                }
                else if (Enum.IsDefined(typeof(TemperatureUnits), this.operatingRangeInfo.Temperature.Unit))
                {
                    this.TemperatureUnit = this.operatingRangeInfo.Temperature.Unit;
                }
            }
            
            // The reference value follows the same pattern as the maximum: a default of "0", then
            // a sentinel-to-0 replacement when ReferenceTemperature exists.
            this.ReferenceTemperatureDataValue = "0";
            if (this.operatingRangeInfo.ReferenceTemperature != null)
            {

                double refTempValue = this.operatingRangeInfo.ReferenceTemperature.Value == LiquidOperatingRangeSetupViewModel.InitialValue ? 0d : this.operatingRangeInfo.ReferenceTemperature.Value;
                this.ReferenceTemperatureDataValue = refTempValue.ToString(System.Globalization.CultureInfo.CurrentCulture);
                // The same region rule applies to the reference unit, so a non-SI unit in Japan
                // becomes None and fails the ReferenceTemperatureUnit check.
                if (isJapanCurrentRegion && !Enum.IsDefined(typeof(SITemperatureUnits), (int)this.operatingRangeInfo.ReferenceTemperature.Unit))
                {
                    this.ReferenceTemperatureUnit = TemperatureUnits.None;
                }
                else if (Enum.IsDefined(typeof(TemperatureUnits), this.operatingRangeInfo.ReferenceTemperature.Unit))
                {
                    this.ReferenceTemperatureUnit = this.operatingRangeInfo.ReferenceTemperature.Unit;
                }
            }
        }
        /// <summary>
        /// Gets the error.
        /// </summary>
        /// <value>
        /// The error.
        /// </value>
        public string Error
        {
            get { return error; }
        }

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        /// <param name="propertyName">The name of the property whose error message to get.</param>
        /// <returns>The error message for the property. The default is an empty string ("").</returns>
        public string this[string propertyName]
        {
            get
            {
                // No result is cached; every query from the view runs a full validation for that
                // property.
                return this.PerformValidation(propertyName);
            }
        }

        /// <summary>
        /// Method to validate the given property and get its error message from the resources.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>Error message string.</returns>
        private string PerformValidation(string propertyName)
        {
            // The reset means that a property with no error, or a name no case handles, returns an
            // empty string.
            this.error = string.Empty;
            // This variable is only a target for TryParse, and its parsed value is never used.
            // Only whether the parse succeeded matters.
            double temperature;
            switch (propertyName)
            {
                case "TemperatureUnit":
                    if (this.TemperatureUnit == TemperatureUnits.None)
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "TemperatureInvalidUnitErrorMessage204", this.cultureID) as string;
                    }

                    break;

                // Empty text gives a message specific to the minimum, and text that does not parse
                // gives the generic invalid-value message. If min parses but max does not, min
                // reports nothing here, because max's own query reports that problem.
                case "MinimumTemperature":
                    if (string.IsNullOrEmpty(this.minimumTemperature))
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "MinimumTemperatureInvalidValueErrorMessage105", this.cultureID) as string;
                    }
                    else if (double.TryParse(this.minimumTemperature, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out temperature))
                    {
                        if (double.TryParse(this.maximumTemperature, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out temperature))
                        {
                            this.error = this.CheckTemperature(false);
                        }
                    }
                    else
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                    }

                    break;

                // This case mirrors the minimum case, with the roles swapped, and passes true so
                // that Validator knows the maximum is the field being checked.
                case "MaximumTemperature":
                    if (string.IsNullOrEmpty(this.maximumTemperature))
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "MaximumTemperatureInvalidValueErrorMessage107", this.cultureID) as string;
                    }
                    else if (double.TryParse(this.maximumTemperature, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out temperature))
                    {
                        if (double.TryParse(this.minimumTemperature, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out temperature))
                        {
                            this.error = this.CheckTemperature(true);
                        }
                    }
                    else
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                    }

                    break;

                case "ReferenceTemperatureUnit":
                    if (this.ReferenceTemperatureUnit == TemperatureUnits.None)
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "ReferenceTemperatureInvalidUnitErrorMessage93", this.cultureID) as string;
                    }

                    break;

                // The reference value gets a message for empty text and the generic message for
                // text that does not parse.
                case "ReferenceTemperatureDataValue":
                    if (string.IsNullOrEmpty(this.referenceTemperatureDataValue))
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "ReferenceTemperatureInvalidValueErrorMessage104", this.cultureID) as string;
                    }
                              
                    else if (double.TryParse(this.referenceTemperatureDataValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out temperature))
                    {
                        // Only LiquidDippr fluids get a range check against the DipprTmin and
                        // DipprTmax bounds. For any other category, a parseable number passes.
                        if (this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.LiquidDippr)
                        {
                            temperature = Convert.ToDouble(this.referenceTemperatureDataValue);
                            this.error = Validator.CheckRefTemperatureRange(this.ReferenceTemperatureData.DataValue.Unit, temperature, this.operatingRangeInfo.DipprInfo.DipprTmin, this.operatingRangeInfo.DipprInfo.DipprTmax, this.cultureID);
                        }
                    }
                    else
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                    }

                    break;
                // Properties without a case, such as Error, always validate with no message.
                default:
                    break;
            }

            return this.error;
        }

        /// <summary>
        /// Method used to check the Temperature Validation.
        /// </summary>
        /// <param name="isMaxTemperature">if set to <c>true</c> [is maximum temperature].</param>
        /// <returns></returns>
        private string CheckTemperature(bool isMaxTemperature)
        {
            // Conversion of temperatures from string to double
            string result = string.Empty;
            // Both strings have already passed TryParse with CurrentCulture before this method is
            // called, so these conversions see valid numbers.
            double minTemp = Convert.ToDouble(this.minimumTemperature);
            double maxTemp = Convert.ToDouble(this.maximumTemperature);

            // The general min/max check runs first. The DIPPR bounds check runs only if that
            // passes and the fluid is LiquidDippr, so at most one message is returned.
            result = Validator.CheckTemperature(minTemp, maxTemp, this.cultureID);
            if (string.IsNullOrEmpty(result) && this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.LiquidDippr)
            {
                // The bounds are compared in the unit chosen for the maximum temperature, which is
                // held in TemperatureData; that unit is applied to both the minimum and the
                // maximum.
                result = Validator.CheckTemperatureRange(this.TemperatureData.DataValue.Unit, minTemp, maxTemp, this.operatingRangeInfo.DipprInfo.DipprTmin, this.operatingRangeInfo.DipprInfo.DipprTmax, isMaxTemperature, this.cultureID);
            }

            return result;
        }

        /// <summary>
        /// Method used to store the Values back to the Object.
        /// </summary>
        /// <returns></returns>
        public FluidOperatingRangeInfo StoreValues()
        {
            this.operatingRangeInfo.MinimumTemperature = Convert.ToDouble(this.minimumTemperature);
            // The maximum and reference values are written only when their parts exist, matching
            // the checks in Initialize; otherwise the "0" placeholders are discarded.
            if (this.operatingRangeInfo.Temperature != null)
            {
                this.operatingRangeInfo.Temperature.Value = Convert.ToDouble(this.maximumTemperature);
                // The unit is copied as it stands, including None if the user never picked a valid
                // unit.
                this.operatingRangeInfo.Temperature.Unit = this.TemperatureData.DataValue.Unit;
            }

            if (this.operatingRangeInfo.ReferenceTemperature != null)
            {
                this.operatingRangeInfo.ReferenceTemperature.Value = Convert.ToDouble(this.referenceTemperatureDataValue);
                this.operatingRangeInfo.ReferenceTemperature.Unit = this.ReferenceTemperatureData.DataValue.Unit;
            }
            // The returned object is the same instance passed to Initialize, now changed in place.
            return this.operatingRangeInfo;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        public new bool IsValid
        {
            // Validation is delegated to DataErrorInfoValidationUtil.Validate for this instance.
            // The member hides the base one through new, so code holding a ViewModelBase reference
            // gets the base version instead.
            get { return DataErrorInfoValidationUtil.Validate(this).IsValid; }
        }
    }
}
