namespace Welbetor.IA.Fcw.UI.FluidOperatingRangeSetup
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Controls;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Data;
    using Welbetor.IA.Fcw.Datatypes.FluidOperatingRangeSetup;
    using Welbetor.IA.Fcw.Datatypes.Units;
    using Welbetor.IA.Fcw.Resource.Properties;
    using Welbetor.IA.Fcw.UI.Common.Attributes;
    using Welbetor.IA.Fcw.UI.Common.Utility;
    using Welbetor.IA.Fcw.UI.Data;
    using Welbetor.IA.Fcw.UI.ViewModel.Data;
    using SI = Welbetor.IA.Fcw.Datatypes.Units.SI;

    /// <summary>
    ///  View model for the gas operating range setup.
    /// </summary>
    public class GasOperatingRangeSetupViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// The minimum pressure
        /// </summary>
        private string minimumPressure;

        /// <summary>
        /// The maximum pressure
        /// </summary>
        private string maximumPressure;

        /// <summary>
        /// The pressure data
        /// </summary>
        private FluidStaticPressureDataViewModel pressureData;

        /// <summary>
        /// The atmospheric pressure data value
        /// </summary>
        private string atmosphericPressureDataValue;

        /// <summary>
        /// The atmospheric pressure data
        /// </summary>
        private AtmosphericPressureDataViewModel atmosphericPressureData;

        /// <summary>
        /// The minimum temperature
        /// </summary>
        private string minimumTemperature;

        /// <summary>
        /// The maximum temperature
        /// </summary>
        private string maximumTemperature;

        /// <summary>
        /// The temperature data
        /// </summary>
        private TemperatureDataViewModel temperatureData;

        /// <summary>
        /// The reference pressure data value
        /// </summary>
        private string referencePressureDataValue;

        /// <summary>
        /// The reference pressure data
        /// </summary>
        private AtmosphericPressureDataViewModel referencePressureData;

        /// <summary>
        /// The reference temperature data value
        /// </summary>
        private string referenceTemperatureDataValue;

        /// <summary>
        /// The reference temperature data
        /// </summary>
        private TemperatureDataViewModel referenceTemperatureData;

        /// <summary>
        /// The is not saturated steam value
        /// </summary>
        private bool isNotSaturatedSteam;

        /// <summary>
        /// value indicating if Japan's current culture also
        /// </summary>
        private bool isJapanCurrentRegion;

        /// <summary>
        /// The error
        /// </summary>
        private string error;

        /// <summary>
        /// The operating range information
        /// </summary>
        private FluidOperatingRangeInfo operatingRangeInfo;

        /// <summary>
        ///  lcid number
        /// </summary>
        private int cultureID;

        /// <summary>
        /// Initial value for both Minimum &amp; Maximum pressure or temperature range
        /// </summary>
        private const double InitialValue = -999999.0;

        /// <summary>
        /// Initializes a new instance of the <see cref="GasOperatingRangeSetupViewModel" /> class.
        /// </summary>
        public GasOperatingRangeSetupViewModel()
        {
            // The region is read once, at construction. Initialize uses it to decide whether
            // non-SI stored units are marked invalid.
            this.isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
        }

        /// <summary>
        /// Gets or sets the minimum pressure.
        /// </summary>
        /// <value>
        /// The minimum pressure.
        /// </value>
        [Validate("MinimumPressure")]
        public string MinimumPressure
        {
            get { return this.minimumPressure; }
            set
            {
                // Minimum and maximum are validated against each other, so a change to one raises
                // a change for both. That way the error on the partner field is recomputed through
                // IDataErrorInfo.
                this.minimumPressure = value;
                this.OnPropertyChanged("MinimumPressure");
                this.OnPropertyChanged("MaximumPressure");
            }
        }

        /// <summary>
        /// Gets or sets the maximum pressure.
        /// </summary>
        /// <value>
        /// The maximum pressure.
        /// </value>
        [Validate("MaximumPressure")]
        public string MaximumPressure
        {
            get { return this.maximumPressure; }
            set
            {
                // This raises the change for MinimumPressure too, so a range error shown on the
                // minimum clears or appears when the maximum changes.
                this.maximumPressure = value;
                this.OnPropertyChanged("MaximumPressure");
                this.OnPropertyChanged("MinimumPressure");
            }
        }

        /// <summary>
        /// Gets or sets the pressure unit(pressure range)
        /// </summary>
        [Validate("PressureUnit")]
        public FluidStaticPressureUnits PressureUnit
        {
            get { return this.PressureData.DataValue.Unit; }

            set
            {
                this.PressureData.DataValue.Unit = value;
                this.OnPropertyChanged("PressureUnit");
            }
        }

        /// <summary>
        /// Gets or sets the pressure.
        /// </summary>
        public FluidStaticPressureDataViewModel PressureData
        {
            get
            {
                // The object is created lazily, so the unit properties can be read or set before
                // Initialize runs without a null reference.
                if (this.pressureData == null)
                {
                    this.pressureData = new FluidStaticPressureDataViewModel();
                }

                return this.pressureData;
            }

            set
            {
                this.pressureData = value;
                this.OnPropertyChanged("PressureData");
            }
        }

        /// <summary>
        /// Gets or sets the atmospheric pressure data value.
        /// </summary>
        /// <value>
        /// The atmospheric pressure data value.
        /// </value>
        [Validate("AtmosphericPressureDataValue")]
        public string AtmosphericPressureDataValue
        {
            get { return this.atmosphericPressureDataValue; }
            set
            {
                this.atmosphericPressureDataValue = value;
                this.OnPropertyChanged("AtmosphericPressureDataValue");
            }
        }

        /// <summary>
        /// Gets or sets the atmospheric pressure unit
        /// </summary>
        [Validate("AtmosphericPressureUnit")]
        public AtmosphericPressureUnits AtmosphericPressureUnit
        {
            get { return this.AtmosphericPressureData.DataValue.Unit; }

            set
            {
                this.AtmosphericPressureData.DataValue.Unit = value;
                this.OnPropertyChanged("AtmosphericPressureUnit");
            }
        }

        /// <summary>
        /// Gets or sets the atmospheric pressure.
        /// </summary>
        public AtmosphericPressureDataViewModel AtmosphericPressureData
        {
            get
            {
                // This is lazy creation, so AtmosphericPressureUnit can always reach a DataValue.
                if (this.atmosphericPressureData == null)
                {
                    this.atmosphericPressureData = new AtmosphericPressureDataViewModel();
                }

                return this.atmosphericPressureData;
            }

            set
            {
                this.atmosphericPressureData = value;
                this.OnPropertyChanged("AtmosphericPressureData");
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
                // Raising both names makes WPF re-query the indexer for the partner field, whose
                // result depends on this value.
                this.minimumTemperature = value;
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
                this.OnPropertyChanged("MaximumTemperature");
                this.OnPropertyChanged("MinimumTemperature");
            }
        }

        /// <summary>
        /// Gets or sets the temperature unit(temperature range)
        /// </summary>
        [Validate("TemperatureUnit")]
        public TemperatureUnits TemperatureUnit
        {
            get { return this.TemperatureData.DataValue.Unit; }

            set
            {
                // Temperature range checks depend on the unit, so both the minimum and maximum are
                // re-validated when it changes.
                this.TemperatureData.DataValue.Unit = value;
                this.OnPropertyChanged("MaximumTemperature");
                this.OnPropertyChanged("MinimumTemperature");
                this.OnPropertyChanged("TemperatureUnit");
            }
        }

        /// <summary>
        /// Gets or sets the temperature.
        /// </summary>
        public TemperatureDataViewModel TemperatureData
        {
            get
            {
                // This is lazy creation, so TemperatureUnit can always reach a DataValue.
                if (this.temperatureData == null)
                {
                    this.temperatureData = new TemperatureDataViewModel();
                }

                return this.temperatureData;
            }

            set
            {
                this.temperatureData = value;
                this.OnPropertyChanged("TemperatureData");
            }
        }

        /// <summary>
        /// Gets or sets the reference pressure data value.
        /// </summary>
        /// <value>
        /// The reference pressure data value.
        /// </value>
        [Validate("ReferencePressureDataValue")]
        public string ReferencePressureDataValue
        {
            get { return this.referencePressureDataValue; }
            set
            {
                this.referencePressureDataValue = value;
                this.OnPropertyChanged("ReferencePressureDataValue");
            }
        }

        /// <summary>
        /// Gets or sets the reference pressure unit
        /// </summary>
        [Validate("ReferencePressureUnit")]
        public AtmosphericPressureUnits ReferencePressureUnit
        {
            get { return this.ReferencePressureData.DataValue.Unit; }

            set
            {
                this.ReferencePressureData.DataValue.Unit = value;
                this.OnPropertyChanged("ReferencePressureUnit");
            }
        }

        /// <summary>
        /// Gets or sets the reference pressure.
        /// </summary>
        public AtmosphericPressureDataViewModel ReferencePressureData
        {
            get
            {
                // This is lazy creation, so ReferencePressureUnit can always reach a DataValue.
                if (this.referencePressureData == null)
                {
                    this.referencePressureData = new AtmosphericPressureDataViewModel();
                }

                return this.referencePressureData;
            }

            set
            {
                this.referencePressureData = value;
                this.OnPropertyChanged("ReferencePressureData");
            }
        }

        /// <summary>
        /// Gets or sets the reference temperature data value.
        /// </summary>
        /// <value>
        /// The  reference temperature data value.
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
        /// Gets or sets the reference temperature unit
        /// </summary>
        [Validate("ReferenceTemperatureUnit")]
        public TemperatureUnits ReferenceTemperatureUnit
        {
            get { return this.ReferenceTemperatureData.DataValue.Unit; }

            set
            {
                // The reference value's range check depends on this unit, so
                // ReferenceTemperatureDataValue is re-validated as well.
                this.ReferenceTemperatureData.DataValue.Unit = value;
                this.OnPropertyChanged("ReferenceTemperatureDataValue");
                this.OnPropertyChanged("ReferenceTemperatureUnit");
            }
        }

        /// <summary>
        /// Gets or sets the reference temperature data
        /// </summary>
        public TemperatureDataViewModel ReferenceTemperatureData
        {
            get
            {
                // This is lazy creation, so ReferenceTemperatureUnit can always reach a DataValue.
                if (this.referenceTemperatureData == null)
                {
                    this.referenceTemperatureData = new TemperatureDataViewModel();
                }

                return this.referenceTemperatureData;
            }

            set
            {
                this.referenceTemperatureData = value;
                this.OnPropertyChanged("ReferenceTemperatureData");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is not saturated steam.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is not saturated steam; otherwise, <c>false</c>.
        /// </value>
        public bool IsNotSaturatedSteam
        {
            get { return this.isNotSaturatedSteam; }
        }

        /// <summary>
        /// Initializes the view model from the specified operating range information.
        /// </summary>
        /// <param name="operatingRangeInformation">The operating range information.</param>
        /// <param name="cultureID">The culture identifier.</param>
        public void Initialize(FluidOperatingRangeInfo operatingRangeInformation, int cultureID)
        {
            // Every validator and StoreValues reads operatingRangeInfo, so a null value is refused
            // here rather than failing later.
            if (operatingRangeInformation == null)
            {
                throw new ArgumentNullException("operatingRangeInformation");
            }

            this.operatingRangeInfo = operatingRangeInformation;
            this.cultureID = cultureID;

            // The fluid name is compared case-insensitively, using the current culture. Any fluid
            // other than the one named gives true.
            this.isNotSaturatedSteam = string.Compare(this.operatingRangeInfo.FluidName, "Saturated Steam", true, CultureInfo.CurrentCulture) == 0 ? false : true;
            // IsNotSaturatedSteam has no setter, so the change has to be raised by hand here for
            // bindings to refresh.
            this.OnPropertyChanged("IsNotSaturatedSteam");

            // A stored value equal to InitialValue (-999999.0) is shown as 0, so an unset field
            // never shows that placeholder. Any other value, negative ones included, is shown as
            // it is, formatted in the current culture so the parsing in the validators reads it
            // back.
            this.MinimumPressure = (this.operatingRangeInfo.MinimumPressure == InitialValue ? 0 : this.operatingRangeInfo.MinimumPressure).ToString(System.Globalization.CultureInfo.CurrentCulture);
            this.MaximumPressure = "0";
            if (this.operatingRangeInfo.Pressure != null)
            {
                this.MaximumPressure = (this.operatingRangeInfo.Pressure.Value == InitialValue ? 0 : this.operatingRangeInfo.Pressure.Value).ToString(System.Globalization.CultureInfo.CurrentCulture);
                // In the Japan region, a stored unit whose integer value is not defined in the SI
                // pressure enum becomes -1. PerformValidation reports -1 as an invalid unit, so
                // the user must pick a new one before the form counts as valid.
                if (this.isJapanCurrentRegion && (!Enum.IsDefined(typeof(SI.FluidStaticPressureUnits), (int)this.operatingRangeInfo.Pressure.Unit)))
                {
                    // -1 is the marker PerformValidation checks for "PressureUnit". If this value
                    // changes, the check there must change with it, or the invalid unit will pass
                    // silently.
                    this.PressureUnit = (FluidStaticPressureUnits)(-1); //// Here the unit is outside the enum range, so that UI does not display it
                }
                else if (Enum.IsDefined(typeof(FluidStaticPressureUnits), this.operatingRangeInfo.Pressure.Unit))
                {
                    this.PressureUnit = this.operatingRangeInfo.Pressure.Unit;
                }
            }

            this.AtmosphericPressureDataValue = "0";
            if (this.operatingRangeInfo.AtmosphericPressure != null)
            {
                this.AtmosphericPressureDataValue = (this.operatingRangeInfo.AtmosphericPressure.Value == InitialValue ? 0 : this.operatingRangeInfo.AtmosphericPressure.Value).ToString(System.Globalization.CultureInfo.CurrentCulture);
                // This is the same SI-only rule as for pressure. The marker -1 is matched by the
                // "AtmosphericPressureUnit" case in PerformValidation.
                if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(SI.AtmosphericPressureUnits), (int)this.operatingRangeInfo.AtmosphericPressure.Unit))
                {
                    this.AtmosphericPressureUnit = (AtmosphericPressureUnits)(-1); //// Here the unit is outside the enum range, so that UI does not display it
                }
                else if (Enum.IsDefined(typeof(AtmosphericPressureUnits), this.operatingRangeInfo.AtmosphericPressure.Unit))
                {
                    this.AtmosphericPressureUnit = this.operatingRangeInfo.AtmosphericPressure.Unit;
                }
            }

            this.MinimumTemperature = (this.operatingRangeInfo.MinimumTemperature == InitialValue ? 0 : this.operatingRangeInfo.MinimumTemperature).ToString(System.Globalization.CultureInfo.CurrentCulture);
            this.MaximumTemperature = "0";
            if (this.operatingRangeInfo.Temperature != null)
            {
                this.MaximumTemperature = (this.operatingRangeInfo.Temperature.Value == InitialValue ? 0 : this.operatingRangeInfo.Temperature.Value).ToString(System.Globalization.CultureInfo.CurrentCulture);
                if (this.isJapanCurrentRegion && (!Enum.IsDefined(typeof(SI.TemperatureUnits), (int)this.operatingRangeInfo.Temperature.Unit)))
                {
                    // Temperature units use 0 as the marker, not -1. The "TemperatureUnit" case in
                    // PerformValidation compares against (TemperatureUnits)0, so both places must
                    // change together.
                    this.TemperatureUnit = (TemperatureUnits)0; //// Here the unit is outside the enum range, so that UI does not display it
                }
                else if (Enum.IsDefined(typeof(TemperatureUnits), this.operatingRangeInfo.Temperature.Unit))
                {
                    this.TemperatureUnit = this.operatingRangeInfo.Temperature.Unit;
                }
            }

            this.ReferencePressureDataValue = "0";
            if (this.operatingRangeInfo.ReferencePressure != null)
            {
                this.ReferencePressureDataValue = (this.operatingRangeInfo.ReferencePressure.Value == InitialValue ? 0 : this.operatingRangeInfo.ReferencePressure.Value).ToString(System.Globalization.CultureInfo.CurrentCulture);
                if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(SI.AtmosphericPressureUnits), (int)this.operatingRangeInfo.ReferencePressure.Unit))
                {
                    this.ReferencePressureUnit = (AtmosphericPressureUnits)(-1); //// Here the unit is outside the enum range, so that UI does not display it
                }
                else if (Enum.IsDefined(typeof(AtmosphericPressureUnits), this.operatingRangeInfo.ReferencePressure.Unit))
                {
                    this.ReferencePressureUnit = this.operatingRangeInfo.ReferencePressure.Unit;
                }
            }

            this.ReferenceTemperatureDataValue = "0";
            if (this.operatingRangeInfo.ReferenceTemperature != null)
            {
                this.ReferenceTemperatureDataValue = (this.operatingRangeInfo.ReferenceTemperature.Value == InitialValue ? 0 : this.operatingRangeInfo.ReferenceTemperature.Value).ToString(System.Globalization.CultureInfo.CurrentCulture);
                if (this.isJapanCurrentRegion && (!Enum.IsDefined(typeof(SI.TemperatureUnits), (int)this.operatingRangeInfo.ReferenceTemperature.Unit)))
                {
                    // 0 is the marker checked by the "ReferenceTemperatureUnit" case in
                    // PerformValidation.
                    this.ReferenceTemperatureUnit = (TemperatureUnits)0; //// Here the unit is outside the enum range, so that UI does not display it
                    // This is the last block of Initialize, so returning here skips nothing
                    // further in the method.
                    return;
                }
                else if (Enum.IsDefined(typeof(TemperatureUnits), this.operatingRangeInfo.ReferenceTemperature.Unit))
                {
                    this.ReferenceTemperatureUnit = this.operatingRangeInfo.ReferenceTemperature.Unit;
                }
            }
        }

        /// <summary>
        /// Gets an error message indicating what is wrong with this object.
        /// </summary>
        public string Error
        {
            // This holds the message from the most recent indexer call, not a summary of every
            // field.
            get { return this.error; }
        }

        /// <summary>
        /// Gets the <see cref="System.String"/> with the specified property name.
        /// </summary>
        /// <value>
        /// The <see cref="System.String"/>.
        /// </value>
        public string this[string propertyName]
        {
            get
            {
                // WPF calls this for each bound property. The result is the message for that
                // property alone, or an empty string.
                return this.PerformValidation(propertyName);
            }
        }

        /// <summary>
        /// Performs the validation.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>error message</returns>
        private string PerformValidation(string propertyName)
        {
            // The shared error field is reset on every query. Error therefore reflects only the
            // most recently validated property, not the whole object.
            this.error = string.Empty;

            // Names not listed here validate to an empty string. A new property marked with the
            // Validate attribute needs its own case, or it will always pass.
            switch (propertyName)
            {
                case "PressureUnit":
                    // -1 is the marker that Initialize sets for a stored unit outside the SI set.
                    if (this.PressureUnit == (FluidStaticPressureUnits)(-1))
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "StaticPressureInvalidUnitErrorMessage203", this.cultureID) as string;
                    }

                    break;

                case "MinimumPressure":
                    this.ValidateMinimumPressure();
                    break;

                case "MaximumPressure":
                    this.ValidateMaximumPressure();
                    break;

                case "AtmosphericPressureUnit":
                    // This matches the -1 marker that Initialize sets for the atmospheric unit.
                    if (this.AtmosphericPressureUnit == (AtmosphericPressureUnits)(-1))
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "AtmosphericPressureInvalidUnitErrorMessage205", this.cultureID) as string;
                    }

                    break;

                case "AtmosphericPressureDataValue":
                    this.ValidateAtmosphericPressureDataValue();
                    break;

                case "TemperatureUnit":
                    // Temperature units use 0 as the invalid marker, matching Initialize.
                    if (this.TemperatureUnit == (TemperatureUnits)0)
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "TemperatureInvalidUnitErrorMessage204", this.cultureID) as string;
                    }

                    break;

                case "MinimumTemperature":
                    this.ValidateMinimumTemperature();
                    break;

                case "MaximumTemperature":
                    this.ValidateMaximumTemperature();
                    break;

                case "ReferencePressureUnit":
                    // This matches the -1 marker that Initialize sets for the reference pressure
                    // unit.
                    if (this.ReferencePressureUnit == (AtmosphericPressureUnits)(-1))
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "ReferenceStaticPressureUnitInvalidValueErrorMessage95", this.cultureID) as string;
                    }

                    break;

                case "ReferencePressureDataValue":
                    this.ValidateReferencePressureDataValue();
                    break;

                case "ReferenceTemperatureUnit":
                    // This matches the 0 marker that Initialize sets for the reference temperature
                    // unit.
                    if (this.ReferenceTemperatureUnit == (TemperatureUnits)0)
                    {
                        this.error = ResourceUtil.GetResource(typeof(Errors), "ReferenceTemperatureInvalidUnitErrorMessage93", this.cultureID) as string;
                    }

                    break;

                case "ReferenceTemperatureDataValue":
                    this.ValidateReferenceTemperatureDataValue();
                    break;

                default:
                    // No validation required for other property which is not listed in the switch
                    break;
            }

            return this.error;
        }

        /// <summary>
        /// Validates the reference Temperature.
        /// </summary>
        private void ValidateReferenceTemperatureDataValue()
        {
            //// for Atmospheric pressure method reference temperature value is not required
            if (this.operatingRangeInfo.FluidNameMethodCode == (int)Fcw.Datatypes.FluidTypeSetup.SteamMethod.SaturatedSteam)
            {
                return;
            }

            // An empty value is reported before parsing, so it gets its own message rather than
            // the generic invalid-value message.
            if (string.IsNullOrEmpty(this.referenceTemperatureDataValue))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "ReferenceTemperatureInvalidValueErrorMessage104", this.cultureID) as string;
                return;
            }

            double result;

            // Parsing uses NumberStyles.Float with the current culture, so exponents and a leading
            // sign are accepted, but thousands separators are not.
            if (!double.TryParse(this.referenceTemperatureDataValue, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                return;
            }

            // When FluidCat is 7, only the format of the value is checked; no range check is made.
            if (this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.GasCustomDataTable)
            {
                return;
            }

            // This is reached only when the value parsed, so the range check always receives a
            // number.
            this.error = this.ValidateReferenceTemperatureRange(result);
        }

        /// <summary>
        /// Validates the reference pressure.
        /// </summary>
        private void ValidateReferencePressureDataValue()
        {
            if (string.IsNullOrEmpty(this.referencePressureDataValue))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "ReferencePressureInvalidValueErrorMessage102", this.cultureID) as string;
                return;
            }

            double result;
            // The reference pressure is checked for format only. ValidateReferencePressureRange is
            // public and is not called from this method.
            if (!double.TryParse(this.referencePressureDataValue, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
            }
        }

        /// <summary>
        /// Validates the maximum temperature.
        /// </summary>
        private void ValidateMaximumTemperature()
        {
            //// for Atmospheric pressure method Temperature Maximum value is not required
            if (this.operatingRangeInfo.FluidNameMethodCode == (int)Fcw.Datatypes.FluidTypeSetup.SteamMethod.SaturatedSteam)
            {
                return;
            }

            if (string.IsNullOrEmpty(this.maximumTemperature))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "MaximumTemperatureInvalidValueErrorMessage107", this.cultureID) as string;
                return;
            }

            double result;

            if (!double.TryParse(this.maximumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                return;
            }

            ////Wokaround: [007622]GUI go into unnecessary checking of minimum value when 
            ////           opening North America flow calculation window(when minimum value is empty).
            if (double.TryParse(this.minimumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            {
                // true marks the maximum as the field under check. The range validator uses this
                // to decide which bound's message to return.
                this.error = this.CheckTemperature(true);
            }
        }

        /// <summary>
        /// Validates the minimum temperature.
        /// </summary>
        private void ValidateMinimumTemperature()
        {
            //// for Atmospheric pressure method Temperature Minimum value is not required
            if (this.operatingRangeInfo.FluidNameMethodCode == (int)Fcw.Datatypes.FluidTypeSetup.SteamMethod.SaturatedSteam)
            {
                return;
            }

            if (string.IsNullOrEmpty(this.minimumTemperature))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "MinimumTemperatureInvalidValueErrorMessage105", this.cultureID) as string;
                return;
            }

            double result;

            if (!double.TryParse(this.minimumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                return;
            }

            ////Wokaround: [007622]GUI go into unnecessary checking of maximum value when 
            ////           opening North America flow calculation window(when maximum value is empty).
            if (double.TryParse(this.maximumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            {
                // false marks the minimum as the field under check.
                this.error = this.CheckTemperature(false);
            }
        }

        /// <summary>
        /// Validates the atmospheric pressure.
        /// </summary>
        private void ValidateAtmosphericPressureDataValue()
        {
            if (string.IsNullOrEmpty(this.atmosphericPressureDataValue))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "AtmosphericPressureInvalidValueErrorMessage158", this.cultureID) as string;
                return;
            }

            double result;

            // The atmospheric pressure gets a format check only, with no range or pair check.
            if (!double.TryParse(this.atmosphericPressureDataValue, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                return;
            }
        }

        /// <summary>
        /// Validates the maximum pressure.
        /// </summary>
        private void ValidateMaximumPressure()
        {
            if (string.IsNullOrEmpty(this.maximumPressure))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "MaximumPressureInvalidValueErrorMessage100", this.cultureID) as string;
                return;
            }

            double result;
            if (!double.TryParse(this.maximumPressure, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            {
                this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                return;
            }

            ////Wokaround: [007622]GUI go into unnecessary checking of minimum pressure value when 
            ////           opening North America flow calculation window(when minimum pressure value is empty).
            if (double.TryParse(this.minimumPressure, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            {
                this.error = this.CheckPressure();
            }
        }

        /// <summary>
        /// Validates the minimum pressure.
        /// </summary>
        private void ValidateMinimumPressure()
        {
            if (string.IsNullOrEmpty(this.minimumPressure))
            {
                this.error = this.error = ResourceUtil.GetResource(typeof(Errors), "MinimumPressureInvalidValueErrorMessage19", this.cultureID) as string;
                return;
            }

            double result;
            if (!double.TryParse(this.minimumPressure, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            {
                this.error = this.error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                return;
            }

            ////Wokaround: [007622]GUI go into unnecessary checking of maximum pressure value when 
            ////           opening North America flow calculation window(when maximum pressure value is empty).
            if (double.TryParse(this.maximumPressure, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            {
                this.error = this.CheckPressure();
            }
        }

        /// <summary>
        /// Checks the temperature.
        /// </summary>
        /// <param name="isMaxTemperature">if set to <c>true</c> the maximum temperature is checked.</param>
        /// <returns>Error message</returns>
        private string CheckTemperature(bool isMaxTemperature)
        {
            string errorMessage = string.Empty;
            double minTemp = Convert.ToDouble(this.minimumTemperature);
            double maxTemp = Convert.ToDouble(this.maximumTemperature);

            // The min/max ordering check runs first. Its message takes priority over any
            // fluid-specific range message.
            errorMessage = Validator.CheckTemperature(minTemp, maxTemp, this.cultureID);

            if (string.IsNullOrEmpty(errorMessage))
            {
                //// Due to Dippr error code and web service error code time difference values in validation 
                ////TemperatureRange.Implementation of Dippr validation should not break web service exception.
                ////so Dippr validations are overridden returning the respective error message
                if (this.operatingRangeInfo.FluidCat != (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.GasCustomDataTable)
                {
                    errorMessage = this.ValidateTemperatureRange(minTemp, maxTemp, isMaxTemperature);
                }
            }

            return errorMessage;
        }

        /// <summary>
        /// Checks the pressure.
        /// </summary>
        /// <returns> Error message</returns>
        private string CheckPressure()
        {
            double minPressure = Convert.ToDouble(this.minimumPressure);
            double maxPressure = Convert.ToDouble(this.maximumPressure);

            // Only the ordering check is done here. The fluid-specific pressure limits are in
            // ValidatePressureRange, which these validators do not call.
            return Validator.CheckPressure(minPressure, maxPressure, this.cultureID);
        }

        /// <summary>
        /// Validates the reference temperature range.
        /// </summary>
        /// <param name="referenceTemperature">The reference temperature.</param>
        /// <returns>Error message</returns>
        private string ValidateReferenceTemperatureRange(double referenceTemperature)
        {
            string error = null;
            // When FluidCat is 6, the limits come from DipprInfo in operatingRangeInfo. Otherwise
            // they come from the fixed table in GetTemperatureRange.
            if (this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.GasDippr)
            {
                error = Validator.CheckRefTemperatureRange(
                    this.referenceTemperatureData.DataValue.Unit,
                    referenceTemperature,
                    this.operatingRangeInfo.DipprInfo.DipprTmin,
                    this.operatingRangeInfo.DipprInfo.DipprTmax,
                    this.cultureID);
            }
            else
            {
                // Both limits start at 0 and stay 0 when GetTemperatureRange finds no matching
                // fluid.
                double minTemperature = 0;
                double maxTemperature = 0;
                // The unit of the reference temperature field goes to the validator, which handles
                // the comparison against the fixed limits.
                this.GetTemperatureRange(ref minTemperature, ref maxTemperature);
                error = Validator.CheckRefTemperatureRange(this.referenceTemperatureData.DataValue.Unit, referenceTemperature, minTemperature, maxTemperature, this.cultureID);
            }

            return error;
        }

        /// <summary>
        /// Validates the min temperature range.
        /// </summary>
        /// <param name="minTemp">The minimum temperature.</param>
        /// <param name="maxTemp">The maximum temperature.</param>
        /// <param name="isMaxTemperature">if set to <c>true</c> the maximum temperature is checked.</param>
        /// <returns> Error message</returns>
        private string ValidateTemperatureRange(double minTemp, double maxTemp, bool isMaxTemperature)
        {
            string error = null;
            // When FluidCat is 6, the DipprInfo limits are used; otherwise the fixed table is
            // used.
            if (this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.GasDippr)
            {
                error = Validator.CheckTemperatureRange(
                    this.temperatureData.DataValue.Unit,
                    minTemp,
                    maxTemp,
                    this.operatingRangeInfo.DipprInfo.DipprTmin,
                    this.operatingRangeInfo.DipprInfo.DipprTmax,
                    isMaxTemperature,
                    this.cultureID);
            }
            else
            {
                // Both limits stay 0 for fluids that have no entry in GetTemperatureRange.
                double minTemperature = 0;
                double maxTemperature = 0;
                this.GetTemperatureRange(ref minTemperature, ref maxTemperature);
                error = Validator.CheckTemperatureRange(this.temperatureData.DataValue.Unit, minTemp, maxTemp, minTemperature, maxTemperature, isMaxTemperature, this.cultureID);
            }

            return error;
        }

        /// <summary>
        /// Validates the minimum pressure range.
        /// </summary>
        /// <param name="isLowerRange">if set to <c>true</c> [is lower range].</param>
        /// <returns>Error message</returns>
        public string ValidatePressureRange(bool isLowerRange)
        {
            string error = null;
            double minPressure = 0;
            double maxPressure = 0;
            // The limits depend on FluidCat and FluidName. For a FluidCat 4 name not in the table,
            // both stay 0.
            this.GetPressureRange(ref minPressure, ref maxPressure);
            if (isLowerRange)
            {
                double pressureMin = Convert.ToDouble(this.minimumPressure);
                error = Validator.CheckLowerPressureRange(this.pressureData.DataValue.Unit, pressureMin, minPressure, maxPressure, this.cultureID);
            }
            else
            {
                double pressureMax = Convert.ToDouble(this.maximumPressure);
                error = Validator.CheckUpperPressureRange(this.PressureData.DataValue.Unit, pressureMax, minPressure, maxPressure, this.cultureID);
            }

            return error;
        }

        /// <summary>
        /// Validates the reference pressure range.
        /// </summary>
        /// <returns>
        /// Error message
        /// </returns>
        public string ValidateReferencePressureRange()
        {
            string error = null;
            double minPressure = 0;
            double maxPressure = 0;
            this.GetPressureRange(ref minPressure, ref maxPressure);

            double referencePressure = Convert.ToDouble(this.referencePressureDataValue);
            error = Validator.CheckRefPressureRange(this.referencePressureData.DataValue.Unit, referencePressure, minPressure, maxPressure, this.cultureID);
            return error;
        }

        /// <summary>
        /// Gets the pressure range as per the fluid category and selected fluid name.
        /// </summary>
        /// <param name="minPressure">The minimum pressure.</param>
        /// <param name="maxPressure">The maximum pressure.</param>
        private void GetPressureRange(ref double minPressure, ref double maxPressure)
        {
            // For FluidCat 4, the limits are looked up by exact, case-sensitive fluid name. An
            // unknown name leaves the caller's values unchanged.
            if (this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.NaturalGas)
            {
                switch (this.operatingRangeInfo.FluidName)
                {
                    case "AGA8 Detail Characterization Method":
                        // The lower limit is the same for every name in this table; only the upper
                        // limit differs. For example, Gross Method 1 allows up to 12000 and Detail
                        // up to 275000.
                        minPressure = 0.0000005;
                        maxPressure = 275000.0;
                        break;

                    case "AGA8 Gross Characterization Method 1":
                        minPressure = 0.0000005;
                        maxPressure = 12000;
                        break;

                    case "AGA8 Gross Characterization Method 2":
                        minPressure = 0.0000005;
                        maxPressure = 12000;
                        break;

                    case "ISO12213 molar-composition analysis":
                        minPressure = 0.0000005;
                        maxPressure = 65000;
                        break;

                    case "ISO12213 physical properties":
                        minPressure = 0.0000005;
                        maxPressure = 12000;
                        break;

                    default:
                        break;
                }
            }
            else
            {
                // Every category other than 4 shares one pair of limits, whatever the fluid name.
                minPressure = 0.6112100;
                maxPressure = 100000.0;
            }
        }

        /// <summary>
        /// Gets the temperature range as per the fluid category and selected fluid name.
        /// </summary>
        /// <param name="minTemperature">The minimum temperature.</param>
        /// <param name="maxTemperature">The maximum temperature.</param>
        private void GetTemperatureRange(ref double minTemperature, ref double maxTemperature)
        {
            // FluidCat 4 limits are looked up by exact fluid name. An unmatched name leaves the
            // caller's values unchanged.
            if (this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.NaturalGas)
            {
                switch (this.operatingRangeInfo.FluidName)
                {
                    case "AGA8 Detail Characterization Method":
                        minTemperature = 0;
                        maxTemperature = 10000.0;
                        break;

                    case "AGA8 Gross Characterization Method 1":
                        minTemperature = 263.0;
                        maxTemperature = 338.0;
                        break;

                    case "AGA8 Gross Characterization Method 2":
                        minTemperature = 263.0;
                        maxTemperature = 338.0;
                        break;

                    case "ISO12213 molar-composition analysis":
                        minTemperature = 225;
                        maxTemperature = 350;
                        break;

                    case "ISO12213 physical properties":
                        minTemperature = 250.15;
                        maxTemperature = 338.15;
                        break;

                    default:
                        break;
                }
            }
            else if (this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.Steam && this.operatingRangeInfo.FluidName == "Superheated and Saturated Steam")
            {
                minTemperature = 273.15;
                maxTemperature = 2273.15;
            }
        }

        /// <summary>
        /// Stores the values.
        /// </summary>
        /// <returns>the updated operating range information</returns>
        public FluidOperatingRangeInfo StoreValues()
        {
            this.operatingRangeInfo.MinimumPressure = Convert.ToDouble(this.minimumPressure);
            // Pressure, AtmosphericPressure, Temperature, ReferencePressure and ReferenceTemperature
            // are written only when they are set.
            if (this.operatingRangeInfo.Pressure != null)
            {
                this.operatingRangeInfo.Pressure.Value = Convert.ToDouble(this.maximumPressure);
                // These are the backing fields, not the lazy properties, so this needs PressureData to
                // have been read or set before this call.
                this.operatingRangeInfo.Pressure.Unit = this.pressureData.DataValue.Unit;
            }

            if (this.operatingRangeInfo.AtmosphericPressure != null)
            {
                this.operatingRangeInfo.AtmosphericPressure.Value = Convert.ToDouble(this.atmosphericPressureDataValue);
                this.operatingRangeInfo.AtmosphericPressure.Unit = this.atmosphericPressureData.DataValue.Unit;
            }

            if (!string.IsNullOrEmpty(this.minimumTemperature))
            {
                this.operatingRangeInfo.MinimumTemperature = Convert.ToDouble(this.minimumTemperature);
            }

            if (this.operatingRangeInfo.Temperature != null)
            {
                if (!string.IsNullOrEmpty(this.maximumTemperature))
                {
                    this.operatingRangeInfo.Temperature.Value = Convert.ToDouble(this.maximumTemperature);
                }

                this.operatingRangeInfo.Temperature.Unit = this.temperatureData.DataValue.Unit;
            }

            if (this.operatingRangeInfo.ReferencePressure != null)
            {
                this.operatingRangeInfo.ReferencePressure.Value = Convert.ToDouble(this.referencePressureDataValue);
                this.operatingRangeInfo.ReferencePressure.Unit = this.referencePressureData.DataValue.Unit;
            }

            if (this.operatingRangeInfo.ReferenceTemperature != null)
            {
                if (!string.IsNullOrEmpty(this.referenceTemperatureDataValue))
                {
                    this.operatingRangeInfo.ReferenceTemperature.Value = Convert.ToDouble(this.referenceTemperatureDataValue);
                }

                this.operatingRangeInfo.ReferenceTemperature.Unit = this.referenceTemperatureData.DataValue.Unit;
            }

            // The same instance passed to Initialize is updated in place and returned.
            return this.operatingRangeInfo;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid
        {
            // This runs the validation helper over the whole object. Because PerformValidation
            // overwrites the shared error field, Error afterward holds only the last property's
            // message.
            get { return DataErrorInfoValidationUtil.Validate(this).IsValid; }
        }
    }
}
