using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Calculations.Commons.Conversion;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.Fcw.UI.FluidPhysicalPropertySetup
{
    [KnownType(typeof(DensityUnits))]
    [KnownType(typeof(TemperatureUnits))]
    [KnownType(typeof(FluidStaticPressureUnits))]
    [KnownType(typeof(FluidPhysicalSetupDensityItemModel))]
    [KnownType(typeof(AtmosphericPressureDataValue))]
    [KnownType(typeof(FluidPhysicalSetupDensityItemModel))]
    [KnownType(typeof(DensityItemCollectionInitInfo))]
    [DataContract]
    public class FluidPhysicalSetupDensityItemCollectionModel : ViewModelBase
    {
        #region Constructor
#pragma warning disable 1591
        /// <summary>
        /// Builds the table from initInfo and keeps a deep clone of the incoming items as the base
        /// values that every later unit conversion reads from. The displayed rows are never
        /// converted from themselves, so switching units back and forth does not pile up rounding.
        /// </summary>
        internal FluidPhysicalSetupDensityItemCollectionModel(DensityItemCollectionInitInfo initInfo)
        {
            if (initInfo == null)
            {
                throw new ArgumentNullException("initInfo");
            }

            if (initInfo.DensityItems == null)
            {
                throw new ArgumentNullException("Density items can't be null.", "initInfo.DensityItems");
            }

            this.densityUnit = initInfo.DensityUnit;
            this.fluidStaticPressureUnit = initInfo.FluidStaticPressureUnit;
            this.temperatureUnit = initInfo.TemperatureUnit;
            this.standardAtmoshpericPressure = initInfo.StandardAtmosphericPressure;
            // The list handler is attached after the BindingList is built, so wrapping the
            // incoming items does not trigger a re-snapshot.
            this.items = new BindingList<FluidPhysicalSetupDensityItemModel>(initInfo.DensityItems);
            //Subscribe collection changed to preserve standard values when table value is updated
            this.items.ListChanged += new ListChangedEventHandler(this.items_ListChanged);

            //Preserve the standard values
            this.standardDensityItems = CopyUtil.DeepClone<IList<FluidPhysicalSetupDensityItemModel>>(initInfo.DensityItems);
        }
#pragma warning restore 1591
        #endregion

        #region Properties
        /// <summary>
        /// The density unit
        /// </summary>
        [DataMember]
        private DensityUnits densityUnit;

        /// <summary>
        /// The temperature unit
        /// </summary>
        [DataMember]
        private TemperatureUnits temperatureUnit;

        /// <summary>
        /// This property sets and gets the Fluid static pressure Unit 
        /// </summary>
        [DataMember]
        private FluidStaticPressureUnits fluidStaticPressureUnit;

        /// <summary>
        /// This property sets and gets the Standard Atmospheric Pressure
        /// </summary>
        [DataMember]
        private AtmosphericPressureDataValue standardAtmoshpericPressure;

        /// <summary>
        /// The preserved standard density items
        /// </summary>
        [DataMember]
        private IList<FluidPhysicalSetupDensityItemModel> standardDensityItems;

        /// <summary>
        /// The density items
        /// </summary>
        [DataMember]
        private BindingList<FluidPhysicalSetupDensityItemModel> items;

        /// <summary>
        /// Gets the <see cref="FluidPhysicalSetupDensityItemModel"/> with the specified index.
        /// </summary>
        public FluidPhysicalSetupDensityItemModel this[int index]
        {
            // Every indexed read raises change notifications for Temperature, Pressure and Density
            // on the row. Each conversion loop goes through this indexer, so the bound grid
            // redraws every converted row.
            get
            {
                this.items[index].Refresh();
                return this.items[index];
            }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        public IList<FluidPhysicalSetupDensityItemModel> Items
        {
            get { return this.items; }
        }

        public FluidStaticPressureUnits FluidStaticPressureUnit
        {
            get { return this.fluidStaticPressureUnit; }
            set
            {
                if (this.fluidStaticPressureUnit != value)
                {
                    this.fluidStaticPressureUnit = value;
                    this.OnStaticPressureUnitChanged();
                }
            }
        }

        public TemperatureUnits TemperatureUnit
        {
            get { return this.temperatureUnit; }
            set
            {
                if (this.temperatureUnit != value)
                {
                    this.temperatureUnit = value;
                    this.OnTemperatureUnitChanged();
                }
            }
        }

        public DensityUnits DensityUnit
        {
            get { return this.densityUnit; }
            set
            {
                if (this.densityUnit != value)
                {
                    this.densityUnit = value;
                    this.OnDensityUnitChanged();
                }
            }
        }
        #endregion
#pragma warning disable 1591
        #region Members
        /// <summary>
        /// While true, list changes come from a unit conversion and must not overwrite the base
        /// snapshot. It starts false so that user edits made before any conversion also reach
        /// the base snapshot.
        /// </summary>
        private bool isComboBoxSelectionChanged = false;

        public void ExecuteDensityConversion()
        {
            //Preserve the standard values                              
            for (var i = 0; i < this.items.Count; i++)
            {
                this.standardDensityItems[i].DensityTemp = this.items[i].DensityTemp;
            }

            switch (this.densityUnit)
            {
                case DensityUnits.PoundsPerCubicFeet:
                    this.ConvertToPoundsPerCubicFeet();
                    break;
                case DensityUnits.KilogramsPerCubicMeter:
                    this.GetStandardDensityValues();
                    break;
            }
        }

        /// <summary>
        /// On temperature unit change.
        /// </summary>
        private void OnTemperatureUnitChanged()
        {
            // The check only looks at row 0, so an empty list returns at once here. The
            // conversion is skipped when row 0 already shows the chosen unit.
            if (this.items == null ||
                this.items.Count == 0 ||
                this.items[0] == null ||
               this.items[0].Temperature == null ||
                this.items[0].Temperature.Unit == this.temperatureUnit)
            {
                return;
            }

            // Raises the guard so that edits made while converting are not taken as user edits to
            // the base values.
            this.isComboBoxSelectionChanged = true;

            switch (this.temperatureUnit)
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

            this.isComboBoxSelectionChanged = false;
        }

        /// <summary>
        /// Gets the standard temperature unit values.
        /// </summary>
        private void GetStandardTemperatureUnitValues()
        {
            for (var i = 0; i < this.items.Count; i++)
            {
                // Kelvin is the base unit, so the stored StandardTemperature is copied back
                // unchanged.
                this[i].Temperature.Value = this.standardDensityItems[i].StandardTemperature;
                this[i].Temperature.Unit = TemperatureUnits.Kelvin;
            }
        }

        /// <summary>
        /// Converts to fahren heit. 
        /// </summary>
        private void ConvertToFahrenHeit()
        {
                for (var i = 0; i < this.items.Count; i++)
                {
                    // Always converts from the Kelvin base value. For example, 300 K becomes 80.33
                    // °F, whatever unit was shown before.
                    this[i].Temperature.Value = TemperatureConversion.ConvertKelvinToFahrenHeit(this.standardDensityItems[i].StandardTemperature);
                    this[i].Temperature.Unit = TemperatureUnits.Fahrenheit;
                }
        }

        /// <summary>
        /// Converts to celsius.
        /// </summary>
        private void ConvertToCelsius()
        {
                for (var i = 0; i < this.items.Count; i++)
                {
                    // Converts from the Kelvin base value. For example, 300 K becomes 26.85 °C.
                    this[i].Temperature.Value = TemperatureConversion.ConvertKelvinToCelcius(this.standardDensityItems[i].StandardTemperature);
                    this[i].Temperature.Unit = TemperatureUnits.Celsius;
                }
        }

        /// <summary>
        /// Fluids the density unit changed.
        /// </summary>
        private void OnDensityUnitChanged()
        {
            this.UpdateDensityValues();
        }

        /// <summary>
        /// Updates the density values.
        /// </summary>
        private void UpdateDensityValues()
        {
            // The check uses row 0 only, so an empty list returns at once here. The conversion is
            // skipped when row 0's density is already in the chosen unit.
            if (this.items == null ||
                this.items.Count == 0 ||
                this.items[0] == null ||
                this.items[0].Density == null ||
                this.items[0].Density.Unit == this.densityUnit)
            {
                return;
            }

            this.isComboBoxSelectionChanged = true;

            this.ExecuteDensityConversion();
            this.isComboBoxSelectionChanged = false;
        }

        /// <summary>
        /// Gets the standard density values.
        /// </summary>
        private void GetStandardDensityValues()
        {
                for (var i = 0; i < this.items.Count; i++)
                {
                    // Converts DensityTemp from the snapshot taken in ExecuteDensityConversion,
                    // treating it as lb/ft³. Density.Unit is only relabelled; Density's value is
                    // not changed here.
                    this[i].DensityTemp = DensityConversion.ConvertLbFt3ToKgM3(this.standardDensityItems[i].DensityTemp);
                    this[i].Density.Unit = DensityUnits.KilogramsPerCubicMeter;
                }
            }

        /// <summary>
        /// Converts to pounds per cubic feet.
        /// </summary>
        private void ConvertToPoundsPerCubicFeet()
        {
                for (var i = 0; i < this.items.Count; i++)
                {
                    // Converts DensityTemp from the snapshot, treating it as kg/m³. For example,
                    // 1000 kg/m³ becomes about 62.43 lb/ft³.
                    this[i].DensityTemp = DensityConversion.ConvertKgM3ToLbFt3(this.standardDensityItems[i].DensityTemp);
                    this[i].Density.Unit = DensityUnits.PoundsPerCubicFeet;
                }
        }

        /// <summary>
        /// On static pressure unit change.
        /// </summary>
        private void OnStaticPressureUnitChanged()
        {
            // Only a null list is checked here, so an empty list just runs loops that do nothing.
            if (this.items == null)
            {
                return;
            }

            this.isComboBoxSelectionChanged = true;

            // Every branch reads the snapshot value as kPa absolute. Gauge branches subtract the
            // standard atmospheric pressure, which is also in kPa.
            switch (this.fluidStaticPressureUnit)
            {
                case FluidStaticPressureUnits.BarAbsolute:
                    this.ConvertPressureToBar();
                    break;
                case FluidStaticPressureUnits.BarGauge:
                    this.ConvertPressureValuesToBarGauage();
                    break;
                case FluidStaticPressureUnits.KPaAbsolute:
                    this.ConvertPressureValuesToKpa();
                    break;
                case FluidStaticPressureUnits.KPaGauge:
                    this.ConvertPressureValuesToKpaGauge();
                    break;
                case FluidStaticPressureUnits.PsiAbsolute:
                    this.ConvertPressureValuesToPsiAbsolute();
                    break;
                case FluidStaticPressureUnits.PsiGauge:
                    this.ConvertPressureValuesToPsiGauge();
                    break;
                // Any unit not listed, including kPa absolute, restores the base value together
                // with its stored unit.
                default:
                    this.GetStandardFluidStaticPressureValues();
                    break;
            }

            this.isComboBoxSelectionChanged = false;
        }

        /// <summary>
        /// Converts to kpa gauge.
        /// </summary>
        private void ConvertPressureValuesToKpaGauge()
        {
                for (var i = 0; i < this.items.Count; i++)
                {
                    // Works in pascals and then goes back to kPa. For example, 201.325 kPa with a
                    // 101.325 kPa atmosphere gives 100 kPa gauge.
                    var standardPasucalvalue = PressureConversion.ConvertKpaToPascal(this.standardDensityItems[i].Pressure.Value);
                    this[i].Pressure.Value = PressureConversion.ConvertPascalToKpa(standardPasucalvalue - PressureConversion.ConvertKpaToPascal(this.standardAtmoshpericPressure.Value));
                    this[i].Pressure.Unit = FluidStaticPressureUnits.KPaGauge;
                }
            }

        /// <summary>
        /// Converts to kpa.
        /// </summary>
        private void ConvertPressureValuesToKpa()
        {
                for (var i = 0; i < this.items.Count; i++)
                {
                    // kPa absolute is the base form, so the value and its stored unit are copied
                    // back as they are.
                    this[i].Pressure.Value = this.standardDensityItems[i].Pressure.Value;
                    this[i].Pressure.Unit = this.standardDensityItems[i].Pressure.Unit;
                }
            }

        /// <summary>
        /// Converts to psi gauge.
        /// </summary>
        private void ConvertPressureValuesToPsiGauge()
        {
                for (var i = 0; i < this.items.Count; i++)
                {
                    // Computes gauge in kPa first, then converts to psi. For example, 100 kPa
                    // gauge becomes about 14.50 psig.
                    var standardPasucalvalue = PressureConversion.ConvertKpaToPascal(this.standardDensityItems[i].Pressure.Value);
                    var standardPasucalGaugevalue = PressureConversion.ConvertPascalToKpa(standardPasucalvalue - PressureConversion.ConvertKpaToPascal(this.standardAtmoshpericPressure.Value));
                    this[i].Pressure.Value = PressureConversion.ConvertKpaToPsi(standardPasucalGaugevalue);
                    this[i].Pressure.Unit = FluidStaticPressureUnits.PsiGauge;
                }
            }

        /// <summary>
        /// Converts to psi.
        /// </summary>
        private void ConvertPressureValuesToPsiAbsolute()
        {
                for (var i = 0; i < this.items.Count; i++)
                {
                    // Absolute conversion with no atmospheric offset. For example, 101.325 kPa
                    // becomes about 14.70 psi.
                    this[i].Pressure.Value = PressureConversion.ConvertKpaToPsi(this.standardDensityItems[i].Pressure.Value);
                    this[i].Pressure.Unit = FluidStaticPressureUnits.PsiAbsolute;
                }
        }

        /// <summary>
        /// Converts to bar gauage.
        /// </summary>
        private void ConvertPressureValuesToBarGauage()
        {
                for (var i = 0; i < this.items.Count; i++)
                {
                    // Computes gauge in kPa first. For example, 100 kPa gauge becomes 1 bar gauge.
                    var standardPasucalvalue = PressureConversion.ConvertKpaToPascal(this.standardDensityItems[i].Pressure.Value);
                    var standardPasucalGaugevalue = PressureConversion.ConvertPascalToKpa(standardPasucalvalue - PressureConversion.ConvertKpaToPascal(this.standardAtmoshpericPressure.Value));
                    this[i].Pressure.Value = PressureConversion.ConvertKpaToBar(standardPasucalGaugevalue);
                    this[i].Pressure.Unit = FluidStaticPressureUnits.BarGauge;
                }
        }

        /// <summary>
        /// Converts to pressure to bar.
        /// </summary>
        private void ConvertPressureToBar()
        {
                for (var i = 0; i < this.items.Count; i++)
                {
                    // Absolute conversion. For example, 100 kPa becomes 1 bar.
                    this[i].Pressure.Value = PressureConversion.ConvertKpaToBar(this.standardDensityItems[i].Pressure.Value);
                    this[i].Pressure.Unit = FluidStaticPressureUnits.BarAbsolute;
                }
        }

        /// <summary>
        /// Gets the standard fluid static pressure values.
        /// </summary>
        private void GetStandardFluidStaticPressureValues()
        {
            for (int i = 0; i < this.items.Count; i++)
            {
                this[i].Pressure.Value = this.standardDensityItems[i].Pressure.Value;
                this[i].Pressure.Unit = this.standardDensityItems[i].Pressure.Unit;
            }
        }

        /// <summary>
        /// Items the list changed.
        /// </summary>
        private void items_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only changes made outside a conversion, such as user edits, replace the base
            // snapshot. This keeps later conversions starting from the values the user entered.
            // The snapshot keeps its pressures in kPa absolute, so a pressure shown in another
            // unit is converted back.
            if (!this.isComboBoxSelectionChanged)
            {
                this.standardDensityItems = CopyUtil.DeepClone<IList<FluidPhysicalSetupDensityItemModel>>(this.items);
                foreach (var item in this.standardDensityItems)
                {
                    if (item?.Pressure != null)
                    {
                        this.ToKpaAbsolute(item.Pressure);
                    }
                }
            }
        }

        /// <summary>
        /// Converts a pressure shown by one of the pressure conversions back to kPa absolute.
        /// </summary>
        private void ToKpaAbsolute(FluidStaticPressureDataValue pressure)
        {
            switch (pressure.Unit)
            {
                case FluidStaticPressureUnits.BarAbsolute:
                    pressure.Value = PressureConversion.ConvertBarToKpa(pressure.Value);
                    break;
                case FluidStaticPressureUnits.BarGauge:
                    pressure.Value = PressureConversion.ConvertBarToKpa(pressure.Value) + this.standardAtmoshpericPressure.Value;
                    break;
                case FluidStaticPressureUnits.KPaGauge:
                    pressure.Value = pressure.Value + this.standardAtmoshpericPressure.Value;
                    break;
                case FluidStaticPressureUnits.PsiAbsolute:
                    pressure.Value = PressureConversion.ConvertPsiToKpa(pressure.Value);
                    break;
                case FluidStaticPressureUnits.PsiGauge:
                    pressure.Value = PressureConversion.ConvertPsiToKpa(pressure.Value) + this.standardAtmoshpericPressure.Value;
                    break;
                default:
                    return;
            }

            pressure.Unit = FluidStaticPressureUnits.KPaAbsolute;
        }
        #endregion
#pragma warning restore 1591
    }
}
