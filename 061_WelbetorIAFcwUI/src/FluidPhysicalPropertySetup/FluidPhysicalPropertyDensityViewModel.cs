/*
 * Keeps a reference density in three linked forms for a fluid density setup screen: the typed
 * text, the number in the chosen display unit, and a standard value in kg/m3. It also hosts the
 * collection of density rows and the display units for density, temperature and static pressure.
 * Setting the text parses it into the display number, which is converted into the standard value.
 * Changing the density unit goes the other way, rebuilding the display number and text from the
 * stored value. The constructor must create the row collection before assigning units, because the
 * unit properties do nothing or return None while it is null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using FT = Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.UI.Common.Attributes;
using Welbetor.IA.Fcw.UI.Common.Utility;
using Welbetor.IA.Fcw.UI.Models.Units;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.Fcw.Calculations.Commons.Conversion;
using SI = Welbetor.IA.Fcw.Datatypes.Units.SI;

namespace Welbetor.IA.Fcw.UI.FluidPhysicalPropertySetup
{
    /// <summary>
    /// Reports per-property errors through IDataErrorInfo, so a binding can show messages for the
    /// reference density text and the density unit.
    /// </summary>
    public class FluidPhysicalPropertyDensityViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Signature of the callback that the TemperatureUnit setter invokes with the newly chosen
        /// unit.
        /// </summary>
        public delegate void TemperateUnitChange(TemperatureUnits selectedTemperatureUnit);

        #region private fields
        /// <summary>
        /// Taken from the init info and compared against the saturated steam method by
        /// IsSaturatedSteam.
        /// </summary>
        private int methodCode;
        private FT.FluidType fluidType;

        /// <summary>
        /// Raw text as entered or as formatted by UpdateReferenceDensity; it may hold text that
        /// does not parse, which PerformValidation reports.
        /// </summary>
        private string referenceDensityValue;
        private readonly DensityUnitModel densityUnitModel;
        private readonly TemperatureUnitModel temperatureUnitModel;
        private readonly FluidStaticPressureUnitModel fluidStaticPressureUnitModel;
        private readonly FluidPhysicalSetupDensityItemCollectionModel fluidPhysicalSetupDensityCollection;
        /// <summary>
        /// Reference density in kg/m3; the display number is converted into it for the kg/m3 and
        /// lb/ft3 units only.
        /// </summary>
        private double standardReferenceDensity;
        /// <summary>
        /// Reference density in the current display unit, the number behind ReferenceDensity.
        /// </summary>
        private double uiReferenceDensity;
        /// <summary>
        /// When true, the constructor clears any display unit whose numeric value is not in the
        /// matching SI enum.
        /// </summary>
        private bool isJapanCurrentRegion;
        /// <summary>
        /// Passed to every resource lookup so validation messages come from this culture's
        /// resources.
        /// </summary>
        private int cultureID;

        #endregion private fields

        #region Public Properties

        /// <summary>
        /// Get and Set StandardReferenceDensity
        /// </summary>
        public double StandardReferenceDensity
        {
            get
            {
                return standardReferenceDensity;
            }
            set
            {
                standardReferenceDensity = value;
            }
        }

        /// <summary>
        /// event to notify change temperate unit.
        /// </summary>
        public TemperateUnitChange OnTemperateUnitChange { get; set; }

        /// <summary>
        /// Holds the density rows and the three unit selections that the unit properties below read
        /// and write.
        /// </summary>
        public FluidPhysicalSetupDensityItemCollectionModel FluidPhysicalSetupDensityCollection
        {
            get { return fluidPhysicalSetupDensityCollection; }
        }

        /// <summary>
        /// True only when the constructor was given the gas fluid type.
        /// </summary>
        public bool IsGasSetup
        {
            get { return fluidType == FT.FluidType.Gas; }
        }
        /// <summary>
        /// Compares the stored method code with the numeric value of the saturated steam method.
        /// </summary>
        public bool IsSaturatedSteam
        {
            get { return methodCode == (int)FT.SteamMethod.SaturatedSteam; }
        }

        /// <summary>
        /// Unit selections live on the row collection, so while it is null the getter returns None
        /// and the setter does nothing.
        /// </summary>
        public FluidStaticPressureUnits FluidStaticPressureUnit
        {
            get
            {
                if (fluidPhysicalSetupDensityCollection == null)
                {
                    return FluidStaticPressureUnits.None;
                }

                return fluidPhysicalSetupDensityCollection.FluidStaticPressureUnit;
            }
            set
            {
                if (fluidPhysicalSetupDensityCollection != null)
                {
                    fluidPhysicalSetupDensityCollection.FluidStaticPressureUnit = value;
                    OnPropertyChanged("FluidPhysicalSetupDensityCollection");
                    OnPropertyChanged("FluidStaticPressureUnit");
                }
            }
        }

        /// <summary>
        /// Unlike the other unit setters, this one also tells any subscriber through
        /// OnTemperateUnitChange before raising the change notifications.
        /// </summary>
        public TemperatureUnits TemperatureUnit
        {
            get
            {
                if (fluidPhysicalSetupDensityCollection == null)
                {
                    return default(TemperatureUnits);
                }
               return  fluidPhysicalSetupDensityCollection.TemperatureUnit;
            }
            set
            {
                if (fluidPhysicalSetupDensityCollection == null)
                {
                    return;
                }

                fluidPhysicalSetupDensityCollection.TemperatureUnit = value;
                // The callback is optional, so it is called only when one has been assigned.
                if (OnTemperateUnitChange != null)
                {
                    OnTemperateUnitChange(value);
                }

                OnPropertyChanged("FluidPhysicalSetupDensityCollection");
                OnPropertyChanged("TemperatureUnit");
            }
        }

        /// <summary>
        /// The Validate attribute links this property to the "DensityUnit" case of
        /// PerformValidation.
        /// </summary>
        [Validate("DensityUnit")]
        public DensityUnits DensityUnit
        {
            get
            {
                if (fluidPhysicalSetupDensityCollection == null)
                {
                    return DensityUnits.None;
                }
               return fluidPhysicalSetupDensityCollection.DensityUnit;
            }
            set
            {
                if (fluidPhysicalSetupDensityCollection != null)
                {
                    fluidPhysicalSetupDensityCollection.DensityUnit = value;
                    // Runs after the unit is stored on the collection, so UpdateReferenceDensity
                    // reads the new unit when it reformats the number and the text.
                    UpdateReferenceDensity();
                    OnPropertyChanged("FluidPhysicalSetupDensityCollection");
                    OnPropertyChanged("DensityUnit");
                }
            }
        }


        public UnitModel FluidStaticPressureUnitModel
        {
            get { return fluidStaticPressureUnitModel; }
        }

        public UnitModel TemperatureUnitModel
        {
            get { return temperatureUnitModel; }
        }

        public UnitModel DensityUnitModel
        {
            get { return densityUnitModel; }
        }

        /// <summary>
        /// Text that fails to parse is still stored and shown; only the numeric value keeps its
        /// previous value, and PerformValidation reports the error.
        /// </summary>
        [Validate("ReferenceDensityValue")]
        public String ReferenceDensityValue
        {
            get
            {
                return referenceDensityValue;
            }
            set
            {
                // Preloads the current value, although TryParse overwrites it before it is read.
                double tempReferenceDensity = ReferenceDensity;
                // NumberStyles.Float with the current culture accepts a sign, that culture's
                // decimal separator and an exponent, but no thousands separators; "1.5e3" parses
                // as 1500 where the separator is a dot.
                if (Double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out tempReferenceDensity))
                {
                    ReferenceDensity = tempReferenceDensity;
                }

                // Stored whether or not parsing succeeded, so the field always mirrors what the
                // user typed.
                referenceDensityValue = value;
                OnPropertyChanged("ReferenceDensityValue");
            }
        }

        /// <summary>
        /// Setting this also updates the kg/m3 value through the current density unit.
        /// </summary>
        public Double ReferenceDensity
        {
            get
            {
                return (uiReferenceDensity);
            }
            set
            {
                uiReferenceDensity = value;
                // During construction the row collection is still null, so DensityUnit is None and
                // the standard value is left as it is.
                UpdateStandardDensityValue(value, DensityUnit);
                OnPropertyChanged("ReferenceDensity");
            }
        }

        /// <summary>
        /// Converts a display value into kg/m3 and stores it in standardReferenceDensity, for
        /// example 62.428 lb/ft3 becomes about 1000 kg/m3.
        /// </summary>
        private void UpdateStandardDensityValue(double value, DensityUnits densityUnits)
        {
            switch (densityUnits)
            {
                case DensityUnits.KilogramsPerCubicMeter:
                    {
                        standardReferenceDensity = value;
                        break;
                    }
                case DensityUnits.PoundsPerCubicFeet:
                    {
                        standardReferenceDensity = DensityConversion.ConvertLbFt3ToKgM3(value);
                        break;
                    }
                // For None and any other unit the previous standard value stays unchanged.
                default:
                    //No Actions Required
                    break;
            }

        }

        #endregion Public Properties

        #region Public Constructors

        /// <summary>
        /// Applies the reference density, builds the row collection, and then assigns the display
        /// units, which are filtered by region.
        /// </summary>
        public FluidPhysicalPropertyDensityViewModel(FluidDensityInitInfo fluidDensityInitInfo, FT.FluidType fluidType, int cultureID)
        {
            isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
            this.cultureID = cultureID;
            // Runs after the region and culture are recorded but before any member of the init
            // info is read.
            if (fluidDensityInitInfo == null)
            {
                throw new ArgumentNullException("fluidDensityInitInfo");
            }

            methodCode = fluidDensityInitInfo.MethodCode;
            this.fluidType = fluidType;

            // Without a reference density the text stays null, so validation of
            // ReferenceDensityValue reports an error until a value is entered.
            if (fluidDensityInitInfo.ReferenceDensity != null)
            {
                standardReferenceDensity = fluidDensityInitInfo.ReferenceDensity.Value;
                // The format gives at most eight decimals and drops trailing zeros, so 998.2 is
                // shown as "998.2".
                ReferenceDensityValue = standardReferenceDensity.ToString("0.########", CultureInfo.CurrentCulture);
            }

            //Init Unit Models

            densityUnitModel = new DensityUnitModel();
            temperatureUnitModel = new TemperatureUnitModel();
            fluidStaticPressureUnitModel = new FluidStaticPressureUnitModel();

            //Fill in the Rows
            fluidPhysicalSetupDensityCollection = new FluidPhysicalSetupDensityItemCollectionModel(GetDensityItemCollectionInitInfo(fluidDensityInitInfo));
            // The display unit is cast to int and looked up among the SI enum's defined values; if
            // it is missing there, the unit becomes None, which validation then reports as an
            // error.
            if (isJapanCurrentRegion && (!Enum.IsDefined(typeof(SI.DensityUnits), (int)(fluidDensityInitInfo.DisplayDensityUnit))))
            {
                DensityUnit = DensityUnits.None;
            }
            else
            {
                DensityUnit = fluidDensityInitInfo.DisplayDensityUnit;
            }

            if (isJapanCurrentRegion && (!Enum.IsDefined(typeof(SI.TemperatureUnits), (int)(fluidDensityInitInfo.DisplayTemperatureUnit))))
            {
                TemperatureUnit = default(TemperatureUnits);
            }
            else
            {
                TemperatureUnit = fluidDensityInitInfo.DisplayTemperatureUnit;
            }

            if (isJapanCurrentRegion && (!Enum.IsDefined(typeof(SI.FluidStaticPressureUnits), (int)(fluidDensityInitInfo.DisplayFluidStaticPressureUnit))))
            {
                FluidStaticPressureUnit = FluidStaticPressureUnits.None;
            }
            else
            {
                FluidStaticPressureUnit = fluidDensityInitInfo.DisplayFluidStaticPressureUnit;
            }


            // Raised once at the end so bindings refresh the unit lists, rows and gas flag after
            // construction.
            OnPropertyChanged("TemperatureUnitModel");
            OnPropertyChanged("DensityUnitModel");
            OnPropertyChanged("FluidStaticPressureUnitModel");
            OnPropertyChanged("FluidPhysicalSetupDensityCollection");
            OnPropertyChanged("IsGasSetup");
        }

        /// <summary>
        /// update the values displayed for all the density items model.
        /// </summary>
        private void UpdateReferenceDensity()
        {

            // This picks the displayed value for the current unit. Any unit other than
            // PoundsPerCubicFeet shows the stored kg/m3 value unchanged.
            switch (DensityUnit)
            {
                // Converts the current display number, which is still in the previous unit;
                // starting from 1000 in kg/m3, this gives about 62.428 lb/ft3, and the text setter
                // then turns that back into about 1000 kg/m3.
                case DensityUnits.PoundsPerCubicFeet:
                    {
                        uiReferenceDensity = DensityConversion.ConvertKgM3ToLbFt3(ReferenceDensity);
                        break;
                    }
                // Restores the display number from the kg/m3 value, for example 1000 after
                // switching back from lb/ft3.
                default:
                    {
                        uiReferenceDensity = standardReferenceDensity;
                        break;
                    }
            }

            // Going through the text setter re-parses the number, updates ReferenceDensity and the
            // standard value, and raises notifications for both.
            ReferenceDensityValue = uiReferenceDensity.ToString("0.########", CultureInfo.CurrentCulture);
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Builds the collection's init info from the rows and the standard atmospheric pressure,
        /// and copies the collection's own density, temperature and pressure units.
        /// </summary>
        private DensityItemCollectionInitInfo GetDensityItemCollectionInitInfo(FluidDensityInitInfo fluidDensityInitInfo)
        {
            if (fluidDensityInitInfo == null)
            {
                return null;
            }

            return new DensityItemCollectionInitInfo(GetFluidPhysicalSetupDensityItemModelList(fluidDensityInitInfo.FluidDensityInfoCollection), fluidDensityInitInfo.StandardAtmosphericPressure)
            {
                DensityUnit             = fluidDensityInitInfo.FluidDensityInfoCollection.DensityUnit,
                TemperatureUnit         = fluidDensityInitInfo.FluidDensityInfoCollection.TemperatureUnit,
                FluidStaticPressureUnit = fluidDensityInitInfo.FluidDensityInfoCollection.FluidStaticPressureUnit
            };
        }

        /// <summary>
        /// Create the instances of the FluidPhysicalSetupDensityItemModel from the list of densities within the provided FluidDensityInfoCollection.
        /// </summary>
        /// <returns></returns>
        private IList<FluidPhysicalSetupDensityItemModel> GetFluidPhysicalSetupDensityItemModelList(FluidDensityInfoCollection standardFluidDensityInfoCollection)
        {
            // A null source gives a null list rather than an empty one.
            if (standardFluidDensityInfoCollection == null)
            {
                return null;
            }
            var fluidPhysicalSetupDensityItemModelList = new List<FluidPhysicalSetupDensityItemModel>();

            foreach (FluidDensityInfoItem fluidDensityInfoItem in standardFluidDensityInfoCollection)
            {
                // Null entries are skipped, so the list can be shorter than the source.
                if (fluidDensityInfoItem != null)
                {
                    fluidPhysicalSetupDensityItemModelList.Add(new FluidPhysicalSetupDensityItemModel()
                    {
                        Density = fluidDensityInfoItem.Density,
                        DensityTemp = fluidDensityInfoItem.Density.Value,
                        Temperature = fluidDensityInfoItem.Temperature,
                        Pressure = fluidDensityInfoItem.FluidStaticPressure,
                        StandardTemperature = fluidDensityInfoItem.Temperature.Value
                    });
                }
            }
            return fluidPhysicalSetupDensityItemModelList;
        }
        #endregion Private Methods

        #region IDataErrorInfo

        /// <summary>
        /// Null means there is no object-level error; messages come only from the indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        public string this[string propertyName]
        {
            get { return PerformValidation(propertyName); }
        }

        /// <summary>
        /// Returns an empty string when there is no error, which IDataErrorInfo treats as valid;
        /// property names not listed here never get an error.
        /// </summary>
        private string PerformValidation(string propertyName)
        {
            string validationMessage = string.Empty;

            switch (propertyName)
            {
                // Empty text and text that does not parse get different messages; the parse uses
                // the same style and culture as the ReferenceDensityValue setter.
                case "ReferenceDensityValue":
                    if (string.IsNullOrEmpty(referenceDensityValue))
                    {
                        validationMessage = ResourceUtil.GetResource(typeof(Errors), "ReferenceDensityInvalidValueErrorMessage132", cultureID) as string;
                    }
                    else
                    {
                        double referenceDensity;

                        if (!Double.TryParse(referenceDensityValue, NumberStyles.Float, CultureInfo.CurrentCulture, out referenceDensity))
                        {
                            validationMessage = ResourceUtil.GetResource(typeof(Errors), "ReferenceDensityInvalidValueErrorMessage134", cultureID) as string;
                        }
                    }
                    break;
                // None is what the constructor assigns for units it rejects, so this is the error
                // shown for them.
                case "DensityUnit":
                    if (DensityUnit == DensityUnits.None)
                    {
                        validationMessage = ResourceUtil.GetResource(typeof(Errors), "DensityInvalidUnitErrorMessage206", cultureID) as string;
                    }
                    break;
            }

            return validationMessage;
        }

        /// <summary>
        /// Besides checking validity, a successful check overwrites the display number with the
        /// parsed text.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (DataErrorInfoValidationUtil.Validate(this).IsValid)
                {
                    // Validation has already confirmed the text parses, so the conversion
                    // succeeds; it uses the current culture, as the setter does.
                    uiReferenceDensity = Convert.ToDouble(referenceDensityValue);

                    return true;
                }
                return false;
            }
        }

        #endregion

    }
}
