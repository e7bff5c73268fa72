using System;
using System.ComponentModel;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidOperatingRangeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.Resource.Properties;
using Welbetor.IA.Dyf.Fcw.UI.Common.Attributes;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.UI.ViewModel.Data;
using System.Globalization;

namespace Welbetor.IA.Dyf.Fcw.UI.FluidOperatingRangeSetup
{
    /// <summary>
    /// The view model for LiquidOperatingRangeSetup.
    /// </summary>
    public class LiquidOperatingRangeSetupViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// The initial value.
        /// </summary>
        private const double InitialValue = -999999;

        /// <summary>
        /// The minimum temperature.
        /// </summary>
        private string minimumTemperature;

        /// <summary>
        /// The maximum temperature.
        /// </summary>
        private string maximumTemperature;

        /// <summary>
        /// The temperature data.
        /// </summary>
        private TemperatureDataViewModel temperatureData;

        /// <summary>
        /// The reference temperature data value.
        /// </summary>
        private string referenceTemperatureDataValue;

        /// <summary>
        /// The reference temperature data.
        /// </summary>
        private TemperatureDataViewModel referenceTemperatureData;

        /// <summary>
        /// The error.
        /// </summary>
        private string error;

        /// <summary>
        /// The boolean current region value.
        /// </summary>
        private bool isJapanCurrentRegion;

        /// <summary>
        /// The operating range info.
        /// </summary>
        private FluidOperatingRangeInfo operatingRangeInfo;

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid
        {
            get
            {
                // Runs the IDataErrorInfo indexer for each [Validate] property. Each call
                // overwrites the shared error field, so Error afterwards holds only the last
                // property's result.
                DataErrorInfoValidationResult validationResult = DataErrorInfoValidationUtil.Validate(this);
                return validationResult.IsValid;
            }
        }

