/*
 * Keeps a list of fluid density rows and re-expresses their temperature, static pressure and
 * density whenever one of the three unit properties changes. The constructor wraps the supplied
 * rows in a BindingList and deep-clones them into standardDensityItems, a snapshot that every
 * temperature and pressure conversion reads from, so switching units back and forth does not
 * compound rounding. Density conversion works differently: it first copies the current row
 * densities into the snapshot and converts from there. isComboBoxSelectionChanged is raised around
 * each conversion so that the list-change handler ignores row changes made by the conversions
 * themselves. Outside a conversion, that handler rebuilds the snapshot from the rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.IA.Dyf.Fcw.UI.FluidPhysicalPropertySetup
{
    /// <summary>
    /// Fluid Physical Setup Model Class
    /// </summary>
    [DataContract, KnownType(typeof(DensityUnits)), KnownType(typeof(FluidStaticPressureUnits)),
       KnownType(typeof(FluidPhysicalSetupDensityItemModel)), KnownType(typeof(DensityItemCollectionInitInfo)),
       KnownType(typeof(TemperatureUnits)), KnownType(typeof(AtmosphericPressureDataValue)), KnownType(typeof(FluidPhysicalSetupDensityItemModel))]
    public class FluidPhysicalSetupDensityItemCollectionModel : ViewModelBase
    {
        /// <summary>
        /// Is combobox selection change
        /// </summary>
        private bool isComboBoxSelectionChanged = true;

        /// <summary>
        /// Density unit
        /// </summary>
        [DataMember]
        private DensityUnits densityUnit;

        /// <summary>
        /// Temperature unit
        /// </summary>
        [DataMember]
        private TemperatureUnits temperatureUnit;

        /// <summary>
        /// Fluid static pressure unit
        /// </summary>
        [DataMember]
        private FluidStaticPressureUnits fluidStaticPressureUnit;

        /// <summary>
        /// Standard atmoshperic pressure
        /// </summary>
        [DataMember]
        private AtmosphericPressureDataValue standardAtmoshpericPressure;

        /// <summary>
        /// Standard density values
        /// </summary>
        [DataMember]
        private IList<FluidPhysicalSetupDensityItemModel> standardDensityItems;

        /// <summary>
        /// Density items
        /// </summary>
        [DataMember]
        private BindingList<FluidPhysicalSetupDensityItemModel> items;

        /// <summary>
        /// Gets dependency objects
        /// </summary>
        /// <param name="index">Index</param>
        public FluidPhysicalSetupDensityItemModel this[int index]
        {
            get
            {
                // Each indexer read raises the row's Temperature, Pressure and Density
                // notifications before returning it. The conversion loops below read this[index]
                // twice per row, so each row they touch notifies twice.
                items[index].Refresh();
                return items[index];
            }
        }

        /// <summary>
        /// Dependency object
        /// </summary>
        public IList<FluidPhysicalSetupDensityItemModel> Items
        {
            // Returns the live BindingList, not a copy. Adding, removing or replacing rows through
            // it raises ListChanged, and outside a conversion that rebuilds the snapshot.
            get { return items; }
        }

        /// <summary>
        /// Gets fluid static pressure unit
        /// </summary>
        public FluidStaticPressureUnits FluidStaticPressureUnit
        {
            get
            {
                return fluidStaticPressureUnit;
            }

            set
            {
                // A conversion runs only when the unit actually changes, so re-selecting the
                // current unit leaves the displayed pressures untouched.
                if (fluidStaticPressureUnit != value)
                {
                    fluidStaticPressureUnit = value;
                    this.OnStaticPressureUnitChanged();
                }
            }
        }

        /// <summary>
        /// Gets temperature unit
        /// </summary>
        public TemperatureUnits TemperatureUnit
        {
            get
            {
                return temperatureUnit;
            }
            set
            {
                // As with pressure, the temperature rows are recomputed only when the unit
                // actually changes.
                if (temperatureUnit != value)
                {
                    temperatureUnit = value;
                    this.OnTemperatureUnitChanged();
                }
            }
        }

        /// <summary>
        /// Density unit
        /// </summary>
        public DensityUnits DensityUnit
        {
            get
            {
                return densityUnit;
            }

            set
            {
                // Re-selecting the current density unit does nothing; a new unit goes through
                // UpdateDensityValues, which guards the snapshot during the conversion.
                if (densityUnit != value)
                {
                    densityUnit = value;
                    this.OnDensityUnitChanged();
                }
            }
        }

        /// <summary>
        /// constructor initializes new instance
        /// </summary>
        /// <param name="initInfo">Initialize info</param>
        internal FluidPhysicalSetupDensityItemCollectionModel(DensityItemCollectionInitInfo initInfo)
        {
            // This atmospheric value is the offset for every gauge conversion and for
            // ToKpaAbsolute, and nothing in this class reassigns it later.
            standardAtmoshpericPressure = initInfo.StandardAtmosphericPressure;

            // BindingList wraps the caller's list rather than copying it, so changes made through
            // Items also appear in initInfo.DensityItems.
            items = new BindingList<FluidPhysicalSetupDensityItemModel>(initInfo.DensityItems);
            items.ListChanged += items_ListChanged;
            // The snapshot is a deep clone, so conversions that write to the rows never alter it.
            // It must keep the same order and at least as many rows as items, because every
            // conversion pairs the two lists by index.
            standardDensityItems = CopyUtil.DeepClone(initInfo.DensityItems);

            // Each setter converts only if the incoming unit differs from the field, which still
            // holds the enum's default value at this point. Rows arriving in that default unit are
            // left as supplied, and each conversion raises and then clears
            // isComboBoxSelectionChanged itself.
            this.DensityUnit = initInfo.DensityUnit;
            this.FluidStaticPressureUnit = initInfo.FluidStaticPressureUnit;
            this.TemperatureUnit = initInfo.TemperatureUnit;
            // From here on, a ListChanged event outside a conversion rebuilds the snapshot from
            // the rows.
            isComboBoxSelectionChanged = false;
        }

        /// <summary>
        /// Execute Density Conversion 
        /// </summary>
        public void ExecuteDensityConversion()
        {
            // Returns without changes for an empty list, a null first row or density, or a first
            // row already in densityUnit. Only the first row's unit is checked; the conversions
            // below set the unit of every row together.
            if (items == null || items.Count == 0 || items[0] == null || items[0].Density == null || items[0].Density.Unit == densityUnit)
            {
                return;
            }
            // Snapshot densities are retaken from the current rows, so the source values are those in the
            // unit just left.
            for (int i = 0; i < items.Count; i++)
            {
                // The rows' current densities become the source of the conversion. This throws if
                // standardDensityItems has fewer rows than items.
                standardDensityItems[i].DensityTemp = items[i].DensityTemp;
            }

            // Example: rows showing 1000 kg/m³, switched to PoundsPerCubicFeet, copy 1000 into the
            // snapshot and then display about 62.43. Any other DensityUnits value converts
            // nothing, although the snapshot has already been overwritten above.
            switch (densityUnit)
            {
                case DensityUnits.PoundsPerCubicFeet:
                    ConvertToPoundsPerCubicFeet();
                    break;

                case DensityUnits.KilogramsPerCubicMeter:
                    // Treats the just-copied densities as lb/ft³ and converts them to kg/m³.
                    GetStandardDensityValues();
                    break;
            }
        }

        /// <summary>
        ///     Changes the unit of the temperature.
        ///     This will invoke the update of temperature.
        /// </summary>
        private void OnTemperatureUnitChanged()
        {
            // Stays raised for the whole conversion, so the notifications it causes do not rebuild
            // the snapshot from display values.
            isComboBoxSelectionChanged = true;
            // The snapshot's StandardTemperature is read as Kelvin. Celsius and Fahrenheit are
            // computed from it, and Kelvin copies it unchanged: 300 K shows as 26.85 °C or 80.33
            // °F. Any other unit leaves the rows as they are.
            switch (temperatureUnit)
            {
                case TemperatureUnits.Celsius:
                    this.ConvertToCelsius();
                    break;

                case TemperatureUnits.Fahrenheit:
                    this.ConvertToFahrenHeit();
                    break;

                case TemperatureUnits.Kelvin:
                    this.GetStandardTemperatureUnitValues();
                    break;
            }
            isComboBoxSelectionChanged = false;
        }

        /// <summary>
        /// Get Standard values of Temperature Unit
        /// </summary>
        private void GetStandardTemperatureUnitValues()
        {
            for (int index = 0; index < items.Count; index++)
            {
                this[index].Temperature.Value = standardDensityItems[index].StandardTemperature;
                this[index].Temperature.Unit = TemperatureUnits.Kelvin;
            }
        }

        /// <summary>
        /// Convert to Fahrenheit unit
        /// </summary>
        private void ConvertToFahrenHeit()
        {
            for (int index = 0; index < items.Count; index++)
            {
                this[index].Temperature.Value = TemperatureConversion.ConvertKelvinToFahrenHeit(standardDensityItems[index].StandardTemperature);
                this[index].Temperature.Unit = TemperatureUnits.Fahrenheit;
            }
        }

        /// <summary>
        /// Convert to Celsius
        /// </summary>
        private void ConvertToCelsius()
        {
            for (int index = 0; index < items.Count; index++)
            {
                this[index].Temperature.Value = TemperatureConversion.ConvertKelvinToCelcius(standardDensityItems[index].StandardTemperature);
                this[index].Temperature.Unit = TemperatureUnits.Celsius;
            }
        }

        /// <summary>
        /// Executes on density unit change
        /// </summary>
        private void OnDensityUnitChanged()
        {
            UpdateDensityValues();
        }

        /// <summary>
        /// Update density values
        /// </summary>
        private void UpdateDensityValues()
        {
            isComboBoxSelectionChanged = true;
            // Wrapping the public conversion in the flag keeps its row updates from being taken as
            // user edits. Calling ExecuteDensityConversion directly leaves the flag as it is.
            ExecuteDensityConversion();
            isComboBoxSelectionChanged = false;
        }

        /// <summary>
        /// Get Standard Density Values.
        /// </summary>
        private void GetStandardDensityValues()
        {
            for (int i = 0; i < items.Count; i++)
            {
                this[i].DensityTemp = DensityConversion.ConvertLbFt3ToKgM3(standardDensityItems[i].DensityTemp);
                this[i].Density.Unit = DensityUnits.KilogramsPerCubicMeter;
            }
        }

        /// <summary>
        /// Convert To Pounds Per Cubic Feet
        /// </summary>
        private void ConvertToPoundsPerCubicFeet()
        {
            for (int i = 0; i < items.Count; i++)
            {
                this[i].DensityTemp = DensityConversion.ConvertKgM3ToLbFt3(standardDensityItems[i].DensityTemp);
                this[i].Density.Unit = DensityUnits.PoundsPerCubicFeet;
            }
        }

        /// <summary>
        ///     Occurs on Static Pressure Unit Changed.
        /// </summary>
        private void OnStaticPressureUnitChanged()
        {
            isComboBoxSelectionChanged = true;
            // Absolute units convert the snapshot's kPa value directly, and gauge units first
            // subtract standardAtmoshpericPressure. Any value without a case copies the snapshot's
            // value and unit back, as the KPa case does.
            switch (fluidStaticPressureUnit)
            {
                case FluidStaticPressureUnits.Bar:
                    this.ConvertPressureToBar();
                    break;

                case FluidStaticPressureUnits.BarG:
                    this.ConvertPressureValuesToBarGauage();
                    break;

                case FluidStaticPressureUnits.KPa:
                    this.ConvertPressureValuesToKpa();
                    break;

                case FluidStaticPressureUnits.KPaG:
                    this.ConvertPressureValuesToKpaGauge();
                    break;

                case FluidStaticPressureUnits.PsiA:
                    this.ConvertPressureValuesToPsiAbsolute();
                    break;

                case FluidStaticPressureUnits.PsiG:
                    this.ConvertPressureValuesToPsiGauge();
                    break;

                default:
                    this.GetStandardFluidStaticPressureValues();
                    break;
            }
            isComboBoxSelectionChanged = false;
        }

        /// <summary>
        /// Convert Pressure Values to Kpa Gauge
        /// </summary>
        private void ConvertPressureValuesToKpaGauge()
        {
            for (int index = 0; index < items.Count; index++)
            {
                double pascalValue = PressureConversion.ConvertKpaToPascal(standardDensityItems[index].Pressure.Value);
                // Example: a snapshot of 201.325 kPa with an atmospheric value of 101.325 kPa
                // shows 100 kPaG. The pascal round trip returns the difference in kPa.
                this[index].Pressure.Value = PressureConversion.ConvertPascalToKpa((pascalValue - PressureConversion.ConvertKpaToPascal(standardAtmoshpericPressure.Value)));
                this[index].Pressure.Unit = FluidStaticPressureUnits.KPaG;
            }
        }

        /// <summary>
        /// Convert Pressure Values to Kpa
        /// </summary>
        private void ConvertPressureValuesToKpa()
        {
            for (int index = 0; index < items.Count; index++)
            {
                this[index].Pressure.Value = standardDensityItems[index].Pressure.Value;
                // The unit is copied from the snapshot rather than set to
                // FluidStaticPressureUnits.KPa.
                this[index].Pressure.Unit = standardDensityItems[index].Pressure.Unit;
            }
        }

        /// <summary>
        /// Convert Pressure Values to Psi Guage
        /// </summary>
        private void ConvertPressureValuesToPsiGauge()
        {
            for (int index = 0; index < items.Count; index++)
            {
                double kpaPascalValue = PressureConversion.ConvertKpaToPascal(standardDensityItems[index].Pressure.Value);
                double convertKpaValue = PressureConversion.ConvertPascalToKpa((kpaPascalValue - PressureConversion.ConvertKpaToPascal(standardAtmoshpericPressure.Value)));
                // Uses the same gauge subtraction as the kPaG case, then converts kPa to psi, so
                // 100 kPa above atmosphere shows as about 14.504 psi.
                this[index].Pressure.Value = PressureConversion.ConvertKpaToPsi(convertKpaValue);
                this[index].Pressure.Unit = FluidStaticPressureUnits.PsiG;
            }
        }

        /// <summary>
        /// Convert Pressure Values to Psi Absolute
        /// </summary>
        private void ConvertPressureValuesToPsiAbsolute()
        {
            for (int index = 0; index < items.Count; index++)
            {
                // Example: 101.325 kPa shows as about 14.696 psi.
                this[index].Pressure.Value = PressureConversion.ConvertKpaToPsi(standardDensityItems[index].Pressure.Value);
                this[index].Pressure.Unit = FluidStaticPressureUnits.PsiA;
            }
        }

        /// <summary>
        /// Convert Pressure Values to Bar Gauage
        /// </summary>
        private void ConvertPressureValuesToBarGauage()
        {
            for (int index = 0; index < items.Count; index++)
            {
                double standKpaPascalValue = PressureConversion.ConvertKpaToPascal(standardDensityItems[index].Pressure.Value);
                double convertStKpaValue = PressureConversion.ConvertPascalToKpa((standKpaPascalValue - PressureConversion.ConvertKpaToPascal(standardAtmoshpericPressure.Value)));
                // After the gauge subtraction, 100 kPa above atmosphere shows as 1 barG.
                this[index].Pressure.Value = PressureConversion.ConvertKpaToBar(convertStKpaValue);
                this[index].Pressure.Unit = FluidStaticPressureUnits.BarG;
            }
        }

        /// <summary>
        /// Convert Pressure to Bar
        /// </summary>
        private void ConvertPressureToBar()
        {
            for (int index = 0; index < items.Count; index++)
            {
                // Example: 250 kPa shows as 2.5 bar.
                this[index].Pressure.Value = PressureConversion.ConvertKpaToBar(standardDensityItems[index].Pressure.Value);
                this[index].Pressure.Unit = FluidStaticPressureUnits.Bar;
            }
        }

        /// <summary>
        /// Get Standard Values of Fluid Static Pressure
        /// </summary>
        private void GetStandardFluidStaticPressureValues()
        {
            for (int index = 0; index < items.Count; index++)
            {
                this[index].Pressure.Value = standardDensityItems[index].Pressure.Value;
                this[index].Pressure.Unit = standardDensityItems[index].Pressure.Unit;
            }
        }

        /// <summary>
        /// Items List Changed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void items_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only edits made outside a unit conversion replace the standard snapshot; otherwise
            // converted display values would become the new standard. The snapshot keeps its
            // pressures in kPa absolute, so a pressure shown in another unit is converted back.
            if (!isComboBoxSelectionChanged)
            {
                // Replaces the whole snapshot with a deep clone of the rows as they are shown.
                // Densities therefore stay in the displayed density unit, and the next density
                // conversion starts from them.
                standardDensityItems = CopyUtil.DeepClone<IList<FluidPhysicalSetupDensityItemModel>>(items);
                foreach (var item in standardDensityItems)
                {
                    // Null rows and null pressures are skipped rather than failing.
                    if (item?.Pressure != null)
                    {
                        ToKpaAbsolute(item.Pressure);
                    }
                }
            }
        }

        /// <summary>
        /// Converts a pressure shown by one of the pressure conversions back to kPa absolute.
        /// </summary>
        private void ToKpaAbsolute(FluidStaticPressureDataValue pressure)
        {
            // Gauge units are converted to kPa and then have standardAtmoshpericPressure added;
            // absolute units are only converted. Example: 14.5038 psi gauge becomes about 100 +
            // 101.325 = 201.325 kPa.
            switch (pressure.Unit)
            {
                case FluidStaticPressureUnits.BarAbsolute:
                    pressure.Value = PressureConversion.ConvertBarToKpa(pressure.Value);
                    break;
                case FluidStaticPressureUnits.BarGauge:
                    pressure.Value = PressureConversion.ConvertBarToKpa(pressure.Value) + standardAtmoshpericPressure.Value;
                    break;
                case FluidStaticPressureUnits.KPaGauge:
                    pressure.Value = pressure.Value + standardAtmoshpericPressure.Value;
                    break;
                case FluidStaticPressureUnits.PsiAbsolute:
                    pressure.Value = PressureConversion.ConvertPsiToKpa(pressure.Value);
                    break;
                case FluidStaticPressureUnits.PsiGauge:
                    pressure.Value = PressureConversion.ConvertPsiToKpa(pressure.Value) + standardAtmoshpericPressure.Value;
                    break;
                default:
                    // Any other unit, including a value already in KPaAbsolute, returns before the
                    // unit is reassigned, leaving the value and unit as they were.
                    return;
            }

            // Reached only from the converting cases, so the value and the unit always change
            // together.
            pressure.Unit = FluidStaticPressureUnits.KPaAbsolute;
        }
    }
}
