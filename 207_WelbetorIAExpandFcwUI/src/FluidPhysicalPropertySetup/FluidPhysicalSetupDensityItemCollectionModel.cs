namespace Welbetor.IA.ExpandFcw.UI.FluidPhysicalPropertySetup
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using Fcw.Calculations.Commons.Conversion;
    using Fcw.Datatypes;
    using Fcw.Datatypes.Data;
    using Fcw.Datatypes.Units;
    using Fcw.UI.Common.Utility;

    /// <summary>
    /// FluidPhysicalSetupDensityItemCollectionModel class is used to 
    /// maintain the density items and their density, temperature and presure units.
    /// </summary>
    [DataContract]
    [KnownType(typeof(FluidPhysicalSetupDensityItemModel))]
    [KnownType(typeof(DensityUnits))]
    [KnownType(typeof(TemperatureUnits))]
    [KnownType(typeof(FluidStaticPressureUnits))]
    [KnownType(typeof(AtmosphericPressureDataValue))]
    [KnownType(typeof(FluidPhysicalSetupDensityItemModel))]
    [KnownType(typeof(DensityItemCollectionInitInfo))]
    public class FluidPhysicalSetupDensityItemCollectionModel : ViewModelBase
    {
        /// <summary>
        /// These fields are serialized via DataContract. isComboBoxSelectionChanged is not, so
        /// after deserialization it holds false, as it does after construction.
        /// </summary>
        [DataMember]
        private DensityUnits densityUnit;

        [DataMember]
        private TemperatureUnits temperatureUnit;

        [DataMember]
        private FluidStaticPressureUnits fluidStaticPressureUnit;

        [DataMember]
        private AtmosphericPressureDataValue standardAtmoshpericPressure;

        [DataMember]
        private IList<FluidPhysicalSetupDensityItemModel> standardDensityItems;

        [DataMember]
        private BindingList<FluidPhysicalSetupDensityItemModel> items;

        /// <summary>
        /// If the combo box has any selection changes this value will 
        /// be changed to true. After the values are converted again the
        /// value will be set to false. It starts false, so edits made before the first unit
        /// change also reach the snapshot.
        /// </summary>
        private bool isComboBoxSelectionChanged = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="FluidPhysicalSetupDensityItemCollectionModel"/> class.
        /// </summary>
        /// <param name="initInfo">Density item collection initialize information.</param>
        /// <exception cref="System.ArgumentNullException">
        /// If the <paramref name="initInfo"/> instance is null or density items
        /// of the passed density item collection is null.
        /// </exception>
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
            // The BindingList wraps initInfo.DensityItems itself, so edits are shared with the
            // list the caller passed in.
            this.items = new BindingList<FluidPhysicalSetupDensityItemModel>(initInfo.DensityItems);
            this.items.ListChanged += this.items_ListChanged;
            // The deep copy is the baseline for unit conversions. Its Pressure values are read as
            // kPa and its StandardTemperature as Kelvin.
            this.standardDensityItems = CopyUtil.DeepClone<IList<FluidPhysicalSetupDensityItemModel>>(initInfo.DensityItems);
        }

        /// <summary>
        /// To execute the density conversion.
        /// </summary>
        public void ExecuteDensityConversion()
        {
            // The snapshot densities are taken from the displayed values, so GetStandardDensityValues
            // expects lb/ft³ input and ConvertToPoundsPerCubicFeet expects kg/m³ input.
            for (int index = 0; index < this.items.Count; index++)
            {
                this.standardDensityItems[index].DensityTemp = this.items[index].DensityTemp;
            }

            switch (this.densityUnit)
            {
                case DensityUnits.KilogramsPerCubicMeter:
                    this.GetStandardDensityValues();
                    break;
                case DensityUnits.PoundsPerCubicFeet:
                    this.ConvertToPoundsPerCubicFeet();
                    break;
            }
        }

        /// <summary>
        /// Get the density item value based on the index value.
        /// </summary>
        /// <param name="index">Index value.</param>
        /// <returns>FluidPhysicalSetupDensityItemModel</returns>
        public FluidPhysicalSetupDensityItemModel this[int index]
        {
            get
            {
                this.items[index].Refresh();
                return this.items[index];
            }
        }

        /// <summary>
        /// Gets the fluid physical set up density items.
        /// </summary>
        public IList<FluidPhysicalSetupDensityItemModel> Items
        {
            get
            {
                return this.items;
            }
        }

        /// <summary>
        /// Gets or sets fluid static Pressure unit.
        /// </summary>
        public FluidStaticPressureUnits FluidStaticPressureUnit
        {
            get
            {
                return this.fluidStaticPressureUnit;
            }

            set
            {
                if (this.fluidStaticPressureUnit != value)
                {
                    this.fluidStaticPressureUnit = value;
                    this.OnStaticPressureUnitChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets temperature unit.
        /// </summary>
        public TemperatureUnits TemperatureUnit
        {
            get
            {
                return this.temperatureUnit;
            }

            set
            {
                if (this.temperatureUnit != value)
                {
                    this.temperatureUnit = value;
                    this.OnTemperatureUnitChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets density unit.
        /// </summary>
        public DensityUnits DensityUnit
        {
            get
            {
                return this.densityUnit;
            }

            set
            {
                if (this.densityUnit != value)
                {
                    this.densityUnit = value;
                    this.OnDensityUnitChanged();
                }
            }
        }

        /// <summary>
        /// To handle temperature unit changing process.
        /// </summary>
        private void OnTemperatureUnitChanged()
        {
            // An empty list returns at once. Only the first row's unit decides whether a
            // conversion happens.
            if (this.items == null || this.items.Count == 0 || this.items[0] == null || this.items[0].Temperature == null || this.items[0].Temperature.Unit == this.temperatureUnit)
            {
                return;
            }

            // Prevents ListChanged from re-cloning the snapshot mid-loop, which would mix
            // converted and standard values.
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
        /// To convert standard values to temperature value.
        /// </summary>
        private void GetStandardTemperatureUnitValues()
        {
            for (int index = 0; index < this.items.Count; index++)
            {
                // Kelvin is the stored unit, so the value is restored without conversion.
                this[index].Temperature.Value = this.standardDensityItems[index].StandardTemperature;
                this[index].Temperature.Unit = TemperatureUnits.Kelvin;
            }
        }

        /// <summary>
        /// To convert temperature value to fahrenheit.
        /// </summary>
        private void ConvertToFahrenHeit()
        {
            for (int index = 0; index < this.items.Count; index++)
            {
                this[index].Temperature.Value = TemperatureConversion.ConvertKelvinToFahrenHeit(this.standardDensityItems[index].StandardTemperature);
                this[index].Temperature.Unit = TemperatureUnits.Fahrenheit;
            }
        }

        /// <summary>
        /// To convert temperature value to celsius.
        /// </summary>
        private void ConvertToCelsius()
        {
            for (int index = 0; index < this.items.Count; index++)
            {
                this[index].Temperature.Value = TemperatureConversion.ConvertKelvinToCelcius(this.standardDensityItems[index].StandardTemperature);
                this[index].Temperature.Unit = TemperatureUnits.Celsius;
            }
        }

        /// <summary>
        /// To handle density unit changing process.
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
            // The conversion is skipped when the first row already shows the requested density
            // unit. Without this check a second call would convert values that were already
            // converted.
            if (this.items == null || this.items.Count == 0 || this.items[0] == null || this.items[0].Density == null || this.items[0].Density.Unit == this.densityUnit)
            {
                return;
            }

            this.isComboBoxSelectionChanged = true;
            this.ExecuteDensityConversion();
            this.isComboBoxSelectionChanged = false;
        }

        /// <summary>
        /// To get Density Values.
        /// </summary>
        private void GetStandardDensityValues()
        {
            for (int index = 0; index < this.items.Count; index++)
            {
                // The snapshot holds lb/ft³ here. For example 62.43 lb/ft³ becomes about 1000
                // kg/m³.
                this[index].DensityTemp = DensityConversion.ConvertLbFt3ToKgM3(this.standardDensityItems[index].DensityTemp);
                this[index].Density.Unit = DensityUnits.KilogramsPerCubicMeter;
            }
        }

        /// <summary>
        /// To convert kilo gram per cubic meter to pounds per cubic feet.
        /// </summary>
        private void ConvertToPoundsPerCubicFeet()
        {
            for (int index = 0; index < this.items.Count; index++)
            {
                // For example 1000 kg/m³ becomes about 62.43 lb/ft³.
                this[index].DensityTemp = DensityConversion.ConvertKgM3ToLbFt3(this.standardDensityItems[index].DensityTemp);
                this[index].Density.Unit = DensityUnits.PoundsPerCubicFeet;
            }
        }

        /// <summary>
        /// To handle static Pressure unit changing process.
        /// </summary>
        private void OnStaticPressureUnitChanged()
        {
            // Unlike the other handlers, this one has no same-unit check, so every change
            // recomputes from the snapshot. Because the snapshot is not re-taken here, every
            // conversion reads its kPa values.
            if (this.items == null)
            {
                return;
            }

            this.isComboBoxSelectionChanged = true;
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
                // Any unit not listed above, including absolute kPa if it fell through, restores
                // the stored value and unit.
                default:
                    this.GetStandardFluidStaticPressureValues();
                    break;
            }

            this.isComboBoxSelectionChanged = false;
        }

        /// <summary>
        /// To convert pressure values to kilopascal gauge.
        /// </summary>
        private void ConvertPressureValuesToKpaGauge()
        {
            for (int index = 0; index < this.items.Count; index++)
            {
                // Gauge pressure is absolute minus atmospheric, worked in pascals. For example
                // 201.325 kPa absolute with 101.325 kPa atmospheric gives 100 kPa gauge. A value
                // below atmospheric gives a negative result.
                double pascalUnit = PressureConversion.ConvertKpaToPascal(this.standardDensityItems[index].Pressure.Value);
                // The atmospheric value is read as kPa whatever its own unit is.
                var result = pascalUnit - PressureConversion.ConvertKpaToPascal(((DataValue<AtmosphericPressureUnits>)this.standardAtmoshpericPressure).Value);
                this[index].Pressure.Value = PressureConversion.ConvertPascalToKpa(result);
                this[index].Pressure.Unit = FluidStaticPressureUnits.KPaGauge;
            }
        }

        /// <summary>
        /// To convert pressure values to kilopascal.
        /// </summary>
        private void ConvertPressureValuesToKpa()
        {
            for (int index = 0; index < this.items.Count; index++)
            {
                // Copies the stored value and unit back unchanged, so the result is shown in kPa
                // as stored.
                this[index].Pressure.Value = this.standardDensityItems[index].Pressure.Value;
                this[index].Pressure.Unit = this.standardDensityItems[index].Pressure.Unit;
            }
        }

        /// <summary>
        /// To convert pressure values to psi gauge.
        /// </summary>
        private void ConvertPressureValuesToPsiGauge()
        {
            for (int index = 0; index < this.items.Count; index++)
            {
                double pascalUnit = PressureConversion.ConvertKpaToPascal(this.standardDensityItems[index].Pressure.Value);
                var result = pascalUnit - PressureConversion.ConvertKpaToPascal(((DataValue<AtmosphericPressureUnits>)this.standardAtmoshpericPressure).Value);
                double kpaUnit = PressureConversion.ConvertPascalToKpa(result);
                // For example 100 kPa gauge is about 14.50 psig.
                this[index].Pressure.Value = PressureConversion.ConvertKpaToPsi(kpaUnit);
                this[index].Pressure.Unit = FluidStaticPressureUnits.PsiGauge;
            }
        }

        /// <summary>
        /// To convert pressure values to psi absolute.
        /// </summary>
        private void ConvertPressureValuesToPsiAbsolute()
        {
            for (int index = 0; index < this.items.Count; index++)
            {
                // For example 101.325 kPa is about 14.70 psia.
                this[index].Pressure.Value = PressureConversion.ConvertKpaToPsi(this.standardDensityItems[index].Pressure.Value);
                this[index].Pressure.Unit = FluidStaticPressureUnits.PsiAbsolute;
            }
        }

        /// <summary>
        /// To convert pressure values to bar gauge.
        /// </summary>
        private void ConvertPressureValuesToBarGauage()
        {
            for (int index = 0; index < this.items.Count; index++)
            {
                double pascalUnit = PressureConversion.ConvertKpaToPascal(this.standardDensityItems[index].Pressure.Value);
                var result = pascalUnit - PressureConversion.ConvertKpaToPascal(((DataValue<AtmosphericPressureUnits>)this.standardAtmoshpericPressure).Value);
                double kpaUnit = PressureConversion.ConvertPascalToKpa(result);
                // For example 100 kPa gauge is 1 barg.
                this[index].Pressure.Value = PressureConversion.ConvertKpaToBar(kpaUnit);
                this[index].Pressure.Unit = FluidStaticPressureUnits.BarGauge;
            }
        }

        /// <summary>
        /// To convert pressure to bar.
        /// </summary>
        private void ConvertPressureToBar()
        {
            for (int index = 0; index < this.items.Count; index++)
            {
                // For example 101.325 kPa is 1.01325 bar.
                this[index].Pressure.Value = PressureConversion.ConvertKpaToBar(this.standardDensityItems[index].Pressure.Value);
                this[index].Pressure.Unit = FluidStaticPressureUnits.BarAbsolute;
            }
        }

        /// <summary>
        /// To get Fluid Static Pressure Values.
        /// </summary>
        private void GetStandardFluidStaticPressureValues()
        {
            for (int index = 0; index < this.items.Count; index++)
            {
                this[index].Pressure.Value = this.standardDensityItems[index].Pressure.Value;
                this[index].Pressure.Unit = this.standardDensityItems[index].Pressure.Unit;
            }
        }

        /// <summary>
        /// When data is modifed in the grid inside the model class bindinglist is remained as same.
        /// But collection inside the items will be cleared automatically. Based on that this
        /// event will catch the event nad update the collection again for data changes.
        /// </summary>
        /// <param name="sender">sender instance.</param>
        /// <param name="e">List changed event args.</param>
        private void items_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (!this.isComboBoxSelectionChanged)
            {
                // Re-baselines after user edits. This runs only while no unit conversion is in
                // progress, so the snapshot tracks what the user typed. The snapshot keeps its
                // pressures in kPa absolute, so a pressure shown in another unit is converted back.
                this.standardDensityItems = CopyUtil.DeepClone((IList<FluidPhysicalSetupDensityItemModel>)this.items);
                foreach (FluidPhysicalSetupDensityItemModel item in this.standardDensityItems)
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
        /// <param name="pressure">Pressure value and unit.</param>
        private void ToKpaAbsolute(FluidStaticPressureDataValue pressure)
        {
            switch (pressure.Unit)
            {
                case FluidStaticPressureUnits.BarAbsolute:
                    pressure.Value = PressureConversion.ConvertBarToKpa(pressure.Value);
                    break;
                case FluidStaticPressureUnits.BarGauge:
                    pressure.Value = PressureConversion.ConvertBarToKpa(pressure.Value) + ((DataValue<AtmosphericPressureUnits>)this.standardAtmoshpericPressure).Value;
                    break;
                case FluidStaticPressureUnits.KPaGauge:
                    pressure.Value = pressure.Value + ((DataValue<AtmosphericPressureUnits>)this.standardAtmoshpericPressure).Value;
                    break;
                case FluidStaticPressureUnits.PsiAbsolute:
                    pressure.Value = PressureConversion.ConvertPsiToKpa(pressure.Value);
                    break;
                case FluidStaticPressureUnits.PsiGauge:
                    pressure.Value = PressureConversion.ConvertPsiToKpa(pressure.Value) + ((DataValue<AtmosphericPressureUnits>)this.standardAtmoshpericPressure).Value;
                    break;
                default:
                    return;
            }

            pressure.Unit = FluidStaticPressureUnits.KPaAbsolute;
        }
    }
}