        /// <summary>
        /// Gets or sets the minimum temperature.
        /// </summary>
        /// <value>
        /// The minimum temperature.
        /// </value>
        [Validate("MinimumTemperature")]
        public string MinimumTemperature
        {
            get { return this.minimumTemperature; }
            set
            {
                this.minimumTemperature = value;
                // Raises the change for the maximum as well, because the min/max ordering error
                // shown on the maximum depends on this value and must be re-evaluated.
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
            get { return this.maximumTemperature; }
            set
            {
                this.maximumTemperature = value;
                // Raises the change for the minimum as well, so its ordering error is re-evaluated
                // when the maximum changes.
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
            get { return this.TemperatureData.DataValue.Unit; }
            set
            {
                this.TemperatureData.DataValue.Unit = value;
                // Changing the unit alters the DIPPR range check for both bounds, so both are
                // revalidated.
                this.OnPropertyChanged("MaximumTemperature");
                this.OnPropertyChanged("MinimumTemperature");
                this.OnPropertyChanged("TemperatureUnit");
            }
        }

        /// <summary>
        /// Gets or sets the data value of temperature data.
        /// </summary>
        /// <value>
        /// The data value.
        /// </value>
        public TemperatureDataViewModel TemperatureData
        {
            get
            {
                // Created lazily so the unit properties always have an instance to read and write.
                if (temperatureData == null)
                {
                    temperatureData = new TemperatureDataViewModel();
                }

                return this.temperatureData;
            }

            set
            {
                temperatureData = value;
            }
        }

        /// <summary>
        /// Gets or sets the reference temperature data data value.
        /// </summary>
        /// <value>
        /// The data value.
        /// </value>
        [Validate("ReferenceTemperatureDataValue")]
        public string ReferenceTemperatureDataValue
        {
            get { return this.referenceTemperatureDataValue; }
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
            get { return this.ReferenceTemperatureData.DataValue.Unit; }
            set
            {
                this.ReferenceTemperatureData.DataValue.Unit = value;
                // The reference value's range check depends on its unit, so the value is
                // revalidated as well.
                this.OnPropertyChanged("ReferenceTemperatureDataValue");
                this.OnPropertyChanged("ReferenceTemperatureUnit");
            }
        }

        /// <summary>
        /// Gets or sets the reference temperature data.
        /// </summary>
        /// <value>
        /// The reference temperature data.
        /// </value>
        public TemperatureDataViewModel ReferenceTemperatureData
        {
            get
            {
                if (referenceTemperatureData == null)
                {
                    referenceTemperatureData = new TemperatureDataViewModel();
                }

                return this.referenceTemperatureData;
            }

            set
            {
                referenceTemperatureData = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LiquidOperatingRangeSetupViewModel" /> class.
        /// </summary>
        public LiquidOperatingRangeSetupViewModel()
        {
            // The region is read once at construction and used only when Initialize picks the
            // units.
            isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
        }

        /// <summary>
        /// Initialize.
        /// </summary>
        /// <param name="operatingRangeInformation">The operating range information.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when operatingRangeInformation is null.</exception>
        public void Initialize(FluidOperatingRangeInfo operatingRangeInformation)
        {
            // Initialize must run before validation or StoreValues, because both dereference
            // operatingRangeInfo.
            if (operatingRangeInformation == null)
            {
                throw new ArgumentNullException("operatingRangeInformation");
            }

            this.operatingRangeInfo = operatingRangeInformation;
            // A stored value equal to InitialValue (-999999) means "not yet set" and is shown as
            // 0. Equals on a double is an exact comparison, so something like -999999.0001 is
            // shown as is.
            double minimumTemp = this.operatingRangeInfo.MinimumTemperature.Equals(LiquidOperatingRangeSetupViewModel.InitialValue) 
                ? 0 : this.operatingRangeInfo.MinimumTemperature;
            this.MinimumTemperature = minimumTemp.ToString(CultureInfo.CurrentCulture);

            double maximumTemp = this.operatingRangeInfo.Temperature.Value.Equals(LiquidOperatingRangeSetupViewModel.InitialValue)
                ? 0 : this.operatingRangeInfo.Temperature.Value;
            this.MaximumTemperature = maximumTemp.ToString(CultureInfo.CurrentCulture);

            // In the Japan region a unit outside the SI TemperatureUnits enum is cleared to None,
            // which the TemperatureUnit validation then reports as an error. The check casts the
            // unit to int because it is tested against a different enum type.
            if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI.TemperatureUnits), (int)this.operatingRangeInfo.Temperature.Unit))
            {
                this.TemperatureUnit = TemperatureUnits.None;
            }
            else if (Enum.IsDefined(typeof(TemperatureUnits), (int)this.operatingRangeInfo.Temperature.Unit))
            {
                this.TemperatureUnit = this.operatingRangeInfo.Temperature.Unit;
            }

            double referenceTemperature = this.operatingRangeInfo.ReferenceTemperature.Value.Equals(LiquidOperatingRangeSetupViewModel.InitialValue)
                ? 0 : this.operatingRangeInfo.ReferenceTemperature.Value;
            this.ReferenceTemperatureDataValue = referenceTemperature.ToString(CultureInfo.CurrentCulture);

            if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI.TemperatureUnits), (int)this.operatingRangeInfo.ReferenceTemperature.Unit))
            {
                this.ReferenceTemperatureUnit = TemperatureUnits.None;
            }
            else if (Enum.IsDefined(typeof(TemperatureUnits), this.operatingRangeInfo.ReferenceTemperature.Unit))
            {
                this.ReferenceTemperatureUnit = this.operatingRangeInfo.ReferenceTemperature.Unit;
            }
        }

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        /// <value>The error message for the property. The default is an empty string ("").</value>
        public string Error
        {
            get { return this.error; }
        }

        /// <summary>
        /// Gets the <see cref="System.String"/> with the specified property name.
        /// </summary>
        /// <value>
        /// The <see cref="System.String"/>.
        /// </value>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        /// value of the specific property.
        /// </returns>
        public string this[string propertyName]
        {
            get
            {
                return this.PerformValidation(propertyName);
            }
        }

        /// <summary>
        /// Performs the validation.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        /// error messages.
        /// </returns>
        private string PerformValidation(string propertyName)
        {
            // Clearing error first means a property with no problem, or an unknown property name,
            // returns an empty string.
            this.error = string.Empty;
            double result;
            switch (propertyName)
            {
                case "TemperatureUnit":
                    if (this.TemperatureUnit == TemperatureUnits.None)
                    {
                        this.error = Errors.TemperatureInvalidUnitErrorMessage204;
                    }

                    break;

                case "MinimumTemperature":
                    if (string.IsNullOrEmpty(this.minimumTemperature))
                    {
                        this.error = Errors.MinimumTemperatureInvalidValueErrorMessage105;
                    }
                    else
                    {
                        // The parse uses the current culture with NumberStyles.Float, matching the
                        // current-culture ToString in Initialize. For example, "1,5" is read as
                        // 1.5 under a comma-decimal culture.
                        if (!double.TryParse(this.minimumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                        {
                            this.error = Errors.InvalidValueErrorMessage20;
                        }
                        else if (double.TryParse(this.maximumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                        {
                            this.error = this.CheckTemperature(false);
                        }
                    }

                    break;

                case "MaximumTemperature":
                    if (string.IsNullOrEmpty(this.maximumTemperature))
                    {
                        this.error = Errors.MaximumTemperatureInvalidValueErrorMessage107;
                    }
                    else
                    {
                        if (!double.TryParse(this.maximumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                        {
                            this.error = Errors.InvalidValueErrorMessage20;
                        }
                        else if (double.TryParse(this.minimumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                        {
                            this.error = this.CheckTemperature(true);
                        }
                    }

                    break;

                case "ReferenceTemperatureUnit":
                    if (this.ReferenceTemperatureUnit == TemperatureUnits.None)
                    {
                        this.error = Errors.ReferenceTemperatureInvalidUnitErrorMessage500;
                    }

                    break;

                case "ReferenceTemperatureDataValue":
                    if (string.IsNullOrEmpty(this.referenceTemperatureDataValue))
                    {
                        this.error = Errors.ReferenceTemperatureInvalidValueErrorMessage104;
                    }
                    else if (!double.TryParse(this.referenceTemperatureDataValue, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                    {
                        this.error = Errors.InvalidValueErrorMessage20;
                    }
                    else if (this.operatingRangeInfo.FluidCat == 1)
                    {
                        // The DIPPR limits are checked only when FluidCat is 1.
                        this.error = Validator.CheckRefTemperatureRange(this.ReferenceTemperatureData.DataValue.Unit, result, this.operatingRangeInfo.DipprInfo.DipprTmin, this.operatingRangeInfo.DipprInfo.DipprTmax);
                    }

                    break;
            }

            return this.error;
        }

        /// <summary>
        /// Checks the temperature with given constraints.
        /// </summary>
        /// <param name="isMaxTemperature">is max temperature</param>
        /// <returns>
        /// error message if any else empty string.
        /// </returns>
        private string CheckTemperature(bool isMaxTemperature)
        {
            string temperatureError = string.Empty;

            // Check the exclusively used temperatures are derived from the DIPPR selected data or not.
            double minTemperature = Convert.ToDouble(this.minimumTemperature, CultureInfo.CurrentCulture);
            double maxTemperature = Convert.ToDouble(this.maximumTemperature, CultureInfo.CurrentCulture);
            temperatureError = Validator.CheckTemperature(minTemperature, maxTemperature);

            if (string.IsNullOrEmpty(temperatureError) && this.operatingRangeInfo.FluidCat == 1)
            {
                // The range check runs only after the basic min/max check passes and only when
                // FluidCat is 1; isMaxTemperature tells the validator which bound the message is
                // about.
                temperatureError = Validator.CheckTemperatureRange(
                this.TemperatureData.DataValue.Unit,
                minTemperature,
                maxTemperature,
                this.operatingRangeInfo.DipprInfo.DipprTmin,
                this.operatingRangeInfo.DipprInfo.DipprTmax,
                isMaxTemperature);
            }

            return temperatureError;
        }

        /// <summary>
        /// Stores the values.
        /// </summary>
        /// <returns>returns FluidOperatingRangeInfo after storing the values from view model</returns>
        public FluidOperatingRangeInfo StoreValues()
        {
            this.operatingRangeInfo.MinimumTemperature = Convert.ToDouble(this.minimumTemperature, CultureInfo.CurrentCulture);
            this.operatingRangeInfo.Temperature.Value = Convert.ToDouble(this.maximumTemperature, CultureInfo.CurrentCulture);
            this.operatingRangeInfo.Temperature.Unit = this.TemperatureData.DataValue.Unit;

            this.operatingRangeInfo.ReferenceTemperature.Value = Convert.ToDouble(this.referenceTemperatureDataValue, CultureInfo.CurrentCulture);
            this.operatingRangeInfo.ReferenceTemperature.Unit = this.ReferenceTemperatureData.DataValue.Unit;
            return this.operatingRangeInfo;
        }
    }
}
