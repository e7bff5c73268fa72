namespace Welbetor.IA.ExpandFcw.UI.FluidOperatingRangeSetup
{
    using System;
    using System.Globalization;
    using Welbetor.IA.ExpandFcw.UI.Data;
    using Welbetor.IA.ExpandFcw.UI.ViewModel.Data;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Data;
    using Welbetor.IA.Fcw.Datatypes.FluidOperatingRangeSetup;
    using Welbetor.IA.Fcw.Datatypes.Units;
    using Welbetor.IA.Fcw.Resource.Properties;
    using Welbetor.IA.Fcw.UI.Common.Attributes;
    using Welbetor.IA.Fcw.UI.Common.Utility;
    using SI = Welbetor.IA.Fcw.Datatypes.Units.SI;

    /// <summary>
    /// Represents the ViewModel for the Gas Operating Range Setup.
    /// </summary>
    public class GasOperatingRangeSetupViewModel : ViewModelBase, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// An initial value for minimum and maximum values.
        /// </summary>
        private const double InitialValue = -999999;

        /// <summary>
        /// Private member for temperature view model.
        /// </summary>
        private TemperatureDataViewModel temperatureData;

        /// <summary>
        /// Private member for atmospheric pressure.
        /// </summary>
        private AtmosphericPressureDataViewModel atmosphericPressureData;

        /// <summary>
        /// Private member for retaining the atmospheric pressure.
        /// </summary>
        private string atmosphericPressureDataValue;

        /// <summary>
        /// Field variable for locatie ID.
        /// </summary>
        private int cultureID;

        /// <summary>
        /// A value indicating whether the current region is Japan.
        /// </summary>
        private readonly bool isJapanCurrentRegion;

        /// <summary>
        /// Private member for maximum pressure.
        /// </summary>
        private string maximumPressure;

        /// <summary>
        /// Private member for maximum temperature.
        /// </summary>
        private string maximumTemperature;

        /// <summary>
        /// Private member for minimum pressure.
        /// </summary>
        private string minimumPressure;

        /// <summary>
        /// Private member for minimum temperature.
        /// </summary>
        private string minimumTemperature;

        /// <summary>
        /// Private member for operating range.
        /// </summary>
        private FluidOperatingRangeInfo operatingRangeInfo;

        /// <summary>
        /// Private member for Static Pressure View Model.
        /// </summary>
        private FluidStaticPressureDataViewModel pressureData;

        /// <summary>
        /// Private member for reference pressure view model.
        /// </summary>
        private AtmosphericPressureDataViewModel referencePressureData;

        /// <summary>
        /// Private member for retaining the reference pressure.
        /// </summary>
        private string referencePressureDataValue;

        /// <summary>
        /// Private member for reference temperature view model.
        /// </summary>
        private TemperatureDataViewModel referenceTemperatureData;

        /// <summary>
        /// Private member for retaining the reference temperature.
        /// </summary>
        private string referenceTemperatureDataValue;

        #region Constructor(s)
        /// <summary>
        /// Represents the constructor for Gas Operating Range Setup ViewModel.
        /// </summary>
        public GasOperatingRangeSetupViewModel()
        {
            // The region is read once at construction. A region change later does not affect which
            // stored units are replaced by None.
            this.isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
        }
        #endregion

        #region Property(s)
        /// <summary>
        /// Property accessor for Minimum Pressure.
        /// </summary>
        [ValidateAttribute("MinimumPressure")]
        public string MinimumPressure
        {
            get
            {
                return this.minimumPressure;
            }

            set
            {
                this.minimumPressure = value;
                // The partner field is notified too, so a range error shown on the maximum is
                // re-evaluated when only the minimum changes.
                this.OnPropertyChanged("MinimumPressure");

                // Added this line for one way data binding.In two way binding problem is there.As it is in constructor it executes first,Since minimum value is binding in two way.
                this.OnPropertyChanged("MaximumPressure");
            }
        }

        /// <summary>
        /// Property accessor for Maximum Pressure.
        /// </summary>
        [ValidateAttribute("MaximumPressure")]
        public string MaximumPressure
        {
            get
            {
                return this.maximumPressure;
            }

            set
            {
                this.maximumPressure = value;
                // The partner field is notified too, so the minimum's range error is re-evaluated
                // when only the maximum changes.
                this.OnPropertyChanged("MaximumPressure");

                // Added this line for one way data binding.In two way binding problem is there.As it is in constructor it executes first,Since minimum value is binding in two way.
                this.OnPropertyChanged("MinimumPressure");
            }
        }

        /// <summary>
        /// Property accessor for Pressure unit.
        /// </summary>
        [ValidateAttribute("PressureUnit")]
        public FluidStaticPressureUnits PressureUnit
        {
            get
            {
                // The unit lives on the lazily created PressureData. Reading it never returns null
                // data because the getter creates the view model on first use.
                return this.PressureData.DataValue.Unit;
            }

            set
            {
                this.PressureData.DataValue.Unit = value;
                this.OnPropertyChanged("PressureUnit");
            }
        }

        /// <summary>
        /// Property accessor for Pressure Data View model.
        /// </summary>
        public FluidStaticPressureDataViewModel PressureData
        {
            get
            {
                // The view model is created lazily so unit getters and setters work before
                // Initialize or any binding assigns one.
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
        /// Property accessor for atmospheric pressure data value.
        /// </summary>
        [ValidateAttribute("AtmosphericPressureDataValue")]
        public string AtmosphericPressureDataValue
        {
            get
            {
                return this.atmosphericPressureDataValue;
            }

            set
            {
                this.atmosphericPressureDataValue = value;
                this.OnPropertyChanged("AtmosphericPressureDataValue");
            }
        }

        /// <summary>
        /// Property accessor for atmospheric pressure unit.
        /// </summary>
        [ValidateAttribute("AtmosphericPressureUnit")]
        public AtmosphericPressureUnits AtmosphericPressureUnit
        {
            get
            {
                return this.AtmosphericPressureData.DataValue.Unit;
            }

            set
            {
                this.AtmosphericPressureData.DataValue.Unit = value;
                this.OnPropertyChanged("AtmosphericPressureUnit");
            }
        }

        /// <summary>
        /// Property accessor for Atomospheric Pressure Data View model.
        /// </summary>
        public AtmosphericPressureDataViewModel AtmosphericPressureData
        {
            get
            {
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
        /// Property accessor for Minimum Temperature.
        /// </summary>
        [ValidateAttribute("MinimumTemperature")]
        public string MinimumTemperature
        {
            get
            {
                return this.minimumTemperature;
            }

            set
            {
                this.minimumTemperature = value;

                // Added this line for one way data binding.In two way binding problem is there.As it is in constructor it executes first,Since minimum value is binding in two way.
                this.OnPropertyChanged("MinimumTemperature");
                // The maximum is re-notified so its range check against this new minimum runs
                // again.
                this.OnPropertyChanged("MaximumTemperature");
            }
        }

        /// <summary>
        /// Property accessor for Maximum Temperature.
        /// </summary>
        [ValidateAttribute("MaximumTemperature")]
        public string MaximumTemperature
        {
            get
            {
                return this.maximumTemperature;
            }

            set
            {
                this.maximumTemperature = value;

                // Added this line for one way data binding.In two way binding problem is there.As it is in constructor it executes first,Since minimum value is binding in two way.
                this.OnPropertyChanged("MaximumTemperature");
                // The minimum is re-notified so its range check against this new maximum runs
                // again.
                this.OnPropertyChanged("MinimumTemperature");
            }
        }

        /// <summary>
        /// Property accessor for Temperature unit.
        /// </summary>
        [ValidateAttribute("TemperatureUnit")]
        public TemperatureUnits TemperatureUnit
        {
            get
            {
                return this.TemperatureData.DataValue.Unit;
            }

            set
            {
                this.TemperatureData.DataValue.Unit = value;
                // Both temperature fields are re-notified because the range checks in
                // ValidateTemperatureRange depend on the unit.
                this.OnPropertyChanged("MaximumTemperature");
                this.OnPropertyChanged("MinimumTemperature");
                this.OnPropertyChanged("TemperatureUnit");
            }
        }

        /// <summary>
        /// Property accessor for Temperature Data View model.
        /// </summary>
        public TemperatureDataViewModel TemperatureData
        {
            get
            {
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
        /// Property accessor for Reference pressure data value.
        /// </summary>
        [ValidateAttribute("ReferencePressureDataValue")]
        public string ReferencePressureDataValue
        {
            get
            {
                return this.referencePressureDataValue;
            }

            set
            {
                this.referencePressureDataValue = value;
                this.OnPropertyChanged("ReferencePressureDataValue");
            }
        }

        /// <summary>
        /// Property accessor for Reference pressure unit.
        /// </summary>
        [ValidateAttribute("ReferencePressureUnit")]
        public AtmosphericPressureUnits ReferencePressureUnit
        {
            get
            {
                return this.ReferencePressureData.DataValue.Unit;
            }

            set
            {
                this.ReferencePressureData.DataValue.Unit = value;
                this.OnPropertyChanged("ReferencePressureUnit");
            }
        }

        /// <summary>
        /// Property accessor for Reference Pressure Data View model.
        /// </summary>
        public AtmosphericPressureDataViewModel ReferencePressureData
        {
            get
            {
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
        /// Property accessor for Reference temperature data value.
        /// </summary>
        [ValidateAttribute("ReferenceTemperatureDataValue")]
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
        /// Property accessor for Reference temperature unit.
        /// </summary>
        [ValidateAttribute("ReferenceTemperatureUnit")]
        public TemperatureUnits ReferenceTemperatureUnit
        {
            get
            {
                return this.ReferenceTemperatureData.DataValue.Unit;
            }

            set
            {
                this.ReferenceTemperatureData.DataValue.Unit = value;

                // For calculate button
                this.OnPropertyChanged("ReferenceTemperatureDataValue");
                // The value is re-notified before the unit so the reference temperature range is
                // checked again in the new unit.
                this.OnPropertyChanged("ReferenceTemperatureUnit");
            }
        }

        /// <summary>
        /// Property accessor for Reference Temperature Data View model.
        /// </summary>
        public TemperatureDataViewModel ReferenceTemperatureData
        {
            get
            {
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
        /// Gets a value indicating the fluid is not steam.
        /// </summary>
        public bool IsNotSaturatedSteam { get; private set; }

        #region IDataErrorInfo Members

        /// <summary>
        /// Gets a flag indicates the ViewModel validation result.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // IsValid goes through DataErrorInfoValidationUtil, which presumably queries the
                // indexer for each ValidateAttribute property. Each query overwrites Error, so
                // Error reflects the last property checked.
                return DataErrorInfoValidationUtil.Validate(this).IsValid;
            }
        }

        /// <summary>
        /// Gets the error text.
        /// </summary>
        public string Error { get; private set; }

        /// <summary>
        /// Indexer to access the property and provides error text if the data is invalid.
        /// </summary>
        /// <param name="propertyName">
        /// The property name for validating the ViewModel value.
        /// </param>
        /// <returns>
        /// An invalid message if the value of the property is invalid; otherwise string.Empty.
        /// </returns>
        public string this[string propertyName]
        {
            get
            {
                // WPF calls this indexer for each bound property after a change notification. That
                // is why the setters re-raise the partner property: it re-runs that property's
                // validation.
                return this.PerformValidation(propertyName);
            }
        }
        #endregion
        #endregion

        #region Method(s)
        /// <summary>
        /// Used to initialize the Operating Range Info.
        /// </summary>
        /// <param name="operatingRangeInformation">
        /// Expand Operating Range Information.
        /// </param>
        /// <param name="cultureId">
        /// The locatie id
        /// </param>
        public void Initialize(FluidOperatingRangeInfo operatingRangeInformation, int cultureId)
        {
            // A null record is rejected here because every Set method and validation dereferences
            // operatingRangeInfo without checking.
            if (operatingRangeInformation == null)
            {
                throw new ArgumentNullException("operatingRangeInformation");
            }

            this.operatingRangeInfo = operatingRangeInformation;
            this.cultureID = cultureId;
            // The comparison ignores case and uses the current culture. Any name other than
            // "Saturated Steam" sets the flag true, including a null FluidName.
            this.IsNotSaturatedSteam = string.Compare(this.operatingRangeInfo.FluidName, "Saturated Steam", true, CultureInfo.CurrentCulture) != 0;
            this.OnPropertyChanged("IsNotSaturatedSteam");

            // Pressure is set first because each Set method assigns properties whose setters raise
            // change notifications. Each of them needs operatingRangeInfo, which is assigned
            // above, to be present already.
            this.SetPressure();
            this.SetTemperature();
            this.SetReferencePressure();
            this.SetReferenceTemperature();
        }

        /// <summary>
        /// Set Reference Temperature.
        /// </summary>
        private void SetReferenceTemperature()
        {
            // Default value is set as zero 
            this.ReferenceTemperatureDataValue = "0";
            if (this.operatingRangeInfo.ReferenceTemperature != null)
            {
                // InitialValue, -999999, marks a value never entered and is shown as 0. Any other
                // stored value, including a real 0, is shown as is.
                double referenceTemperatureValue = this.operatingRangeInfo.ReferenceTemperature.Value == InitialValue ? 0 : this.operatingRangeInfo.ReferenceTemperature.Value;
                this.ReferenceTemperatureDataValue = referenceTemperatureValue.ToString(CultureInfo.CurrentCulture);
                // In the Japan region, a stored unit with no SI counterpart becomes None so
                // that ValidateReferenceTemperatureUnit flags it. Outside Japan, an unknown unit
                // leaves the unit unchanged.
                if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(SI.TemperatureUnits), (int)this.operatingRangeInfo.ReferenceTemperature.Unit))
                {
                    this.ReferenceTemperatureUnit = TemperatureUnits.None;
                }
                else
                {
                    if (Enum.IsDefined(typeof(TemperatureUnits), this.operatingRangeInfo.ReferenceTemperature.Unit))
                    {
                        this.ReferenceTemperatureUnit = this.operatingRangeInfo.ReferenceTemperature.Unit;
                    }
                }
            }
        }

        /// <summary>
        /// Set Reference Pressure.
        /// </summary>
        private void SetReferencePressure()
        {
            // Default value is set as zero 
            this.ReferencePressureDataValue = "0";
            if (this.operatingRangeInfo.ReferencePressure != null)
            {
                double referencePressureValue = this.operatingRangeInfo.ReferencePressure.Value == InitialValue ? 0 : this.operatingRangeInfo.ReferencePressure.Value;
                this.ReferencePressureDataValue = referencePressureValue.ToString(CultureInfo.CurrentCulture);
                if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(SI.AtmosphericPressureUnits), (int)this.operatingRangeInfo.ReferencePressure.Unit))
                {
                    this.ReferencePressureUnit = AtmosphericPressureUnits.None;
                }
                else
                {
                    if (Enum.IsDefined(typeof(AtmosphericPressureUnits), this.operatingRangeInfo.ReferencePressure.Unit))
                    {
                        this.ReferencePressureUnit = this.operatingRangeInfo.ReferencePressure.Unit;
                    }
                }
            }
        }

        /// <summary>
        /// Set Temperature.
        /// </summary>
        private void SetTemperature()
        {
            // Minimum temperature is a plain double on the record, so no null check is needed.
            // Only the maximum carries the Temperature unit.
            double minimumTemperatureValue = this.operatingRangeInfo.MinimumTemperature == InitialValue ? 0 : this.operatingRangeInfo.MinimumTemperature;
            this.MinimumTemperature = minimumTemperatureValue.ToString(CultureInfo.CurrentCulture);

            // Default value is set as zero 
            this.MaximumTemperature = "0";
            if (this.operatingRangeInfo.Temperature != null)
            {
                double maximumTemperatureValue = this.operatingRangeInfo.Temperature.Value == InitialValue ? 0 : this.operatingRangeInfo.Temperature.Value;
                this.MaximumTemperature = maximumTemperatureValue.ToString(CultureInfo.CurrentCulture);
                // In the Japan region, a non-SI temperature unit becomes None for other
                // fluids. For saturated steam it becomes Celsius, so a steam record never shows an
                // undefined temperature unit here.
                if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(SI.TemperatureUnits), (int)this.operatingRangeInfo.Temperature.Unit))
                {
                    if (this.IsNotSaturatedSteam)
                    {
                        this.TemperatureUnit = TemperatureUnits.None;
                    }
                    else
                    {
                        this.TemperatureUnit = TemperatureUnits.Celsius;
                    }
                }
                else
                {
                    if (Enum.IsDefined(typeof(TemperatureUnits), this.operatingRangeInfo.Temperature.Unit))
                    {
                        this.TemperatureUnit = this.operatingRangeInfo.Temperature.Unit;
                    }
                }
            }
        }

        /// <summary>
        /// Set Pressure.
        /// </summary>
        private void SetPressure()
        {
            // The minimum has no unit of its own. It is shown as 0 when it holds InitialValue and
            // shares PressureUnit with the maximum.
            double minimumPressureValue = this.operatingRangeInfo.MinimumPressure == InitialValue ? 0 : this.operatingRangeInfo.MinimumPressure;
            this.MinimumPressure = minimumPressureValue.ToString(CultureInfo.CurrentCulture);

            // Default value is set as zero 
            this.MaximumPressure = "0";
            if (this.operatingRangeInfo.Pressure != null)
            {
                double maximumPressureValue = this.operatingRangeInfo.Pressure.Value == InitialValue ? 0 : this.operatingRangeInfo.Pressure.Value;
                this.MaximumPressure = maximumPressureValue.ToString(CultureInfo.CurrentCulture);
                // The enum value is cast to int because the SI enum is a different type. This
                // treats a unit as SI when its numeric value also exists in
                // SI.FluidStaticPressureUnits.
                if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(SI.FluidStaticPressureUnits), (int)this.operatingRangeInfo.Pressure.Unit))
                {
                    this.PressureUnit = FluidStaticPressureUnits.None;
                }
                else
                {
                    if (Enum.IsDefined(typeof(FluidStaticPressureUnits), this.operatingRangeInfo.Pressure.Unit))
                    {
                        this.PressureUnit = this.operatingRangeInfo.Pressure.Unit;
                    }
                }
            }

            // Default value is set as zero 
            this.AtmosphericPressureDataValue = "0";
            if (this.operatingRangeInfo.AtmosphericPressure != null)
            {
                double atmosphericPressureValue = this.operatingRangeInfo.AtmosphericPressure.Value == InitialValue ? 0 : this.operatingRangeInfo.AtmosphericPressure.Value;
                this.AtmosphericPressureDataValue = atmosphericPressureValue.ToString(CultureInfo.CurrentCulture);
                if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(SI.AtmosphericPressureUnits), (int)this.operatingRangeInfo.AtmosphericPressure.Unit))
                {
                    this.AtmosphericPressureUnit = AtmosphericPressureUnits.None;
                }
                else
                {
                    if (Enum.IsDefined(typeof(AtmosphericPressureUnits), this.operatingRangeInfo.AtmosphericPressure.Unit))
                    {
                        this.AtmosphericPressureUnit = this.operatingRangeInfo.AtmosphericPressure.Unit;
                    }
                }
            }
        }

        /// <summary>
        /// To validate given property at run-time.
        /// </summary>
        /// <param name="propertyName">
        /// The property name for validating the ViewModel value.
        /// </param>
        /// <returns>
        /// An invalid message if the value of the property is invalid; otherwise zero length string.
        /// </returns>
        private string PerformValidation(string propertyName)
        {
            // Error is cleared on every lookup so each property reports only its own result. It
            // holds just the most recently validated property, not a summary for the whole view
            // model.
            this.Error = string.Empty;

            // The keys must match the property names passed to OnPropertyChanged and to
            // ValidateAttribute. Any other name falls to the default case and returns empty,
            // meaning valid.
            switch (propertyName)
            {
                case "PressureUnit":
                    this.ValidatePressureUnit();
                    break;

                case "MinimumPressure":
                    this.ValidateMinimumPressure();
                    break;

                case "MaximumPressure":
                    this.ValidateMaximumPressure();
                    break;

                case "AtmosphericPressureUnit":
                    this.ValidateAtmosphericPressureUnit();
                    break;

                case "AtmosphericPressureDataValue":
                    this.ValidateAtmosphericPressureDataValue();
                    break;

                case "TemperatureUnit":
                    this.ValidateTemperatureUnit();
                    break;

                case "MinimumTemperature":
                    this.ValidateMinimumTemperature();
                    break;

                case "MaximumTemperature":
                    this.ValidateMaximumTemperature();
                    break;

                case "ReferencePressureUnit":
                    this.ValidateReferencePressureUnit();
                    break;

                case "ReferencePressureDataValue":
                    this.ValidateReferencePressureDataValue();
                    break;

                case "ReferenceTemperatureUnit":
                    this.ValidateReferenceTemperatureUnit();
                    break;

                case "ReferenceTemperatureDataValue":
                    this.ValidateReferenceTemperatureDataValue();
                    break;

                default:
                    break;
            }

            return this.Error;
        }

        /// <summary>
        /// For validating reference temperature unit according to Dependent fluid.
        /// </summary>
        private void ValidateReferenceTemperatureUnit()
        {
            // None is the unit the Set methods assign when the Japan-region SI check rejects a
            // stored unit, so such a record fails here until the user picks a unit.
            if (this.ReferenceTemperatureUnit == TemperatureUnits.None)
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "ReferenceTemperatureInvalidUnitErrorMessage93", this.cultureID) as string;
            }
        }

        /// <summary>
        /// For validating reference pressure unit.
        /// </summary>
        private void ValidateReferencePressureUnit()
        {
            if (this.ReferencePressureUnit == AtmosphericPressureUnits.None)
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "ReferenceStaticPressureUnitInvalidValueErrorMessage95", this.cultureID) as string;
            }
        }

        /// <summary>
        /// For validating temperature unit according to Dependent fluid.
        /// </summary>
        private void ValidateTemperatureUnit()
        {
            if (this.TemperatureUnit == TemperatureUnits.None)
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "TemperatureInvalidUnitErrorMessage204", this.cultureID) as string;
            }
        }

        /// <summary>
        /// Validate AtmosphericPressureUnit.
        /// </summary>
        private void ValidateAtmosphericPressureUnit()
        {
            if (this.AtmosphericPressureUnit == AtmosphericPressureUnits.None)
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "AtmosphericPressureInvalidUnitErrorMessage205", this.cultureID) as string;
            }
        }

        /// <summary>
        /// Validate PressureUnit.
        /// </summary>
        private void ValidatePressureUnit()
        {
            if (this.PressureUnit == FluidStaticPressureUnits.None)
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "StaticPressureInvalidUnitErrorMessage203", this.cultureID) as string;
            }
        }

        /// <summary>
        /// For Validating the reference temperature data value.
        /// </summary>
        private void ValidateReferenceTemperatureDataValue()
        {
            // For dependent fluid.
            if (this.operatingRangeInfo.FluidNameMethodCode != (int)Fcw.Datatypes.FluidTypeSetup.SteamMethod.SaturatedSteam)
            {
                if (string.IsNullOrEmpty(this.referenceTemperatureDataValue))
                {
                    this.Error = ResourceUtil.GetResource(typeof(Errors), "ReferenceTemperatureInvalidValueErrorMessage104", this.cultureID) as string;
                    return;
                }

                // float parsing rejects text but accepts values beyond float range as infinity.
                // StoreValues later converts the same string as a double.
                float referenceTemperatureValue;
                if (!float.TryParse(this.referenceTemperatureDataValue, NumberStyles.Float, CultureInfo.CurrentCulture, out referenceTemperatureValue))
                {
                    this.Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                    return;
                }

                // If Assumed steam then no need to add gas coefficient.
                if (this.operatingRangeInfo.FluidCat != (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.GasCustomDataTable)
                {
                    this.Error = this.ValidateReferenceTemperatureRange(referenceTemperatureValue);
                }
            }
        }

        /// <summary>
        /// For validating the reference pressure data value.
        /// </summary>
        private void ValidateReferencePressureDataValue()
        {
            // The reference pressure gets only empty and parse checks here. Its range check is the
            // separate public ValidateReferencePressureRange.
            if (string.IsNullOrEmpty(this.referencePressureDataValue))
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "ReferencePressureInvalidValueErrorMessage102", this.cultureID) as string;
                return;
            }

            float referencePressureValue;
            if (!float.TryParse(this.referencePressureDataValue, NumberStyles.Float, CultureInfo.CurrentCulture, out referencePressureValue))
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
            }
        }

        /// <summary>
        /// For validating the maximum temperature.
        /// </summary>
        private void ValidateMaximumTemperature()
        {
            // For dependent fluid operation range setup validates based on reference temperature.
            if (this.operatingRangeInfo.FluidNameMethodCode == (int)Fcw.Datatypes.FluidTypeSetup.SteamMethod.SaturatedSteam)
            {
                return;
            }

            if (string.IsNullOrEmpty(this.maximumTemperature))
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "MaximumTemperatureInvalidValueErrorMessage107", this.cultureID) as string;
                return;
            }

            float max;
            if (!float.TryParse(this.maximumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out max))
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                return;
            }

            // This check is reached only after the maximum parsed. It reuses the out variable to
            // test whether the minimum parses too, and runs the pair check only when both are
            // numeric. If the minimum is blank or text, the maximum shows no range error.
            if (float.TryParse(this.minimumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out max))
            {
                this.Error = this.CheckTemperature(true);
            }
        }

        /// <summary>
        /// For validating the minimum temperature.
        /// </summary>
        private void ValidateMinimumTemperature()
        {
            // For dependent fluid operation range setup validates based on reference temperature.
            if (this.operatingRangeInfo.FluidNameMethodCode == (int)Fcw.Datatypes.FluidTypeSetup.SteamMethod.SaturatedSteam)
            {
                return;
            }

            if (string.IsNullOrEmpty(this.minimumTemperature))
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "MinimumTemperatureInvalidValueErrorMessage105", this.cultureID) as string;
                return;
            }

            float min;
            if (!float.TryParse(this.minimumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out min))
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                return;
            }

            // An unparsable maximum ends validation with no error on the minimum field. That field
            // reports its own error, so the pair is not flagged twice.
            if (!float.TryParse(this.maximumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out min))
            {
                return;
            }

            this.Error = this.CheckTemperature(false);
        }

        /// <summary>
        /// For validating the input atmospheric pressure data value.
        /// </summary>
        private void ValidateAtmosphericPressureDataValue()
        {
            if (string.IsNullOrEmpty(this.atmosphericPressureDataValue))
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "AtmosphericPressureInvalidValueErrorMessage158", this.cultureID) as string;
                return;
            }

            float atmosphericPressureValue;
            if (!float.TryParse(this.atmosphericPressureDataValue, NumberStyles.Float, CultureInfo.CurrentCulture, out atmosphericPressureValue))
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
            }
        }

        /// <summary>
        /// For validating the maximum pressure.
        /// </summary>
        private void ValidateMaximumPressure()
        {
            // Empty gets its own message; text that is not a number gets the shared
            // InvalidValueErrorMessage20.
            if (string.IsNullOrEmpty(this.maximumPressure))
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "MaximumPressureInvalidValueErrorMessage100", this.cultureID) as string;
                return;
            }

            float max;
            if (!float.TryParse(this.maximumPressure, NumberStyles.Float, CultureInfo.CurrentCulture, out max))
            {
                this.Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                return;
            }

            if (!float.TryParse(this.minimumPressure, NumberStyles.Float, CultureInfo.CurrentCulture, out max))
            {
                return;
            }

            this.Error = this.CheckPressure();
        }

        /// <summary>
        /// For validating the minimum pressure.
        /// </summary>
        private void ValidateMinimumPressure()
        {
            if (string.IsNullOrEmpty(this.minimumPressure))
            {
                this.Error = this.Error = ResourceUtil.GetResource(typeof(Errors), "MinimumPressureInvalidValueErrorMessage19", this.cultureID) as string;
                return;
            }

            float min;
            if (!float.TryParse(this.minimumPressure, NumberStyles.Float, CultureInfo.CurrentCulture, out min))
            {
                this.Error = this.Error = ResourceUtil.GetResource(typeof(Errors), "InvalidValueErrorMessage20", this.cultureID) as string;
                return;
            }

            if (!float.TryParse(this.maximumPressure, NumberStyles.Float, CultureInfo.CurrentCulture, out min))
            {
                return;
            }

            this.Error = this.CheckPressure();
        }

        /// <summary>
        /// Check Temperature.
        /// </summary>
        /// <param name="isMaxTemperature">
        /// For which temperature need to validate Range.
        /// </param>
        /// <returns>
        /// Returns error message if fails, else string.Empty.
        /// </returns>
        private string CheckTemperature(bool isMaxTemperature)
        {
            // Both strings were already parsed with the same culture by the caller, so these
            // conversions do not throw on that path. The range checks run only when the basic
            // min/max check in Validator returns empty.
            double minTemp = Convert.ToDouble(this.minimumTemperature, CultureInfo.CurrentCulture);
            double maxTemp = Convert.ToDouble(this.maximumTemperature, CultureInfo.CurrentCulture);
            string result = Validator.CheckTemperature(minTemp, maxTemp, this.cultureID);
            if (string.IsNullOrEmpty(result))
            {
                // Category 7 skips the fluid-specific limits and keeps only Validator's min/max
                // comparison.
                if (this.operatingRangeInfo.FluidCat != (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.GasCustomDataTable)
                {
                    result = this.ValidateTemperatureRange(minTemp, maxTemp, isMaxTemperature);
                }
            }

            return result;
        }

        /// <summary>
        /// Check Pressure.
        /// </summary>
        /// <returns>
        /// Returns error message if fails, else string.Empty.
        /// </returns>
        private string CheckPressure()
        {
            double minPress = Convert.ToDouble(this.minimumPressure, CultureInfo.CurrentCulture);
            double maxPress = Convert.ToDouble(this.maximumPressure, CultureInfo.CurrentCulture);
            // Only the min/max relation is checked here. The fluid-specific limits are in
            // ValidatePressureRange, which PerformValidation does not call.
            return Validator.CheckPressure(minPress, maxPress, this.cultureID);
        }

        /// <summary>
        /// Validate Reference temperature Range.
        /// </summary>
        /// <param name="referenceTemperature">
        /// Reference temperature.
        /// </param>
        /// <returns>
        /// Returns error message if fails, else string.Empty.
        /// </returns>
        private string ValidateReferenceTemperatureRange(double referenceTemperature)
        {
            string result;

            // CO2 particle
            if (this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.GasDippr)
            {
                // Category 6 takes its limits from the fluid's DIPPR data instead of the table in
                // GetTemperatureRange. DipprInfo must therefore be non-null for this category.
                result = Validator.CheckRefTemperatureRange(this.referenceTemperatureData.DataValue.Unit, referenceTemperature, this.operatingRangeInfo.DipprInfo.DipprTmin, this.operatingRangeInfo.DipprInfo.DipprTmax, this.cultureID);
            }
            else
            {
                double minTemperature = 0;
                double maxTemperature = 0;
                // The range starts at 0 to 0. Categories and names not matched in
                // GetTemperatureRange keep that range.
                this.GetTemperatureRange(ref minTemperature, ref maxTemperature);
                result = Validator.CheckRefTemperatureRange(this.referenceTemperatureData.DataValue.Unit, referenceTemperature, minTemperature, maxTemperature, this.cultureID);
            }

            return result;
        }

        /// <summary>
        /// Validate Temperature Range.
        /// </summary>
        /// <param name="minTemp">
        /// Minimum temperature.
        /// </param>
        /// <param name="maxTemp">
        /// Maximum temperature.
        /// </param>
        /// <param name="isMaxTemperature">
        /// For which temperature need to validate Range.
        /// </param>
        /// <returns>
        /// Returns error message if fails, else string.Empty.
        /// </returns>
        private string ValidateTemperatureRange(double minTemp, double maxTemp, bool isMaxTemperature)
        {
            string result;

            // CO2 particle
            if (this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.GasDippr)
            {
                // Category 6 uses the DIPPR Tmin/Tmax; the other categories use
                // GetTemperatureRange. The limits are passed with the selected unit so Validator
                // can compare like with like.
                result = Validator.CheckTemperatureRange(this.temperatureData.DataValue.Unit, minTemp, maxTemp, this.operatingRangeInfo.DipprInfo.DipprTmin, this.operatingRangeInfo.DipprInfo.DipprTmax, isMaxTemperature, this.cultureID);
            }
            else
            {
                double minTemperature = 0;
                double maxTemperature = 0;
                this.GetTemperatureRange(ref minTemperature, ref maxTemperature);
                result = Validator.CheckTemperatureRange(this.temperatureData.DataValue.Unit, minTemp, maxTemp, minTemperature, maxTemperature, isMaxTemperature, this.cultureID);
            }

            return result;
        }

        /// <summary>
        /// To Validate Pressure Range.
        /// </summary>
        /// <param name="isLowerRange">
        /// Pressure Range need to validate as lower range.
        /// </param>
        /// <returns>
        /// Validation output.
        /// </returns>
        public string ValidatePressureRange(bool isLowerRange)
        {
            string result;
            double minPressure = 0;
            double maxPressure = 0;
            this.GetPressureRange(ref minPressure, ref maxPressure);
            if (isLowerRange)
            {
                double minPress = Convert.ToDouble(this.minimumPressure, CultureInfo.CurrentCulture);
                result = Validator.CheckLowerPressureRange(this.pressureData.DataValue.Unit, minPress, minPressure, maxPressure, this.cultureID);
            }
            else
            {
                double maxPress = Convert.ToDouble(this.maximumPressure, CultureInfo.CurrentCulture);
                result = Validator.CheckUpperPressureRange(this.PressureData.DataValue.Unit, maxPress, minPressure, maxPressure, this.cultureID);
            }

            return result;
        }

        /// <summary>
        /// To Validate Reference Pressure Range.
        /// </summary>
        /// <returns>
        /// Validation output.
        /// </returns>
        public string ValidateReferencePressureRange()
        {
            double minPressure = 0;
            double maxPressure = 0;
            this.GetPressureRange(ref minPressure, ref maxPressure);
            double referencePressure = Convert.ToDouble(this.referencePressureDataValue, CultureInfo.CurrentCulture);
            return Validator.CheckRefPressureRange(this.referencePressureData.DataValue.Unit, referencePressure, minPressure, maxPressure, this.cultureID);
        }

        /// <summary>
        /// Gets Pressure Range.
        /// </summary>
        /// <param name="minPressure">
        /// Minimum pressure.
        /// </param>
        /// <param name="maxPressure">
        /// Maximum pressure.
        /// </param>
        private void GetPressureRange(ref double minPressure, ref double maxPressure)
        {
            // Category 4 picks limits by exact, case-sensitive fluid name. A name not in the list
            // hits the default case and leaves both ref arguments as the caller set them, which is
            // 0 in every caller here.
            if (this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.NaturalGas)
            {
                switch (this.operatingRangeInfo.FluidName)
                {
                    case "AGA8 Detail Characterization Method":
                        minPressure = 5E-07;
                        maxPressure = 275000;
                        break;
                    case "AGA8 Gross Characterization Method 1":
                    case "AGA8 Gross Characterization Method 2":
                        minPressure = 5E-07;
                        maxPressure = 12000;
                        break;
                    case "ISO12213 molar-composition analysis":
                        minPressure = 5E-07;
                        maxPressure = 65000;
                        break;
                    case "ISO12213 physical properties":
                        minPressure = 5E-07;
                        maxPressure = 12000;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Every category other than 4 gets the same pressure limits, 0.61121 to 100000.
                // The unit of these limits is whatever Validator.CheckLowerPressureRange and
                // CheckUpperPressureRange expect.
                minPressure = 0.61121;
                maxPressure = 100000;
            }
        }

        /// <summary>
        /// To Range of Temperature.
        /// </summary>
        /// <param name="minTemperature">
        /// Out of range.
        /// </param>
        /// <param name="maxTemperature">
        /// Out of range.
        /// </param>
        private void GetTemperatureRange(ref double minTemperature, ref double maxTemperature)
        {
            // The temperature limits here differ from the DIPPR limits that category 6 uses
            // instead. For example, the ISO12213 physical-properties method gives 250.15 to
            // 338.15.
            if (this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.NaturalGas)
            {
                switch (this.operatingRangeInfo.FluidName)
                {
                    case "AGA8 Detail Characterization Method":
                        minTemperature = 0;
                        maxTemperature = 10000;
                        break;
                    case "AGA8 Gross Characterization Method 1":
                    case "AGA8 Gross Characterization Method 2":
                        minTemperature = 263;
                        maxTemperature = 338;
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
            else
            {
                // Only category 5 with this exact, case-sensitive fluid name gets a range of
                // 273.15 to 2273.15. Every other non-4 category keeps the caller's zeros, so
                // Validator receives a 0 to 0 range.
                if (this.operatingRangeInfo.FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.Steam && this.operatingRangeInfo.FluidName == "Superheated and Saturated Steam")
                {
                    minTemperature = 273.15;
                    maxTemperature = 2273.15;
                }
            }
        }
        #endregion

        #region For Exit Button Click
        /// <summary>
        /// To store all values from UI to FluidOperatingRangeInfo.
        /// </summary>
        /// <returns>
        /// Returns FluidOperatingRangeInfo.
        /// </returns>
        public FluidOperatingRangeInfo StoreValues()
        {
            this.operatingRangeInfo.MinimumPressure = Convert.ToDouble(this.minimumPressure, CultureInfo.CurrentCulture);
            // Pressure, AtmosphericPressure, Temperature, ReferencePressure and ReferenceTemperature
            // are written only when they are set, and the temperatures that the -102 method leaves
            // unchecked only when they are entered.
            if (this.operatingRangeInfo.Pressure != null)
            {
                this.operatingRangeInfo.Pressure.Value = Convert.ToDouble(this.maximumPressure, CultureInfo.CurrentCulture);
                // The units are read from the backing view-model fields. These are created only by the
                // property getters, which Initialize always calls through the Set methods, so
                // Initialize must run before this.
                this.operatingRangeInfo.Pressure.Unit = this.pressureData.DataValue.Unit;
            }

            if (this.operatingRangeInfo.AtmosphericPressure != null)
            {
                this.operatingRangeInfo.AtmosphericPressure.Value = Convert.ToDouble(this.atmosphericPressureDataValue, CultureInfo.CurrentCulture);
                this.operatingRangeInfo.AtmosphericPressure.Unit = this.atmosphericPressureData.DataValue.Unit;
            }

            if (!string.IsNullOrEmpty(this.minimumTemperature))
            {
                this.operatingRangeInfo.MinimumTemperature = Convert.ToDouble(this.minimumTemperature, CultureInfo.CurrentCulture);
            }

            if (this.operatingRangeInfo.Temperature != null)
            {
                if (!string.IsNullOrEmpty(this.maximumTemperature))
                {
                    this.operatingRangeInfo.Temperature.Value = Convert.ToDouble(this.maximumTemperature, CultureInfo.CurrentCulture);
                }

                this.operatingRangeInfo.Temperature.Unit = this.temperatureData.DataValue.Unit;
            }

            if (this.operatingRangeInfo.ReferencePressure != null)
            {
                this.operatingRangeInfo.ReferencePressure.Value = Convert.ToDouble(this.referencePressureDataValue, CultureInfo.CurrentCulture);
                this.operatingRangeInfo.ReferencePressure.Unit = this.referencePressureData.DataValue.Unit;
            }

            if (this.operatingRangeInfo.ReferenceTemperature != null)
            {
                if (!string.IsNullOrEmpty(this.referenceTemperatureDataValue))
                {
                    this.operatingRangeInfo.ReferenceTemperature.Value = Convert.ToDouble(this.referenceTemperatureDataValue, CultureInfo.CurrentCulture);
                }

                this.operatingRangeInfo.ReferenceTemperature.Unit = this.referenceTemperatureData.DataValue.Unit;
            }

            return this.operatingRangeInfo;
        }
        #endregion
    }
}
