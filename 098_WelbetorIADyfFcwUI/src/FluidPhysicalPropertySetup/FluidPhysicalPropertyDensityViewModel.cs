using System;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Common.Attributes;
using Welbetor.IA.Dyf.Fcw.UI.Models.Units;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using System.Globalization;
using Welbetor.IA.Dyf.Fcw.Resource.Properties;
using Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion;

namespace Welbetor.IA.Dyf.Fcw.UI.FluidPhysicalPropertySetup
{
    using FluidTypeSetup = Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;
    /// <summary>
    /// Reference-density entry. The value is kept in the selected display unit and also as a
    /// standard value in kg/m3.
    /// </summary>
    public class FluidPhysicalPropertyDensityViewModel : ViewModelBase, System.ComponentModel.IDataErrorInfo
    {
        private string propertyName;
        private FluidTypeSetup.FluidType fluidType;
        /// <summary>
        /// Raw text from the user, kept even when it does not parse so validation can report it.
        /// </summary>
        private string referenceDensityValue;
        private readonly DensityUnitModel densityUnitModel;
        private readonly TemperatureUnitModel temperatureUnitModel;
        private readonly FluidStaticPressureUnitModel fluidStaticPressureUnitModel;
        private readonly FluidPhysicalSetupDensityItemCollectionModel fluidPhysicalSetupDensityCollection;
        /// <summary>
        /// Always in kg/m3; the display value is derived from it whenever the unit changes.
        /// </summary>
        private double standardReferenceDensity;
        /// <summary>
        /// The value in the currently selected display unit.
        /// </summary>
        private double uiReferenceDensity;
        private bool isJapanCurrentRegion;

        /// <summary>
        /// Gets the collection of the fluid physical property setup densities item.
        /// </summary>
        public FluidPhysicalSetupDensityItemCollectionModel FluidPhysicalSetupDensityCollection
        {
            get { return this.fluidPhysicalSetupDensityCollection; }
        }

        /// <summary>
        /// Gets a value indicating whether the setup type is gas.
        /// </summary>
        public bool IsGasSetup
        {
            get { return this.fluidType == FluidTypeSetup.FluidType.Gas; }
        }

        /// <summary>
        /// Gets a value whether the ProperrtyName is "Saturated Steam"
        /// </summary>
        public bool IsSaturatedSteam
        {
            get { return string.Compare(this.propertyName, "Saturated Steam", true, CultureInfo.CurrentCulture) == 0; }
        }

        /// <summary>
        /// Gets or sets the fluid static pressure unit symbol.
        /// </summary>
        public FluidStaticPressureUnits FluidStaticPressureUnit
        {
            get
            {
                if (this.fluidPhysicalSetupDensityCollection == null)
                {
                    return FluidStaticPressureUnits.None;
                }
                return this.fluidPhysicalSetupDensityCollection.FluidStaticPressureUnit;
            }

            set
            {
                // Throws if the collection is null, unlike the getter.
                this.fluidPhysicalSetupDensityCollection.FluidStaticPressureUnit = value;
            }
        }

        /// <summary>
        /// Gets or sets the temperature unit value.
        /// </summary>
        public TemperatureUnits TemperatureUnit
        {
            get
            {
                if (this.fluidPhysicalSetupDensityCollection == null)
                {
                    return TemperatureUnits.C;
                }
                return this.fluidPhysicalSetupDensityCollection.TemperatureUnit;
            }

            set
            {
                this.fluidPhysicalSetupDensityCollection.TemperatureUnit = value;
                OnPropertyChanged("FluidPhysicalSetupDensityCollection");
            }
        }

        /// <summary>
        /// Gets or sets the density unit symbol.
        /// </summary>
        [Validate("DensityUnit")]
        public DensityUnits DensityUnit
        {
            get
            {
                if (this.fluidPhysicalSetupDensityCollection == null)
                {
                    return DensityUnits.Unknown;
                }
                return this.fluidPhysicalSetupDensityCollection.DensityUnit;
            }

            set
            {
                if (this.fluidPhysicalSetupDensityCollection != null)
                {
                    this.fluidPhysicalSetupDensityCollection.DensityUnit = value;
                    // Converts the kept standard value into the new unit and rewrites the text; a
                    // unit change never alters the stored kg/m3 value.
                    this.UpdateReferenceDensity();
                    this.OnPropertyChanged("FluidPhysicalSetupDensityCollection");
                    this.OnPropertyChanged("DensityUnit");
                }
            }
        }

