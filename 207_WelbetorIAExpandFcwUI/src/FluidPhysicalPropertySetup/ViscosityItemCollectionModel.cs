namespace Welbetor.IA.ExpandFcw.UI.FluidPhysicalPropertySetup
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Fcw.Calculations.Commons.Conversion;
    using Fcw.Datatypes;
    using Fcw.Datatypes.Data;
    using Fcw.Datatypes.Units;
    using Fcw.UI.Common.Utility;

    /// <summary>
    /// ViscosityItemModel class is used to 
    /// maintain the viscosity value and it's temperature values.
    /// </summary>
    public class ViscosityItemModel : ViewModelBase
    {
        /// <summary>
        /// To maintain standard temperature value.
        /// </summary>
        private double standardTemperature;

        /// <summary>
        /// To maintain temperature value.
        /// </summary>
        private TemperatureDataValue temperature;

        /// <summary>
        /// To maintain the viscosity value.
        /// </summary>
        private double viscosityTemp;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViscosityItemModel"/> class.
        /// </summary>
        public ViscosityItemModel()
        {
            // Raises a change notice for "Viscosity" even though this class has no member of that
            // name; at construction no handler can be attached yet, so nobody receives it.
            this.OnPropertyChanged("Viscosity");
        }

        /// <summary>
        /// Gets or sets viscosity temperature.
        /// </summary>
        public TemperatureDataValue Temperature
        {
            get
            {
                return this.temperature;
            }

            set
            {
                this.temperature = value;
                this.OnPropertyChanged("Temperature");
            }
        }

        /// <summary>
        /// Gets or sets Standard Temperature.
        /// </summary>
        public double StandardTemperature
        {
            get
            {
                return this.standardTemperature;
            }

            set
            {
                this.standardTemperature = value;
                this.OnPropertyChanged("StandardTemperature");
            }
        }

        /// <summary>
        /// Gets or sets standard viscosity unit.
        /// </summary>
        public ViscosityDataValue ViscosityUnit { get; set; }

        /// <summary>
        /// Gets or sets viscosity.
        /// </summary>
        public double ViscosityTemp
        {
            get
            {
                return this.viscosityTemp;
            }

            set
            {
                this.viscosityTemp = value;
                this.OnPropertyChanged("ViscosityTemp");
            }
        }

        /// <summary>
        /// To refresh the viscosity values.
        /// </summary>
        internal void Refresh()
        {
            // Re-announces Temperature and "Viscosity" so a bound grid redraws a row after its
            // values were written in place, because changing Temperature.Value does not go through
            // this class's setters.
            this.OnPropertyChanged("Temperature");
            this.OnPropertyChanged("Viscosity");
        }
    }

    /// <summary>
    /// ViscosityItemCollection class is used to maintain the viscosity item model.
    /// </summary>
    [Serializable]
    public class ViscosityItemCollectionModel
    {
        /// <summary>
        /// To hold the standard viscosity items.
        /// </summary>
        private IList<ViscosityItemModel> standardViscosityItems;

        /// <summary>
        /// To hold the viscosity unit.
        /// </summary>
        private ViscosityUnits viscosityUnit;

        /// <summary>
        /// To hold the temperature unit.
        /// </summary>
        private TemperatureUnits temperatureUnit;

        /// <summary>
        /// If the combo box has any selection changes this value will
        /// be changed to true. After the values are converted again the
        /// value will be set to false. It starts false, so edits made before the first unit
        /// change also refresh the snapshot.
        /// </summary>
        private bool isComboBoxSelectionChanged = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViscosityItemCollectionModel"/> class.
        /// </summary>
        /// <param name="standardViscosityItems">viscosity item list.</param>
        /// <exception cref="System.ArgumentNullException">
        /// If the <paramref name="standardViscosityItems"/> instance is null.
        /// </exception>
        public ViscosityItemCollectionModel(IList<ViscosityItemModel> standardViscosityItems)
        {
            if (standardViscosityItems == null)
            {
                throw new ArgumentNullException("standardViscosityItems");
            }

            // The BindingList wraps the caller's list rather than copying it, so later edits
            // through ViscosityItems are seen by whoever passed the list in.
            this.ViscosityItems = new BindingList<ViscosityItemModel>(standardViscosityItems);
            this.ViscosityItems.ListChanged += this.viscosityItems_ListChanged;
            // Keeps a separate deep copy as the source for every conversion, so switching units
            // repeatedly converts from the saved values rather than from already converted ones.
            this.standardViscosityItems = CopyUtil.DeepClone(standardViscosityItems);
        }

        /// <summary>
        /// Gets ViscosityItemModel based on it's index number.
        /// </summary>
        /// <param name="index">index value </param>
        /// <returns>ViscosityItemModel.</returns>
        public ViscosityItemModel this[int index]
        {
            get
            {
                // Every access through the indexer raises change notices for the item, so each
                // conversion loop also makes the grid redraw that row.
                this.ViscosityItems[index].Refresh();
                return this.ViscosityItems[index];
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
        /// Gets or sets viscosity unit.
        /// </summary>
        public ViscosityUnits ViscosityUnit
        {
            get
            {
                return this.viscosityUnit;
            }

            set
            {
                if (this.viscosityUnit != value)
                {
                    this.viscosityUnit = value;
                    this.OnViscosityUnitChanged();
                }
            }
        }

        /// <summary>
        /// Gets viscosity item model list.
        /// </summary>
        public BindingList<ViscosityItemModel> ViscosityItems { get; private set; }

        /// <summary>
        /// To execute the Viscosity conversion.
        /// </summary>
        public void ExecuteViscosityConversion()
        {
            // An empty list returns at once. The conversion is skipped when the first item already
            // shows the wanted unit, so it stays idempotent only while all rows share one unit.
            if (this.ViscosityItems == null || this.ViscosityItems.Count == 0 || this.ViscosityItems[0] == null || this.ViscosityItems[0].ViscosityUnit == null
                || this.viscosityUnit == ((DataValue<ViscosityUnits>)this.ViscosityItems[0].ViscosityUnit).Unit)
            {
                return;
            }

            // The snapshot is taken from the values as they are now shown, not from values in
            // standard units. The PaSec case therefore expects the shown values to be in LbFtSec
            // and the LbFtSec case expects PaSec, because each branch converts the opposite way.
            this.standardViscosityItems = CopyUtil.DeepClone((IList<ViscosityItemModel>)this.ViscosityItems);

            // Any other viscosity unit leaves the values unchanged, but the snapshot above has
            // still been replaced.
            switch (this.viscosityUnit)
            {
                case ViscosityUnits.PascalSecond:
                    this.GetStandardViscosityValues();
                    break;
                case ViscosityUnits.PoundPerFeetSecond:
                    this.ConvertViscosityToLbsPerFt();
                    break;
            }
        }

        /// <summary>
        /// To handle temperature unit changing process.
        /// </summary>
        private void OnTemperatureUnitChanged()
        {
            if (this.ViscosityItems == null || this.ViscosityItems.FirstOrDefault() == null || this.ViscosityItems.FirstOrDefault().Temperature == null
                || this.ViscosityItems.FirstOrDefault().Temperature.Unit == this.temperatureUnit)
            {
                return;
            }

            // Must be set before the loops run, because each write raises ListChanged, and the
            // handler would otherwise overwrite the saved snapshot with half-converted rows.
            this.isComboBoxSelectionChanged = true;
            switch (this.temperatureUnit)
            {
                case TemperatureUnits.Celsius:
                    this.ConvertToCelsius();
                    break;
                case TemperatureUnits.Fahrenheit:
                    this.ConvertToFahrenheitValues();
                    break;
                case TemperatureUnits.Kelvin:
                    // Kelvin is the stored unit, so StandardTemperature is copied across
                    // unchanged.
                    this.GetStandardTemperatureValues();
                    break;
            }

            // If a conversion throws, this line is not reached and the flag stays true, so later
            // grid edits stop updating the snapshot.
            this.isComboBoxSelectionChanged = false;
        }

        /// <summary>
        /// To convert temperature value to celsius.
        /// </summary>
        private void ConvertToCelsius()
        {
            // The loop runs over the snapshot's count, so the snapshot and ViscosityItems must
            // have the same length or the indexer throws.
            for (int index = 0; index < this.standardViscosityItems.Count; index++)
            {
                // Converts from StandardTemperature in Kelvin, not from the shown value. For
                // example 300 K gives 26.85 °C.
                this[index].Temperature.Value = TemperatureConversion.ConvertKelvinToCelcius(this.standardViscosityItems[index].StandardTemperature);
                this[index].Temperature.Unit = TemperatureUnits.Celsius;
            }
        }

        /// <summary>
        /// To convert temperature value to fahrenheit.
        /// </summary>
        private void ConvertToFahrenheitValues()
        {
            for (int index = 0; index < this.standardViscosityItems.Count; index++)
            {
                // For example 300 K gives 80.33 °F.
                this[index].Temperature.Value = TemperatureConversion.ConvertKelvinToFahrenHeit(this.standardViscosityItems[index].StandardTemperature);
                this[index].Temperature.Unit = TemperatureUnits.Fahrenheit;
            }
        }

        /// <summary>
        /// To get Temperature Values.
        /// </summary>
        private void GetStandardTemperatureValues()
        {
            for (int index = 0; index < this.standardViscosityItems.Count; index++)
            {
                this[index].Temperature.Value = this.standardViscosityItems[index].StandardTemperature;
                this[index].Temperature.Unit = TemperatureUnits.Kelvin;
            }
        }

        /// <summary>
        /// To handle viscosity unit changing process.
        /// </summary>
        private void OnViscosityUnitChanged()
        {
            // Same guard as for temperature: suppresses snapshot updates while the conversion
            // writes values into the rows.
            this.isComboBoxSelectionChanged = true;
            this.ExecuteViscosityConversion();
            this.isComboBoxSelectionChanged = false;
        }

        /// <summary>
        /// To convert viscosity values to pound per foot second.
        /// </summary>
        private void ConvertViscosityToLbsPerFt()
        {
            for (int index = 0; index < this.standardViscosityItems.Count; index++)
            {
                // The snapshot was taken while the rows still showed PaSec, so its ViscosityTemp
                // is in Pa·s here.
                this[index].ViscosityTemp = ViscosityDynamicConversion.ConvertPaSecToLbFtSec(this.standardViscosityItems[index].ViscosityTemp);
                this[index].ViscosityUnit.Unit = ViscosityUnits.PoundPerFeetSecond;
            }
        }

        /// <summary>
        /// To get Viscosity Values.
        /// </summary>
        private void GetStandardViscosityValues()
        {
            for (int index = 0; index < this.standardViscosityItems.Count; index++)
            {
                // The snapshot was taken while the rows still showed LbFtSec, so its ViscosityTemp
                // is converted back to Pa·s.
                this[index].ViscosityTemp = ViscosityDynamicConversion.ConvertLbFtsecToPaSec(this.standardViscosityItems[index].ViscosityTemp);
                this[index].ViscosityUnit.Unit = ViscosityUnits.PascalSecond;
            }
        }

        /// <summary>
        /// When data is modifed in the grid inside the model class bindinglist is remained as same.
        /// But collection inside the items will be cleared automatically. Based on that this 
        /// event will catch the event nad update the collection again for data changes.
        /// </summary>
        /// <param name="sender">sender instance.</param>
        /// <param name="e">List changed event args.</param>
        private void viscosityItems_ListChanged(object sender, ListChangedEventArgs e)
        {
            // When the user edits the grid directly, a fresh deep copy is taken so later
            // conversions start from the edited values. Changes caused by conversions are ignored.
            if (!this.isComboBoxSelectionChanged)
            {
                this.standardViscosityItems = CopyUtil.DeepClone((IList<ViscosityItemModel>)this.ViscosityItems);
            }
        }
    }
}
