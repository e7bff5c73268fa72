/*
 * Edits the reference density and unit choices for a fluid's density table, and reports input
 * errors to data binding through IDataErrorInfo. The reference density is held three ways: the raw
 * text the user typed, a number in the selected display unit, and StandardReferenceDensity in
 * kilograms per cubic metre. The density, temperature and static pressure units are not stored
 * here; they are read from and written to the FluidPhysicalSetupDensityItemCollectionModel built
 * from the init info. Changing the density unit recomputes the displayed number and text from the
 * stored value. Setting the text parses it back and refreshes the standard value.
 */
namespace Welbetor.IA.ExpandFcw.UI.FluidPhysicalPropertySetup
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using Welbetor.IA.Fcw.Calculations.Commons.Conversion;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Data;
    using Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup;
    using Welbetor.IA.Fcw.Datatypes.Units;
    using Welbetor.IA.Fcw.UI.Common.Attributes;
    using Welbetor.IA.Fcw.UI.Common.Utility;
    using Welbetor.IA.ExpandFcw.UI.Models.Units;
    using FluidTypeSetup = Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;

    public class FluidPhysicalPropertyDensityViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Private Field
        /// <summary>
        /// Method code from the init info; IsSaturatedSteam compares it with the saturated steam
        /// value of SteamMethod.
        /// </summary>
        private readonly int methodCode;
        private readonly FluidTypeSetup.FluidType fluidType;
        /// <summary>
        /// Text exactly as entered, even when it does not parse; validation works on this string.
        /// </summary>
        private string referenceDensityValue;
        private readonly DensityUnitModel densityUnitModel;

        private readonly TemperatureUnitModel temperatureUnitModel;

        private readonly FluidStaticPressureUnitModel fluidStaticPressureUnitModel;

        /// <summary>
        /// Reference density in the current display unit; it changes only when the text parses or
        /// when IsValid succeeds.
        /// </summary>
        private double uiReferenceDensity;
        /// <summary>
        /// Evaluated once when the instance is created; later region changes do not affect this
        /// view model.
        /// </summary>
        private readonly bool isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
        private readonly int cultureID;
        #endregion

        #region Public
        /// <summary>
        /// Callback type that receives the newly selected temperature unit from the TemperatureUnit
        /// setter.
        /// </summary>
        public delegate void TemperateUnitChange(Fcw.Datatypes.Units.TemperatureUnits selectedTemperatureUnit);
        #endregion

        #region Constructor
        public FluidPhysicalPropertyDensityViewModel(FluidDensityInitInfo fluidDensityInitInfo, FluidTypeSetup.FluidType fluidType, int cultureID)
        {
            // Assigned before the null check, so error messages use the given culture.
            this.cultureID = cultureID;
            if (fluidDensityInitInfo == null)
            {
                throw new ArgumentNullException("fluidDensityInitInfo");
            }

            this.methodCode = fluidDensityInitInfo.MethodCode;
            this.fluidType = fluidType;

            // This runs before the collection exists, so DensityUnit still reads None. The text
            // setter's call to UpdateStandardDensityValue therefore matches no case, and the
            // directly assigned StandardReferenceDensity is kept.
            if (fluidDensityInitInfo.ReferenceDensity != null)
            {
                StandardReferenceDensity = fluidDensityInitInfo.ReferenceDensity.Value;
                // "0.########" keeps up to eight decimals and drops trailing zeros: 2.5 becomes
                // "2.5" and 1/3 becomes "0.33333333".
                ReferenceDensityValue = StandardReferenceDensity.ToString("0.########", System.Globalization.CultureInfo.CurrentCulture);
            }

            this.densityUnitModel = new DensityUnitModel();
            this.temperatureUnitModel = new TemperatureUnitModel();
            this.fluidStaticPressureUnitModel = new FluidStaticPressureUnitModel();

            // Unit setters return early until this collection exists, so every unit assignment
            // must come after this line.
            this.FluidPhysicalSetupDensityCollection = new FluidPhysicalSetupDensityItemCollectionModel(this.GetDensityItemCollectionInitInfo(fluidDensityInitInfo));

            // In the Japan region, a stored unit whose integer value is not defined in the SI
            // density enum falls back to kilograms per cubic metre. Setting DensityUnit also
            // recomputes the displayed reference density.
            if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(Fcw.Datatypes.Units.SI.DensityUnits), (int)fluidDensityInitInfo.DisplayDensityUnit))
            {
                this.DensityUnit = Fcw.Datatypes.Units.DensityUnits.KilogramsPerCubicMeter;
            }
            else
            {
                this.DensityUnit = fluidDensityInitInfo.DisplayDensityUnit;
            }

            if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(Fcw.Datatypes.Units.SI.TemperatureUnits), (int)fluidDensityInitInfo.DisplayTemperatureUnit))
            {
                this.TemperatureUnit = Fcw.Datatypes.Units.TemperatureUnits.Celsius;
            }
            else
            {
                this.TemperatureUnit = fluidDensityInitInfo.DisplayTemperatureUnit;
            }

            // The static pressure fallback is None, not a concrete unit.
            if (this.isJapanCurrentRegion && !Enum.IsDefined(typeof(Fcw.Datatypes.Units.SI.FluidStaticPressureUnits), (int)fluidDensityInitInfo.DisplayFluidStaticPressureUnit))
            {
                this.FluidStaticPressureUnit = FluidStaticPressureUnits.None;
            }
            else
            {
                this.FluidStaticPressureUnit = fluidDensityInitInfo.DisplayFluidStaticPressureUnit;
            }

            // The unit models, the collection and IsGasSetup have no setters, so bindings are told
            // to re-read them after construction.
            this.OnPropertyChanged("TemperatureUnitModel");
            this.OnPropertyChanged("DensityUnitModel");
            this.OnPropertyChanged("FluidStaticPressureUnitModel");
            this.OnPropertyChanged("FluidPhysicalSetupDensityCollection");
            this.OnPropertyChanged("IsGasSetup");
        }

        #endregion

        #region IDataErrorInfo Members
        /// <summary>
        /// A successful validation also reparses the text into the display-unit number without
        /// raising change notifications or updating StandardReferenceDensity.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (DataErrorInfoValidationUtil.Validate(this).IsValid)
                {
                    this.uiReferenceDensity = Convert.ToDouble(this.referenceDensityValue, System.Globalization.CultureInfo.CurrentCulture);
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Object-level errors are not reported; every message comes from the per-property indexer.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }


        public string this[string propertyName]
        {
            get
            {
                return this.PerformValidation(propertyName);
            }
        }

        /// <summary>
        /// Returns an empty string when the property is valid or has no rule. Messages are looked
        /// up by resource key in the culture passed to the constructor.
        /// </summary>
        private string PerformValidation(string propertyName)
        {
            string errorMessage = string.Empty;

            string errorMessageResource = string.Empty;
            switch (propertyName)
            {
                case "ReferenceDensityValue":
                    // Empty text and unparsable text get different messages, for example "" gives
                    // message 132 and "abc" gives message 134.
                    if (string.IsNullOrEmpty(this.referenceDensityValue))
                    {
                        errorMessageResource = "ReferenceDensityInvalidValueErrorMessage132";
                        errorMessage = ResourceUtil.GetResource(typeof(Fcw.Resource.Properties.Errors), errorMessageResource, cultureID) as string;
                    }
                    else if (!float.TryParse(this.referenceDensityValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out float refValue))
                    {
                        errorMessageResource = "ReferenceDensityInvalidValueErrorMessage134";
                        errorMessage = ResourceUtil.GetResource(typeof(Fcw.Resource.Properties.Errors), errorMessageResource, cultureID) as string;
                    }

                    break;
                case nameof(this.DensityUnit):
                    // None is what the getter returns when no collection exists, so this also
                    // catches a missing collection.
                    if (this.DensityUnit == Fcw.Datatypes.Units.DensityUnits.None)
                    {
                        errorMessageResource = "DensityInvalidUnitErrorMessage206";
                        errorMessage = ResourceUtil.GetResource(typeof(Fcw.Resource.Properties.Errors), errorMessageResource, cultureID) as string;
                    }

                    break;
            }

            return errorMessage;
        }
        #endregion
        #region Public

        #region Properties
        /// <summary>
        /// Value in kilograms per cubic metre. It is set directly from the init info, and otherwise
        /// only through UpdateStandardDensityValue.
        /// </summary>
        public double StandardReferenceDensity
        {
            get;
            set;
        }

        /// <summary>
        /// Optional subscriber that the TemperatureUnit setter calls before it raises its change
        /// notifications.
        /// </summary>
        public TemperateUnitChange OnTemperateUnitChange
        {
            get;
            set;
        }
        #endregion  Properties

        #endregion  Public

        /// <summary>
        /// Gets FluidPhysicalSetupDensityCollection.
        /// </summary>
        public FluidPhysicalSetupDensityItemCollectionModel FluidPhysicalSetupDensityCollection { get; }

        public bool IsGasSetup
        {
            get
            {
                return this.fluidType == FluidTypeSetup.FluidType.Gas;
            }
        }

        public bool IsSaturatedSteam
        {
            get
            {
                return this.methodCode == (int)FluidTypeSetup.SteamMethod.SaturatedSteam;
            }
        }

        /// <summary>
        /// The getter falls back to None and the setter does nothing when there is no collection.
        /// The same applies to the two unit properties below, with their own fallbacks.
        /// </summary>
        public FluidStaticPressureUnits FluidStaticPressureUnit
        {
            get
            {
                return this.FluidPhysicalSetupDensityCollection?.FluidStaticPressureUnit ?? FluidStaticPressureUnits.None;
            }

            set
            {
                if (this.FluidPhysicalSetupDensityCollection == null)
                {
                    return;
                }

                this.FluidPhysicalSetupDensityCollection.FluidStaticPressureUnit = value;
                this.OnPropertyChanged("FluidPhysicalSetupDensityCollection");
                this.OnPropertyChanged("FluidStaticPressureUnit");
            }
        }

        public TemperatureUnits TemperatureUnit
        {
            get
            {
                return this.FluidPhysicalSetupDensityCollection?.TemperatureUnit ?? TemperatureUnits.Celsius;
            }

            set
            {
                if (this.FluidPhysicalSetupDensityCollection == null)
                {
                    return;
                }

                this.FluidPhysicalSetupDensityCollection.TemperatureUnit = value;
                // The callback runs after the collection is updated, so the subscriber sees the
                // new unit already applied.
                this.OnTemperateUnitChange?.Invoke(value);
                this.OnPropertyChanged("FluidPhysicalSetupDensityCollection");
                this.OnPropertyChanged("TemperatureUnit");
            }
        }

        [ValidateAttribute("DensityUnit")]
        public DensityUnits DensityUnit
        {
            get
            {
                return this.FluidPhysicalSetupDensityCollection?.DensityUnit ?? DensityUnits.None;
            }

            set
            {
                if (this.FluidPhysicalSetupDensityCollection == null)
                {
                    return;
                }

                this.FluidPhysicalSetupDensityCollection.DensityUnit = value;

                // Recomputes the displayed number and text for the new unit before bindings are
                // notified.
                this.UpdateReferenceDensity();

                this.OnPropertyChanged("FluidPhysicalSetupDensityCollection");
                this.OnPropertyChanged("DensityUnit");
            }
        }

        public UnitModel FluidStaticPressureUnitModel
        {
            get
            {
                return this.fluidStaticPressureUnitModel;
            }
        }

        public UnitModel TemperatureUnitModel
        {
            get
            {
                return this.temperatureUnitModel;
            }
        }

        public UnitModel DensityUnitModel
        {
            get
            {
                return this.densityUnitModel;
            }
        }

        [ValidateAttribute("ReferenceDensityValue")]
        public string ReferenceDensityValue
        {
            get
            {
                return this.referenceDensityValue;
            }

            set
            {
                // Text that does not parse is still stored and reported by validation, while the
                // last numeric value stays unchanged.
                if (double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out double numericValue))
                {
                    this.ReferenceDensity = numericValue;
                }

                this.referenceDensityValue = value;
                this.OnPropertyChanged("ReferenceDensityValue");
            }
        }

        public double ReferenceDensity
        {
            get
            {
                return this.uiReferenceDensity;
            }

            set
            {
                // Each numeric change is also turned into the standard value using the unit that
                // is currently selected.
                this.uiReferenceDensity = value;
                this.UpdateStandardDensityValue(value, this.DensityUnit);
                this.OnPropertyChanged("ReferenceDensity");
            }
        }

        private void UpdateStandardDensityValue(double value, DensityUnits densityUnits)
        {
            // Only two units are converted. Any other unit, including None, leaves
            // StandardReferenceDensity unchanged.
            switch (densityUnits)
            {
                case Fcw.Datatypes.Units.DensityUnits.KilogramsPerCubicMeter:
                    this.StandardReferenceDensity = value;
                    break;
                case Fcw.Datatypes.Units.DensityUnits.PoundsPerCubicFeet:
                    this.StandardReferenceDensity = DensityConversion.ConvertLbFt3ToKgM3(value);
                    break;
            }
        }

        /// <summary>
        /// For pounds per cubic foot it converts the current ReferenceDensity with the kg/m³ to
        /// lb/ft³ routine. For any other unit it shows StandardReferenceDensity as is.
        /// </summary>
        private void UpdateReferenceDensity()
        {
            if (this.DensityUnit == Fcw.Datatypes.Units.DensityUnits.PoundsPerCubicFeet)
            {
                this.uiReferenceDensity = DensityConversion.ConvertKgM3ToLbFt3(this.ReferenceDensity);
            }
            else
            {
                this.uiReferenceDensity = this.StandardReferenceDensity;
            }

            // Setting the text re-enters ReferenceDensityValue and then ReferenceDensity. That
            // parses the eight-decimal string back and recomputes StandardReferenceDensity in the
            // new unit, so the standard value takes on that rounding.
            this.ReferenceDensityValue = this.uiReferenceDensity.ToString("0.########", System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Copies the units of the source density collection and the standard atmospheric pressure
        /// into the collection model's init info, together with the converted item list.
        /// </summary>
        private DensityItemCollectionInitInfo GetDensityItemCollectionInitInfo(FluidDensityInitInfo fluidDensityInitInfo)
        {
            if (fluidDensityInitInfo == null)
            {
                return null;
            }

            return new DensityItemCollectionInitInfo(GetFluidPhysicalSetupDensityItemModelList(fluidDensityInitInfo.FluidDensityInfoCollection), fluidDensityInitInfo.StandardAtmosphericPressure)
            {
                DensityUnit = fluidDensityInitInfo.FluidDensityInfoCollection.DensityUnit,
                TemperatureUnit = fluidDensityInitInfo.FluidDensityInfoCollection.TemperatureUnit,
                FluidStaticPressureUnit = fluidDensityInitInfo.FluidDensityInfoCollection.FluidStaticPressureUnit
            };
        }

        /// <summary>
        /// Get the FluidPhysicalSetupDensityItemModel List
        /// </summary>
        /// <param name="standardFluidDensityInfoCollection">standardFluidDensityInfoCollection.</param>
        /// <returns>Return List of FluidPhysicalSetupDensityItemModel.</returns>
        private static IList<FluidPhysicalSetupDensityItemModel> GetFluidPhysicalSetupDensityItemModelList(FluidDensityInfoCollection standardFluidDensityInfoCollection)
        {
            // A null collection yields null rather than an empty list.
            if (standardFluidDensityInfoCollection == null)
            {
                return null;
            }

            List<FluidPhysicalSetupDensityItemModel> fluidPhysicalSetupDensityItemCollection = new List<FluidPhysicalSetupDensityItemModel>();
            // Keeps the source order and skips null entries. DensityTemp and StandardTemperature
            // take the plain values of each item's density and temperature.
            foreach (var item in standardFluidDensityInfoCollection)
            {
                if (item != null)
                {
                    fluidPhysicalSetupDensityItemCollection.Add(new FluidPhysicalSetupDensityItemModel()
                    {
                        Density = item.Density,
                        DensityTemp = item.Density.Value,
                        Temperature = item.Temperature,
                        Pressure = item.FluidStaticPressure,
                        StandardTemperature = item.Temperature.Value
                    });
                }
            }

            return fluidPhysicalSetupDensityItemCollection;
        }
    }
}