        /// <summary>
        /// Gets the fluid static pressure unit model.
        /// </summary>
        public UnitModel FluidStaticPressureUnitModel
        {
            get { return this.fluidStaticPressureUnitModel; }
        }

        /// <summary>
        /// Gets the temperature unit model.
        /// </summary>
        public UnitModel TemperatureUnitModel
        {
            get { return this.temperatureUnitModel; }
        }

        /// <summary>
        /// Gets the density unit model.
        /// </summary>
        public UnitModel DensityUnitModel
        {
            get { return this.densityUnitModel; }
        }

        /// <summary>
        /// Gets or sets the reference density value.
        /// </summary>
        [Validate("ReferenceDensityValue")]
        public string ReferenceDensityValue
        {
            get
            {
                return this.referenceDensityValue;
            }

            set
            {
                // If parsing fails, the numeric values stay as they were and only the text is
                // stored, so validation shows the bad text.
                double newValue = this.uiReferenceDensity;
                if (double.TryParse(
                                    value,
                                    NumberStyles.Float,
                                    CultureInfo.CurrentCulture,
                                    out newValue))
                {
                    this.ReferenceDensity = newValue;
                }
                this.referenceDensityValue = value;
                this.OnPropertyChanged("ReferenceDensityValue");
            }
        }

        /// <summary>
        /// Gets or sets the reference density.
        /// </summary>
        public double ReferenceDensity
        {
            get
            {
                return this.uiReferenceDensity;
            }

            set
            {
                this.uiReferenceDensity = value;
                // Converts from the current display unit to kg/m3; with Unknown or any other unit
                // the standard value is left unchanged.
                this.UpdateStandardReferenceDensity(value, this.DensityUnit);
            }
        }

        /// <summary>
        /// Initializes a new instance of the FluidPhysicalPropertyDensityViewModel class.
        /// </summary>
        /// <param name="propertyName">The name of physical property.</param>
        /// <param name="setupType">the type of fluid setup info.</param>
        /// <param name="densityItemsInitInfo">Contains <see cref="DensityItemCollectionInitInfo"/> infomation for initializing</param>
        /// <param name="standardReferenceDensityValue">The reference density value following standard unit.</param>
        public FluidPhysicalPropertyDensityViewModel(
            string propertyName,
            FluidTypeSetup.FluidType setupType,
            DensityItemCollectionInitInfo densityItemsInitInfo,
            DensityDataValue standardReferenceDensityValue)
        {
            if (standardReferenceDensityValue == null)
            {
                throw new ArgumentNullException("standardReferenceDensityValue");
            }
            else if (densityItemsInitInfo == null)
            {
                throw new ArgumentNullException("densityItemsInitInfo");
            }

            // Decides below whether stored units are checked against the SI unit sets.
            this.isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();

            this.propertyName = propertyName;
            this.fluidType = setupType;
            this.standardReferenceDensity = standardReferenceDensityValue.Value;
            // Runs before the unit collection exists, so DensityUnit reads Unknown here and the
            // parsed value is treated as already standard.
            this.ReferenceDensityValue = this.standardReferenceDensity.ToString("0.########", CultureInfo.CurrentCulture);
            this.densityUnitModel = new DensityUnitModel();
            this.temperatureUnitModel = new TemperatureUnitModel();
            this.fluidStaticPressureUnitModel = new FluidStaticPressureUnitModel();
            this.fluidPhysicalSetupDensityCollection = new FluidPhysicalSetupDensityItemCollectionModel(densityItemsInitInfo);
            if (this.isJapanCurrentRegion)
            {
                // In that region a stored unit outside the SI set is replaced with Unknown, which
                // then fails DensityUnit validation.
                if (!Enum.IsDefined(typeof(Datatypes.Units.SI.DensityUnits), (int)densityItemsInitInfo.DensityUnit))
                {
                    // Setting DensityUnit runs UpdateReferenceDensity, so the text is reformatted
                    // in the chosen unit.
                    this.DensityUnit = DensityUnits.Unknown;
                }
                else
                {
                    this.DensityUnit = densityItemsInitInfo.DensityUnit;
                }

                if (!Enum.IsDefined(typeof(Datatypes.Units.SI.TemperatureUnits), (int)densityItemsInitInfo.TemperatureUnit))
                {
                    this.TemperatureUnit = TemperatureUnits.C;
                }
                else
                {
                    this.TemperatureUnit = densityItemsInitInfo.TemperatureUnit;
                }

                if (!Enum.IsDefined(typeof(Datatypes.Units.SI.FluidStaticPressureUnits), (int)densityItemsInitInfo.FluidStaticPressureUnit))
                {
                    this.FluidStaticPressureUnit = FluidStaticPressureUnits.None;
                }
                else
                {
                    this.FluidStaticPressureUnit = densityItemsInitInfo.FluidStaticPressureUnit;
                }
            }
            else 
            {
                // Units are taken as stored, with no check against the SI sets.
                this.DensityUnit = densityItemsInitInfo.DensityUnit;
                this.TemperatureUnit = densityItemsInitInfo.TemperatureUnit;
                this.FluidStaticPressureUnit = densityItemsInitInfo.FluidStaticPressureUnit;
            }

            this.OnPropertyChanged("TemperatureUnitModel");
            this.OnPropertyChanged("DensityUnitModel");
            this.OnPropertyChanged("FluidStaticPressureUnitModel");
            this.OnPropertyChanged("FluidPhysicalSetupDensityCollection");
            this.OnPropertyChanged("IsGasSetup");
        }

