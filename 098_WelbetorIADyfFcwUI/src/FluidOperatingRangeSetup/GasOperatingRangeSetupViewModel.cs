/*
 * Backs the gas operating range setup screen. Initialize copies a FluidOperatingRangeInfo into
 * editable text fields and unit selections. The IDataErrorInfo indexer then validates one bound
 * property per query, and StoreValues parses the fields back into that same info object and
 * returns it. Values are formatted and parsed with the current culture, and stored values equal to
 * InitialValue are shown as 0. Units live inside lazily created pressure and temperature data view
 * models rather than in fields of this class. Initialize must run before validation or storing,
 * because the validation and storing paths read the info object it sets.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidOperatingRangeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using SI = Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI;
using Welbetor.IA.Dyf.Fcw.Resource.Properties;
using Welbetor.IA.Dyf.Fcw.UI.Common;
using Welbetor.IA.Dyf.Fcw.UI.Common.Attributes;
using Welbetor.IA.Dyf.Fcw.UI.Data;
using Welbetor.IA.Dyf.Fcw.UI.ViewModel.Data;

namespace Welbetor.IA.Dyf.Fcw.UI.FluidOperatingRangeSetup
{
    /// <summary>
    /// Represents a view model of <see cref="GasOperatingRangeSetup"/>.
    /// </summary>
    public class GasOperatingRangeSetupViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Represents InitialConstant
        /// </summary>
        private const double InitialValue = -999999;
        /// <summary>
        /// Holds value of minimumPressure.
        /// </summary>
        private String minimumPressure;
        /// <summary>
        /// Holds value of maximumPressure.
        /// </summary>
        private String maximumPressure;
        /// <summary>
        /// Holds value of Data.
        /// </summary>
        private FluidStaticPressureDataViewModel pressureData;
        /// <summary>
        /// Holds value of atmosphericePressureDataValue.
        /// </summary>
        private string atmosphericPressureDataValue;
        /// <summary>
        /// Holds value of atmosphericePressureData.
        /// </summary>
        private AtmosphericPressureDataViewModel atmosphericePressureData;  
        /// <summary>
        /// Holds value of minTemperature.
        /// </summary>
        private String minimumTemperature;
        /// <summary>
        /// Holds value of maxTemperature.
        /// </summary>
        private String maximumTemperature;
        /// <summary>
        /// Holds value of temperaureData.
        /// </summary>
        private TemperatureDataViewModel temperatureData;
        /// <summary>
        /// Holds value of refPressureValue.
        /// </summary>
        private string referencePressureDataValue;
        /// <summary>
        /// Holds value of ReferencePressureData.
        /// </summary>
        private AtmosphericPressureDataViewModel referencePressureData;
        /// <summary>
        /// Holds value of refTemperatureValue.
        /// </summary>
        private string referenceTemperatureDataValue;
        /// <summary>
        /// Holds value of refTemperatureData.
        /// </summary>
        private TemperatureDataViewModel referenceTemperatureData;
        /// <summary>
        /// Holds vlue of saturatedSteam.
        /// </summary>
        private bool isNotSaturatedSteam;
        /// <summary>
        /// Flag indicating whether the current region is Japan or not.
        /// </summary>
        private readonly bool isJapanCurrentRegion;
        /// <summary>
        /// Holds value of Error.
        /// </summary>
        private String error;
        /// <summary>
        /// Holds value of OperatingRangeInfo.
        /// </summary>
        private FluidOperatingRangeInfo operatingRangeInfo;
        /// <value>
        /// MinimumPressure is the property of the GasOperatingRangeSetupViewModel. MinimumPressure holds validation attribute which validates minimum pressure.
        /// </value>
        [Validate("MinimumPressure")]
        public string MinimumPressure
        {
            get
            {
                return this.minimumPressure;
            }
            set
            {                
                this.minimumPressure = value;
                // Both bounds are announced because ValidateMinimumPressure and
                // ValidateMaximumPressure each compare the pair through CheckPressure. Editing one
                // bound can therefore add or clear the error shown on the other, and raising both
                // changes makes an IDataErrorInfo binding query the indexer for each.
                this.OnPropertyChanged("MinimumPressure");
                this.OnPropertyChanged("MaximumPressure");
            }
        }

        /// <summary>
        /// Gets or sets maximumPressure
        /// </summary>
        [Validate("MaximumPressure")]
        public string MaximumPressure
        {
            get
            {
                return this.maximumPressure;
            }
            set
            {
                this.maximumPressure = value;
                this.OnPropertyChanged("MaximumPressure");
                this.OnPropertyChanged("MinimumPressure");
            }
        }

        /// <summary>
        /// Gets or sets Unit
        /// </summary>
        [Validate("PressureUnit")]
        public FluidStaticPressureUnits PressureUnit
        {
            get
            {
                // No unit field exists in this class. The unit is read from and written to
                // PressureData.DataValue, so assigning a different PressureData object changes
                // what this property returns. Reading it creates PressureData if none exists yet.
                return this.PressureData.DataValue.Unit;
            }

            set
            {
                this.PressureData.DataValue.Unit = value;
                this.OnPropertyChanged("PressureUnit");
            }
        }

        /// <summary>
        /// Gets or sets Data
        /// </summary>
        public FluidStaticPressureDataViewModel PressureData
        {
            get
            {
                // Created on first access so the unit properties and StoreValues can reach
                // DataValue without a null check. Assigning null through the setter just yields a
                // fresh default instance on the next read.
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

        /// <value>
        /// AtmosphericPressureDataValue is the property from GasOperatingRangeSetupViewModel. AtmosphericPressureDataValue is validation attribute which is used to validate AtmosphericPressureDataValue.
        /// </value>
        [Validate("AtmosphericPressureDataValue")]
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

        /// <value>
        /// AtmosphericPressureUnit is the property of the GasOperatingRangeSetupViewModel. AtmosphericPressureUnit holds validation attribute which validates the AtmosphericPressureUnit.
        /// </value> 
        [Validate("AtmosphericPressureUnit")]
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

        /// <value>
        /// AtmosphericPressureData is the property of the GasOperatingRangeSetupViewModel.
        /// </value>
        public AtmosphericPressureDataViewModel AtmosphericPressureData
        {
            get
            {
                if (this.atmosphericePressureData == null)
                {
                    this.atmosphericePressureData = new AtmosphericPressureDataViewModel();
                }

                return this.atmosphericePressureData;
            }

            set
            {
                this.atmosphericePressureData = value;
                this.OnPropertyChanged("AtmosphericPressureData");
            }
        }
        
        /// <value>
        /// MinimumTemperature is the property of the GasOperatingRangeSetupViewModel. MinimumTemperature holds validation attribute which validates the minimum temperature.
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
                // Both temperature bounds are re-announced because ValidateMinimumTemperature and
                // ValidateMaximumTemperature each run CheckTemperature on the pair, so changing
                // one bound can change the other's error.
                this.OnPropertyChanged("MinimumTemperature");
                this.OnPropertyChanged("MaximumTemperature");
            }
        }

        /// <value>
        /// MaximumTemperature is the property of the GasOperatingRangeSetupViewModel. MaximumTemperature holds validation attribute which validates maximum temperature.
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

        /// <value>
        /// TemperatureUnit is the property of the GasOperatingRangeSetupViewModel. TemperatureUnit holds validation attribute which validates the temperature unit.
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
               this.TemperatureData.DataValue.Unit = value;
               // The temperature range check passes the current temperature unit to the validator.
               // A unit change therefore re-announces both bounds so their errors are recomputed
               // under the new unit, then announces the unit itself.
               this.OnPropertyChanged("MaximumTemperature");
               this.OnPropertyChanged("MinimumTemperature");
               this.OnPropertyChanged("TemperatureUnit");               
            }
        }

        /// <value>
        /// TemperatureData is the property of the GasOperatingRangeSetupViewModel.
        /// </value>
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

        /// <value>
        /// ReferencePressureDataValue is the property from GasOperatingRangeSetupViewModel. ReferencePressureDataValue is validation attribute which is used to validate ReferencePressureDataValue.
        /// </value>
        [Validate("ReferencePressureDataValue")]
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

        /// <value>
        /// ReferencePressureUnit is the property of the GasOperatingRangeSetupViewModel. ReferencePressureUnit holds validation attribute which validates the ReferencePressureUnit.
        /// </value> 
        [Validate("ReferencePressureUnit")]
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

        /// <value>
        /// ReferencePressureData is the property of the GasOperatingRangeSetupViewModel.
        /// </value>
        public AtmosphericPressureDataViewModel ReferencePressureData
        {
            get
            {
                if (this.referencePressureData == null)
                {
                    // ReferencePressureData uses the same view model type as
                    // AtmosphericPressureData but is a separate instance, so the two pressure
                    // units are chosen and stored independently.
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

        /// <value>
        /// ReferenceTemperatureDataValue is the property from GasOperatingRangeSetupViewModel. ReferenceTemperatureDataValue is validation attribute which is used to validate ReferenceTemperatureDataValue.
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

        /// <value>
        /// ReferenceTemperatureUnit is the property of the GasOperatingRangeSetupViewModel. ReferenceTemperatureUnit holds validation attribute which validates the temperature unit.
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
                // ReferenceTemperatureDataValue is re-announced because its range check passes the
                // reference temperature unit, so the same number may pass or fail depending on the
                // unit chosen.
                this.OnPropertyChanged("ReferenceTemperatureDataValue");
                this.OnPropertyChanged("ReferenceTemperatureUnit");                
            }
        }

        /// <value>
        /// ReferenceTemperatureData is the property of the GasOperatingRangeSetupViewModel.
        /// </value>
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

        public GasOperatingRangeSetupViewModel()
        {
            // The region is read once per instance and kept readonly, so every Initialize call on
            // this instance applies the same unit restriction.
            this.isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
        }

        /// <summary>
        /// Gets a value indicating whether the fluid is not saturated steam.
        /// </summary>
        public bool IsNotSaturatedSteam
        {
            // Only Initialize sets the backing field, so before it runs this reports false, the
            // same as for saturated steam.
            get { return this.isNotSaturatedSteam; }          
        }

        /// <summary>
        /// Initializes GasOperatingRangeSetup with operating range fluid 
        /// </summary>
        public void Initialize(FluidOperatingRangeInfo operatingRangeInformation)
        {
			// The validation and storing paths dereference operatingRangeInfo, so a null is
			// rejected here at once instead of failing later inside a binding.
			if (operatingRangeInformation == null)
            {
                throw new ArgumentNullException("operatingRangeInformation");
            }

            // The instance is kept, not copied. StoreValues writes the edited values back into
            // this same object and returns it, so the caller's object is changed in place.
            this.operatingRangeInfo = operatingRangeInformation;

            // The comparison ignores case and uses the current culture, so a fluid name of
            // "saturated steam" gives false. A null fluid name compares as unequal and gives true.
            this.isNotSaturatedSteam = String.Compare(this.operatingRangeInfo.FluidName, "Saturated Steam", true, CultureInfo.CurrentCulture) == 0 ? false : true;
            this.OnPropertyChanged("IsNotSaturatedSteam");

            // A stored value equal to InitialValue is shown as 0 rather than as that constant. For
            // example, MinimumPressure of -999999 becomes the text "0". A value of 12.5 becomes
            // "12.5", or "12,5" in a culture that uses a comma as the decimal separator. Going
            // through the property raises the change notifications that trigger validation.
            double minimumTemperature = (this.operatingRangeInfo.MinimumPressure == GasOperatingRangeSetupViewModel.InitialValue) ? 0 : this.operatingRangeInfo.MinimumPressure;
            this.MinimumPressure = minimumTemperature.ToString(CultureInfo.CurrentCulture);

            double maximumPressureValue = (this.operatingRangeInfo.Pressure.Value == GasOperatingRangeSetupViewModel.InitialValue) ? 0 : this.operatingRangeInfo.Pressure.Value;
            this.MaximumPressure = maximumPressureValue.ToString(CultureInfo.CurrentCulture);

            // The unit is cast to int and looked up in the SI unit enum. In the Japan region, a
            // unit with no SI counterpart is replaced by the -1 marker, which PerformValidation
            // reports as an invalid pressure unit. Otherwise the unit is copied only when the
            // general enum defines it; an undefined value leaves PressureUnit at whatever
            // PressureData already holds.
            if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(SI.FluidStaticPressureUnits), (int)this.operatingRangeInfo.Pressure.Unit))
            {
                this.PressureUnit = (FluidStaticPressureUnits)(-1);
            }
            else if (Enum.IsDefined(typeof(FluidStaticPressureUnits), this.operatingRangeInfo.Pressure.Unit))
            {
                this.PressureUnit = this.operatingRangeInfo.Pressure.Unit;
            }

            double atmosphericPressure = (this.operatingRangeInfo.AtmosphericPressure.Value == GasOperatingRangeSetupViewModel.InitialValue) ? 0 : this.operatingRangeInfo.AtmosphericPressure.Value;
            this.AtmosphericPressureDataValue = atmosphericPressure.ToString(CultureInfo.CurrentCulture);

            // Same three-way unit choice as for the line pressure, checked against the SI
            // atmospheric pressure units. The -1 marker here is the one the
            // AtmosphericPressureUnit case in PerformValidation looks for.
            if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(SI.AtmosphericPressureUnits), (int)this.operatingRangeInfo.AtmosphericPressure.Unit))
            {
                this.AtmosphericPressureUnit = (AtmosphericPressureUnits)(-1);
            }
            else if (Enum.IsDefined(typeof(AtmosphericPressureUnits), this.operatingRangeInfo.AtmosphericPressure.Unit))
            {
                this.AtmosphericPressureUnit = this.operatingRangeInfo.AtmosphericPressure.Unit;
            }

            // The temperature bounds are loaded even when FluidNameMethodCode is -102, although
            // validation of them is then skipped.
            double minimumTemp = (this.operatingRangeInfo.MinimumTemperature == GasOperatingRangeSetupViewModel.InitialValue) ? 0 : this.operatingRangeInfo.MinimumTemperature;
            this.MinimumTemperature = minimumTemp.ToString(CultureInfo.CurrentCulture);

            double maximumTemp = (this.operatingRangeInfo.Temperature.Value == GasOperatingRangeSetupViewModel.InitialValue) ? 0 : this.operatingRangeInfo.Temperature.Value;
            this.MaximumTemperature = maximumTemp.ToString(CultureInfo.CurrentCulture);

            // For temperatures the invalid-unit marker is TemperatureUnits.None instead of a cast
            // -1, matching the TemperatureUnit check in PerformValidation.
            if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(SI.TemperatureUnits), (int)this.operatingRangeInfo.Temperature.Unit))
            {
                this.TemperatureUnit = TemperatureUnits.None;
            }
            else if (Enum.IsDefined(typeof(TemperatureUnits), this.operatingRangeInfo.Temperature.Unit))
            {
                this.TemperatureUnit = this.operatingRangeInfo.Temperature.Unit;
            }

            // The reference pressure reuses the atmospheric pressure unit type, so its unit is
            // checked against the SI atmospheric pressure units as well.
            double rePressure = (this.operatingRangeInfo.ReferencePressure.Value == GasOperatingRangeSetupViewModel.InitialValue) ? 0 : this.operatingRangeInfo.ReferencePressure.Value;
            this.ReferencePressureDataValue = rePressure.ToString(CultureInfo.CurrentCulture);
            if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(SI.AtmosphericPressureUnits), (int)this.operatingRangeInfo.ReferencePressure.Unit))
            {
                this.ReferencePressureUnit = (AtmosphericPressureUnits)(-1);
            }
            else if (Enum.IsDefined(typeof(AtmosphericPressureUnits), this.operatingRangeInfo.ReferencePressure.Unit))
            {
                this.ReferencePressureUnit = this.operatingRangeInfo.ReferencePressure.Unit;
            }

            // A reference temperature equal to InitialValue loads as "0". After StoreValues it is
            // saved as 0 unless the user clears the field, since only an empty entry is skipped
            // there.
            double reTemperature = (this.operatingRangeInfo.ReferenceTemperature.Value == GasOperatingRangeSetupViewModel.InitialValue) ? 0 : this.operatingRangeInfo.ReferenceTemperature.Value;
            this.ReferenceTemperatureDataValue = reTemperature.ToString(CultureInfo.CurrentCulture);
            if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(SI.TemperatureUnits), (int)this.operatingRangeInfo.ReferenceTemperature.Unit))
            {
                this.ReferenceTemperatureUnit = TemperatureUnits.None;
                // Returning here matters because the check below could otherwise overwrite None
                // with the stored unit whenever the general enum defines it. The other unit
                // branches get the same effect from their else-if.
                return;
            }
            
            if (Enum.IsDefined(typeof(TemperatureUnits), this.operatingRangeInfo.ReferenceTemperature.Unit))
            {
                this.ReferenceTemperatureUnit = this.operatingRangeInfo.ReferenceTemperature.Unit;
            }
        }
        
        /// <value>
        /// Error is the property of the GasOperatingRangeSetupViewModel. Error holds the validation error messages.
        /// </value>
        public String Error
        {
            // Holds the message from the most recent indexer call, whichever property that was,
            // because PerformValidation overwrites the shared error field on every call.
            get { return this.error; }
        }

        /// <value>
        /// Indexer is the property of the GasOperatingRangeSetupViewModel. Indexer holds validation type.
        /// </value>
        public String this[String propertyName]
        {
            get
            {
                // Validation is recomputed on every query and never cached. The result may be
                // empty, null or a message; WPF bindings treat null and empty alike as no error.
                return this.PerformValidation(propertyName);
            }
        }

        /// <summary>
        /// Performs property wise validation with the criteria set
        /// </summary>
        /// <param name="propertyName">Property name of the view model to be validated.</param>
        private String PerformValidation(String propertyName)
        {
            // The shared field is cleared first so a message from an earlier property cannot carry
            // over. A name not listed below, such as PressureData, returns this empty string.
            this.error = String.Empty;

            switch (propertyName)
            {
                case "PressureUnit":
                    // Only the -1 marker set by Initialize in the Japan region is rejected here;
                    // any other unit value passes this check.
                    if (this.PressureUnit == (FluidStaticPressureUnits)(-1))
                    {
                        this.error = Errors.StaticPressureInvalidUnitErrorMessage203;
                    }

                    break;

                case "MinimumPressure":
                    // The value checks store their message in the shared error field instead of
                    // returning it, and the switch then returns that field.
                    this.ValidateMinimumPressure();
                    break;

                case "MaximumPressure":
                    this.ValidateMaximumPressure();
                    break;
               
                case "AtmosphericPressureUnit":                    
                    if (this.AtmosphericPressureUnit == (AtmosphericPressureUnits)(-1))
                    {
                        this.error = Errors.AtmosphericPressureInvalidUnitErrorMessage205;
                    }

                    break;

                case "AtmosphericPressureDataValue":
                    this.ValidateAtmosphericePressureDataValue();
                    break;

                case "TemperatureUnit":
                    if (this.TemperatureUnit == TemperatureUnits.None)
                    {
                        this.error = Errors.TemperatureInvalidUnitErrorMessage204;
                    }

                    break;

                case "MinimumTemperature":
                    this.ValidateMinimumTemperature();
                    break;

                case "MaximumTemperature":
                    this.ValidateMaximumTemperature();
                    break;
                
                case "ReferencePressureUnit":
                    if (this.ReferencePressureUnit == (AtmosphericPressureUnits)(-1))
                    {
                        this.error = Errors.ReferenceStaticPressureUnitInvalidValueErrorMessage502;
                    }

                    break;

                case "ReferencePressureDataValue":
                    this.ValidateReferencePressureDataValue();
                    break;

                case "ReferenceTemperatureUnit":
                    if (this.ReferenceTemperatureUnit == TemperatureUnits.None)
                    {
                        this.error = Errors.ReferenceTemperatureInvalidUnitErrorMessage500;
                    }

                    break;

                case "ReferenceTemperatureDataValue":
                    this.ValidateReferenceTemperatureDataValue();
                    break;
            }

            return this.error;
        }
        
        /// <summary>
        /// Validates Refrence Temperature Data Value.
        /// </summary>
        private void ValidateReferenceTemperatureDataValue()
        {
            // When FluidNameMethodCode is -102, none of the reference temperature checks run. Even
            // an empty or non-numeric entry then leaves the error empty, and StoreValues skips an
            // empty entry.
            if (this.operatingRangeInfo.FluidNameMethodCode != -102)
            {
                // An empty or null entry is reported before parsing, so it gets its own message
                // rather than the generic invalid value message used for text that fails to parse.
                if (String.IsNullOrEmpty(this.referenceTemperatureDataValue))
                {
                    this.error = Errors.ReferenceTemperatureInvalidValueErrorMessage104;
                    return;
                }

                double enteredReferenceTemperature;
                // TryParse with NumberStyles.Float and the current culture accepts a sign, an
                // exponent and the culture's decimal separator, but not thousands separators. For
                // example, "1,000.5" is rejected under en-US while "1e3" is accepted.
                if (!double.TryParse(this.referenceTemperatureDataValue, NumberStyles.Float, CultureInfo.CurrentCulture, out enteredReferenceTemperature))
                {
                    this.error = Errors.InvalidValueErrorMessage20;
                    return;
                }

                // For FluidCat 7 only the parse is required. Every other category goes on to the
                // range check, whose result may be null.
                if (this.operatingRangeInfo.FluidCat != 7)
                {
                    this.error = this.ValidateReferenceTemperatureRange(enteredReferenceTemperature);
                }
            }
        }
        
        /// <summary>
        /// Validates Reference Pressure Data Value.
        /// </summary>
        private void ValidateReferencePressureDataValue()
        {
            if (String.IsNullOrEmpty(this.referencePressureDataValue))
            {
                this.error = Errors.ReferencePressureInvalidValueErrorMessage102;
                return;
            }

            double enteredReferencePressure;
            // Only presence and number format are checked here. Range limits are applied only by
            // the public ValidateReferencePressureRange, which the indexer does not call.
            if (!double.TryParse(this.referencePressureDataValue, NumberStyles.Float, CultureInfo.CurrentCulture, out enteredReferencePressure))
            {
                this.error = Errors.InvalidValueErrorMessage20;
            }
        }
        
        /// <summary>
        /// Validates Maxminum Temperature.
        /// </summary>
        private void ValidateMaximumTemperature()
        {
            if (this.operatingRangeInfo.FluidNameMethodCode != -102)
            {
                if (String.IsNullOrEmpty(this.maximumTemperature))
                {
                    this.error = Errors.MaximumTemperatureInvalidValueErrorMessage107;
                    return;
                }

                double enteredMaximumTemperature;
                if (!double.TryParse(this.maximumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out enteredMaximumTemperature))
                {
                    this.error = Errors.InvalidValueErrorMessage20;
                    return;
                }

                // The pair check runs only when the minimum also parses. If it does not, the
                // minimum field reports its own format or empty-value error and this field shows
                // none, so a bad minimum is reported once.
                double enteredMinimumTemperature;
                if (double.TryParse(this.minimumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out enteredMinimumTemperature))
                {
                    this.error = this.CheckTemperature(true);
                }
            }
        }

        /// <summary>
        /// Validates Minimum Temperature.
        /// </summary>
        private void ValidateMinimumTemperature()
        {
            if (this.operatingRangeInfo.FluidNameMethodCode != -102)
            {
                if (String.IsNullOrEmpty(this.minimumTemperature))
                {
                    this.error = Errors.MinimumTemperatureInvalidValueErrorMessage105;

                    return;
                }

                double enteredMinmunTemperature;
                if (!double.TryParse(this.minimumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out enteredMinmunTemperature))
                {
                    this.error = Errors.InvalidValueErrorMessage20;
                    return;
                }

                // Mirrors the maximum path, but passes false to CheckTemperature so the range
                // validator is told the minimum bound is the one being checked.
                double enteredMaximumTemperature;
                if (double.TryParse(this.maximumTemperature, NumberStyles.Float, CultureInfo.CurrentCulture, out enteredMaximumTemperature))
                {
                    this.error = this.CheckTemperature(false);
                }
            }
        } 

        /// <summary>
        /// Validates Atmosphere Pressure Actual Data Value.
        /// </summary>
        private void ValidateAtmosphericePressureDataValue()
        {
            if (String.IsNullOrEmpty(this.atmosphericPressureDataValue))
            {
                this.error = Errors.AtmosphericPressureInvalidValueErrorMessage158;
                return;
            }

            double enteredAtmosphericPressure;
            if (!double.TryParse(this.atmosphericPressureDataValue, NumberStyles.Float, CultureInfo.CurrentCulture, out enteredAtmosphericPressure))
            {
                this.error = Errors.InvalidValueErrorMessage20;
            }
        } 
        
        /// <summary>
        /// Validates the MaximumPressure.
        /// </summary>
        private void ValidateMaximumPressure()
        {
            if (String.IsNullOrEmpty(this.maximumPressure))
            {
                this.error = Errors.MaximumPressureInvalidValueErrorMessage100;
                return;
            }

            double enteredMaximumPressure;
            if (!double.TryParse(this.maximumPressure, NumberStyles.Float, CultureInfo.CurrentCulture, out enteredMaximumPressure))
            {
                this.error = Errors.InvalidValueErrorMessage20;
                return;
            }

            // As with temperatures, the comparison waits until both pressures parse. An empty or
            // malformed maximum leaves only its own field in error.
            double enteredMinimumPressure;
            if (double.TryParse(this.minimumPressure, NumberStyles.Float, CultureInfo.CurrentCulture, out enteredMinimumPressure))
            {
                this.error = this.CheckPressure();
            }
        }

        /// <summary>
        /// Validates Minimum Pressure.
        /// </summary>
        private void ValidateMinimumPressure()
        {
            if (String.IsNullOrEmpty(this.minimumPressure))
            {
                this.error = Errors.MinimumPressureInvalidValueErrorMessage19;
                return;
            }

            double enteredMinimumPressure;
            if (!double.TryParse(this.minimumPressure, NumberStyles.Float, CultureInfo.CurrentCulture, out enteredMinimumPressure))
            {
                this.error = Errors.InvalidValueErrorMessage20;
                return;
            }

            double enteredMaximumPressure;
            if (double.TryParse(this.maximumPressure, NumberStyles.Float, CultureInfo.CurrentCulture, out enteredMaximumPressure))
            {
                this.error = this.CheckPressure();
            }                                               
        }

        /// <summary>
        /// Checks Temperature
        /// </summary>
        /// <param name="isMaxTemperature">Variable to check if maxTemperature Range is to be validated.</param>
        /// <returns>returns error</returns>
        private String CheckTemperature(bool isMaxTemperature)
        {
            String localError = String.Empty;
            double minTemp = Convert.ToDouble(this.minimumTemperature, CultureInfo.CurrentCulture);
            double maxTemp = Convert.ToDouble(this.maximumTemperature, CultureInfo.CurrentCulture);

            localError = Validator.CheckTemperature(minTemp, maxTemp);
            // The min/max comparison runs first. The range check runs only when that comparison
            // returns no message and FluidCat is not 7, so at most one message comes back. For
            // example, if min 80 and max 20 are rejected by the comparison, the range limits are
            // never consulted.
            if (String.IsNullOrEmpty(localError) && this.operatingRangeInfo.FluidCat != 7)
            {
                localError = this.ValidateTemperatureRange(minTemp, maxTemp, isMaxTemperature);
            }

            return localError;
        }  

        /// <summary>
        /// Checks Pressure
        /// </summary>
        private String CheckPressure()
        {
           // Only the relation between the two bounds is checked here. The pressure range limits
           // from GetPressureRange are applied by the public ValidatePressureRange instead.
           double minPress = Convert.ToDouble(this.minimumPressure, CultureInfo.CurrentCulture);
           double maxPress = Convert.ToDouble(this.maximumPressure, CultureInfo.CurrentCulture);
           
           return Validator.CheckPressure(minPress, maxPress);
        }

        /// <summary>
        /// Validates the Reference temperature.
        /// </summary>
        /// <param name="referenceTemperature">Contains Refence temperature.</param>
        /// <returns>retrns appropriate error message if any error, else null</returns>
        private String ValidateReferenceTemperatureRange(double referenceTemperature)
        {
            String error = null;
            // FluidCat 6 takes its limits from DipprInfo. Every other category gets them from
            // GetTemperatureRange, which may leave both at 0.
            if (this.operatingRangeInfo.FluidCat == 6)
            {
                error = Validator.CheckRefTemperatureRange(this.referenceTemperatureData.DataValue.Unit, referenceTemperature, this.operatingRangeInfo.DipprInfo.DipprTmin, this.operatingRangeInfo.DipprInfo.DipprTmax);
            }
            else
            {
                double dLowerRange = 0;
                double dUpperRange = 0;
                // The limits start at 0 and are overwritten only for the categories and fluid
                // names GetTemperatureRange knows, so any other fluid is checked against limits of
                // 0 and 0.
                this.GetTemperatureRange(ref dLowerRange, ref dUpperRange);
                error = Validator.CheckRefTemperatureRange(this.ReferenceTemperatureData.DataValue.Unit, referenceTemperature, dLowerRange, dUpperRange);
            }

            return error;
        }

        /// <summary>
        /// Validates the Lower range temperature and Maximum range temperature.
        /// </summary>
        /// <param name="minTemp">Contains the Minimum temperature.</param>
        /// <param name="maxTemp">Contains the Maximum temperature.</param>
        /// <param name="isMaxTemperature">Contains whether Maximum Temperature is to be validated.</param>
        /// <returns>retrns appropriate error message if any error, else null</returns>
        private String ValidateTemperatureRange(double minTemp, double maxTemp, bool isMaxTemperature)
        {
            String error = null;
            // Same split as ValidateReferenceTemperatureRange: FluidCat 6 uses the DipprInfo
            // limits, and the rest use GetTemperatureRange with the same 0 fallback.
            // isMaxTemperature is passed through to tell the validator which bound is being
            // checked.
            if (this.operatingRangeInfo.FluidCat == 6)
            {
                error = Validator.CheckTemperatureRange(this.temperatureData.DataValue.Unit, minTemp, maxTemp, this.operatingRangeInfo.DipprInfo.DipprTmin, this.operatingRangeInfo.DipprInfo.DipprTmax, isMaxTemperature);
            }
            else
            {
                double dLowerRange = 0;
                double dUpperRange = 0;
                this.GetTemperatureRange(ref dLowerRange, ref dUpperRange);
                error = Validator.CheckTemperatureRange(this.temperatureData.DataValue.Unit, minTemp, maxTemp, dLowerRange, dUpperRange, isMaxTemperature);
            }

            return error;
        }

        /// <summary>
        /// Validates the pressure range.
        /// </summary>
        /// <param name="isLowerRange">Contains whether lower  or higher range.</param>
        /// <returns>Retrns appropriate error message if any error, else null.</returns>
        public String ValidatePressureRange(bool isLowerRange)
        {
            String error = null;

            double dLowerRange = 0;
            double dUpperRange = 0;
            // The same limits serve both bounds; isLowerRange only selects which stored value is
            // converted and which validator method compares it.
            this.GetPressureRange(ref dLowerRange, ref dUpperRange);

            if (isLowerRange)
            {
                // Unlike the indexer path, this converts without a prior TryParse, so non-numeric
                // text throws FormatException and null gives 0. Call it only after the value has
                // passed the indexer's format checks.
                double minPress = Convert.ToDouble(this.minimumPressure, CultureInfo.CurrentCulture);               
                error = Validator.CheckLowerPressureRange(this.PressureData.DataValue.Unit, minPress, dLowerRange, dUpperRange);
            }
            else
            {
                double maxPress = Convert.ToDouble(this.maximumPressure, CultureInfo.CurrentCulture);
                error = Validator.CheckUpperPressureRange(this.PressureData.DataValue.Unit, maxPress, dLowerRange, dUpperRange);
            }

            return error;
        }

        /// <summary>
        /// Performs range validation for Reference Pressure.
        /// </summary>
        /// <returns>returns corressponding error message else null if no error</returns>
        public String ValidateReferencePressureRange()
        {
            String error = null;

            double dLowerRange = 0;
            double dUpperRange = 0;
            // The reference pressure is checked against the same limits as the line pressure,
            // chosen by FluidCat and FluidName.
            this.GetPressureRange(ref dLowerRange, ref dUpperRange);

            // Converted without a prior parse check, so the same FormatException and null-to-0
            // behaviour as in ValidatePressureRange applies.
            double refPressure = Convert.ToDouble(this.referencePressureDataValue, CultureInfo.CurrentCulture);       
            error = Validator.CheckRefPressureRange(this.ReferencePressureData.DataValue.Unit, refPressure, dLowerRange, dUpperRange);

            return error;
        }

        /// <summary>
        /// Gets the applicable Pressure range for the given fluid property.
        /// </summary>        
        /// <param name="minPressure">Receives the lower pressure limit.</param>
        /// <param name="maxPressure">Receives the upper pressure limit.</param>
        private void GetPressureRange(ref double minPressure, ref double maxPressure)
        {
            // FluidCat 4 picks the limits by exact, case-sensitive fluid name among five named
            // characterization methods. A name not listed leaves both limits as the caller set
            // them, which is 0 for every caller here.
            if (this.operatingRangeInfo.FluidCat == 4)
            {
                switch (this.operatingRangeInfo.FluidName)
                {
                    case "AGA8 Gross Characterization Method 1":
                        minPressure = Constants.Pressure_Gross1Min;
                        maxPressure = Constants.Pressure_Gross1Max;
                        break;

                    case "AGA8 Gross Characterization Method 2":
                        minPressure = Constants.Pressure_Gross2Min;
                        maxPressure = Constants.Pressure_Gross2Max;
                        break;

                    case "AGA8 Detail Characterization Method":
                        minPressure = Constants.Pressure_AgaDetailMin;
                        maxPressure = Constants.Pressure_AgaDetailMax;
                        break;

                    case "ISO12213 molar-composition analysis":
                        minPressure = Constants.Pressure_IsoMolarMin;
                        maxPressure = Constants.Pressure_IsoMolarMax;
                        break;

                    case "ISO12213 physical properties":
                        minPressure = Constants.Pressure_IsoPhysicalMin;
                        maxPressure = Constants.Pressure_IsoPhysicalMax;
                        break;
                }
            }
            else
            {
                // Every category other than 4 gets these fixed limits, regardless of FluidName.
                minPressure = 0.61121;
                maxPressure = 100000;    
            }
        }

        /// <summary>
        /// Gets the applicable Temperature range for the given fluid property.
        /// </summary>       
        /// <param name="minTemperature">Receives the lower temperature limit.</param>
        /// <param name="maxTemperature">Receives the upper temperature limit.</param>
        private void GetTemperatureRange(ref double minTemperature, ref double maxTemperature)
        {
            // Unlike GetPressureRange, there is no general fallback. Categories other than 4 and 5
            // leave both limits unchanged, which for the callers here means 0.
            if (this.operatingRangeInfo.FluidCat == 4)
            {
                switch (this.operatingRangeInfo.FluidName)
                {
                    case "AGA8 Gross Characterization Method 1":
                        minTemperature = Constants.Temp_Gross1Min;
                        maxTemperature = Constants.Temp_Gross1Max;
                        break;

                    case "AGA8 Gross Characterization Method 2":
                        minTemperature = Constants.Temp_Gross2Min;
                        maxTemperature = Constants.Temp_Gross2Max;
                        break;

                    case "AGA8 Detail Characterization Method":
                        minTemperature = Constants.Temp_AgaDetailMin;
                        maxTemperature = Constants.Temp_AgaDetailMax;
                        break;

                    case "ISO12213 molar-composition analysis":
                        minTemperature = Constants.Temp_IsoMolarMin;
                        maxTemperature = Constants.Temp_IsoMolarMax;
                        break;

                    case "ISO12213 physical properties":
                        minTemperature = Constants.Temp_IsoPhysicalMin;
                        maxTemperature = Constants.Temp_IsoPhysicalMax;
                        break;
                }
            }
            else if (this.operatingRangeInfo.FluidCat == 5)
            {
                // Within FluidCat 5, only this exact fluid name gets limits. For example, a
                // FluidCat 5 fluid named "Saturated Steam" keeps the 0 defaults.
                if (this.operatingRangeInfo.FluidName == "Superheated and Saturated Steam")
                {
                    minTemperature = Constants.Temp_SuperheatedSteamMin;
                    maxTemperature = Constants.Temp_SuperheatedSteamMax;
                }
            }
        }
        
        /// <summary>
        /// To Save user entered values as operating range fluid info
        /// </summary>
        /// <returns>Returns FluidOperatingRangeInfo</returns>
        public FluidOperatingRangeInfo StoreValues()
        {
            // IsValid should be true before this is called: non-numeric text throws, and a null
            // string stores 0. The temperatures that the -102 method leaves unchecked are stored
            // only when entered.
            this.operatingRangeInfo.MinimumPressure = Convert.ToDouble(this.minimumPressure, CultureInfo.CurrentCulture);
            this.operatingRangeInfo.Pressure.Value = Convert.ToDouble(this.maximumPressure, CultureInfo.CurrentCulture);
            // Each unit is written back exactly as the data view model holds it. A unit that
            // Initialize set to the -1 marker or to TemperatureUnits.None is therefore stored as
            // that value if the user never changed it.
            this.operatingRangeInfo.Pressure.Unit = this.PressureData.DataValue.Unit;
            this.operatingRangeInfo.AtmosphericPressure.Value = Convert.ToDouble(this.atmosphericPressureDataValue, CultureInfo.CurrentCulture);
            this.operatingRangeInfo.AtmosphericPressure.Unit = this.AtmosphericPressureData.DataValue.Unit;
            if (!string.IsNullOrEmpty(this.minimumTemperature))
            {
                this.operatingRangeInfo.MinimumTemperature = Convert.ToDouble(this.minimumTemperature, CultureInfo.CurrentCulture);
            }

            if (!string.IsNullOrEmpty(this.maximumTemperature))
            {
                this.operatingRangeInfo.Temperature.Value = Convert.ToDouble(this.maximumTemperature, CultureInfo.CurrentCulture);
            }

            this.operatingRangeInfo.Temperature.Unit = this.TemperatureData.DataValue.Unit;
            this.operatingRangeInfo.ReferencePressure.Value = Convert.ToDouble(this.referencePressureDataValue, CultureInfo.CurrentCulture);
            this.operatingRangeInfo.ReferencePressure.Unit = this.ReferencePressureData.DataValue.Unit;
            // An empty reference temperature leaves the value that was already in the info object.
            // For example, if it held 20 and the user cleared the field, 20 stays; if the field
            // shows "0", 0 is stored.
            if (!string.IsNullOrEmpty(this.referenceTemperatureDataValue))
            {
                this.operatingRangeInfo.ReferenceTemperature.Value = Convert.ToDouble(this.referenceTemperatureDataValue, CultureInfo.CurrentCulture);
            }

            this.operatingRangeInfo.ReferenceTemperature.Unit = this.ReferenceTemperatureData.DataValue.Unit;
            
            // This is the object passed to Initialize, now updated, not a new instance.
            return this.operatingRangeInfo;
        }

        /// <value>
        /// IsValid is the property of the GasOperatingRangeSetupViewModel. IsValid is used to check whether the view model is valid or not.
        /// </value>
        public bool IsValid
        {
            get
            {
                // Computed afresh on every read by DataErrorInfoValidationUtil from this instance;
                // nothing is cached here, so it reflects the current field texts and units.
                return DataErrorInfoValidationUtil.Validate(this).IsValid;
            }
        }
    }
}