        /// <summary>
        /// Updates the standard reference density.
        /// </summary>
        /// <param name="value">The reference density value to convert.</param>
        /// <param name="densityUnits">The reference density unit.</param>
        private void UpdateStandardReferenceDensity(double value, DensityUnits densityUnits)
        {
            switch (densityUnits)
            {
                case DensityUnits.kg_m3:
                    this.standardReferenceDensity = value;
                    break;
                case DensityUnits.lb_ft3:
                    // For example, 1 lb/ft3 becomes about 16.018 kg/m3.
                    this.standardReferenceDensity = DensityConversion.ConvertLbFt3ToKgM3(value);
                    break;
                case DensityUnits.Unknown:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Updates the reference density.
        /// </summary>
        private void UpdateReferenceDensity()
        {
            switch (this.DensityUnit)
            {
                case DensityUnits.lb_ft3:
                    {
                        // For example, a standard value of 16.018 kg/m3 is shown as about 1
                        // lb/ft3.
                        this.uiReferenceDensity = DensityConversion.ConvertKgM3ToLbFt3(this.standardReferenceDensity);
                        break;
                    }
                default:
                    {
                        this.uiReferenceDensity = this.standardReferenceDensity;
                        break;
                    }
            }

            // Going through the property setter parses the formatted text back and recomputes the
            // standard value.
            this.ReferenceDensityValue = this.uiReferenceDensity.ToString("0.########", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// check specifies the name of a property to get the error message for or an empty string ("") for information about the entire object.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// check specifies the name of a property to get the error message for
        /// </summary>
        /// <param name="propName">the name of a property to get the error message for</param>
        /// <returns>error message</returns>
        public string this[string propName]
        {
            get { return this.PerformValidation(propName); }
        }

        /// <summary>
        /// check specifies the name of a property to get the error message for
        /// </summary>
        /// <param name="propName">the name of a property to get the error message for</param>
        /// <returns>error message</returns>
        private string PerformValidation(string propName)
        {
            // An empty string, not null, means the value is valid.
            string errMsg = string.Empty;
            double parsedValue;
            switch (propName)
            {
                case "ReferenceDensityValue":
                    if (string.IsNullOrEmpty(this.referenceDensityValue))
                    {
                        errMsg = Resource.Properties.Errors.ReferenceDensityInvalidValueErrorMessage132;
                    }
                    else if (!double.TryParse(
                                             this.referenceDensityValue,
                                             NumberStyles.Float,
                                             CultureInfo.CurrentCulture,
                                             out parsedValue))
                    {
                        errMsg = Resource.Properties.Errors.ReferenceDensityInvalidValueErrorMessage134;
                    }

                    break;
                case "DensityUnit":
                    if (this.DensityUnit == DensityUnits.Unknown)
                    {
                        errMsg = Resource.Properties.Errors.DensityInvalidUnitErrorMessage206;
                    }

                    break;
                default:
                    break;
            }
            return errMsg;
        }

        /// <summary>
        /// storage property is valid
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (DataErrorInfoValidationUtil.Validate(this).IsValid == false)
                {
                    return false;
                }

                // Runs only after validation has passed, so the text parses; reading IsValid
                // therefore also commits the typed value to ReferenceDensity.
                this.ReferenceDensity = Convert.ToDouble(this.referenceDensityValue, CultureInfo.CurrentCulture);
                return true;
            }
        }
    }
}
