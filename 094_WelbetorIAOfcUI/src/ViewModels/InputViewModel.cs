using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welbetor.IA.Ofc.Datatypes;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;
using Welbetor.IA.Ofc.UI.Models;

namespace Welbetor.IA.Ofc.UI.ViewModels
{
    /// <summary>
    /// InputPartViewModel.
    /// </summary>
    public class InputViewModel : ViewModelBase
    {
        /// <summary>
        /// Selects how the flow coefficient inputs are supplied; only SensorData triggers the field
        /// checks in IsValid.
        /// </summary>
        private FlowCoefficientInputType selectedInputType;
        private ProtocolType? selectedProtocol;
        private GasModel differentialPressure;
        private GasModel staticPressure;
        private GasModel externalTemperature;
        private GasModel flowRate;
        private GasModel density;

        /// <summary>
        /// Must be assigned before SetUnits is called, because SetUnits marshals the collection
        /// updates through it.
        /// </summary>
        public System.Windows.Threading.Dispatcher Dispatcher { get; set; }

        #region Common Properties
        /// <summary>
        /// Gets or sets the selected input type.
        /// </summary>
        /// <value>
        /// The selected input type.
        /// </value>
        public FlowCoefficientInputType SelectedInputType
        {
            get { return this.selectedInputType; }
            // Raises change notices for IsSensorDataType and IsReadOnlyRequired too, because both
            // are computed from this value and have no setter of their own.
            set
            {
                this.selectedInputType = value;
                this.OnPropertyChanged("SelectedInputType");
                this.OnPropertyChanged("IsSensorDataType");
                this.OnPropertyChanged("IsReadOnlyRequired");
            }
        }

        /// <summary>
        /// Gets or sets the selected protocol.
        /// </summary>
        /// <value>
        /// The selected protocol.
        /// </value>
        public ProtocolType? SelectedProtocol
        {
            get { return this.selectedProtocol; }
            set
            {
                this.selectedProtocol = value;
                OnPropertyChanged("SelectedProtocol");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is sensor data type.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is sensor data type; otherwise, <c>false</c>.
        /// </value>
        public bool IsSensorDataType
        {
            // True for every input type except UserInput, so it does not simply mean SensorData.
            get { return !(SelectedInputType == FlowCoefficientInputType.SimulatedValue); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is read only required.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is read only required; otherwise, <c>false</c>.
        /// </value>
        public bool IsReadOnlyRequired
        {
            get
            {
                // Read-only is required exactly when IsSensorDataType is false, so the two flags
                // are always opposite.
                if (SelectedInputType == FlowCoefficientInputType.SimulatedValue)
                    return true;
                return false;
            }

        }
        #endregion

        #region Common Fields
        /// <summary>
        /// Gets or sets the differential pressure.
        /// </summary>
        /// <value>
        /// The differential pressure.
        /// </value>
        public GasModel DifferentialPressure
        {
            get
            {
                // Created on first read so bindings never see null; the Name set here is what
                // identifies the field.
                if (this.differentialPressure == null)
                {
                    this.differentialPressure = new GasModel();
                    this.differentialPressure.Name = "DifferentialPressure";
                }

                return this.differentialPressure;
            }

            set
            {
                this.differentialPressure = value;
                OnPropertyChanged("DifferentialPressure");
            }
        }
        /// <summary>
        /// Gets or sets the static pressure.
        /// </summary>
        /// <value>
        /// The static pressure.
        /// </value>
        public GasModel StaticPressure
        {
            get
            {
                if (this.staticPressure == null)
                {
                    this.staticPressure = new GasModel();
                    this.staticPressure.Name = "StaticPressure";
                }

                return this.staticPressure;
            }

            set
            {
                this.staticPressure = value;
                OnPropertyChanged("StaticPressure");
            }
        }
        /// <summary>
        /// Gets or sets the external temperature.
        /// </summary>
        /// <value>
        /// The external temperature.
        /// </value>
        public GasModel ExternalTemperature
        {
            get
            {
                if (this.externalTemperature == null)
                {
                    this.externalTemperature = new GasModel();
                    this.externalTemperature.Name = "ExternalTemperature";
                }

                return this.externalTemperature;
            }

            set
            {
                this.externalTemperature = value;
                OnPropertyChanged("ExternalTemperature");
            }
        }
        /// <summary>
        /// Gets or sets the flow rate.
        /// </summary>
        /// <value>
        /// The flow rate.
        /// </value>
        public GasModel FlowRate
        {
            get
            {
                // Unlike the pressure and temperature fields, the lazily created model gets no
                // Name.
                if (this.flowRate == null)
                {
                    this.flowRate = new GasModel();
                }

                return this.flowRate;
            }

            set
            {
                this.flowRate = value;
                OnPropertyChanged("FlowRate");
            }
        }
        /// <summary>
        /// Gets or sets the density.
        /// </summary>
        /// <value>
        /// The density.
        /// </value>
        public GasModel Density
        {
            get
            {
                if (this.density == null)
                {
                    this.density = new GasModel();
                }

                return this.density;
            }

            set
            {
                this.density = value;
                OnPropertyChanged("Density");
            }
        }
        #endregion
        #region Method

        /// <summary>
        /// Copies the input values to the standard input values.
        /// </summary>
        public void ConvertToStandardValue()
        {
            this.DifferentialPressure.StandardInputValue = this.DifferentialPressure.InputValue;
            this.StaticPressure.StandardInputValue = this.StaticPressure.InputValue;
            // Reads the backing field rather than the property, so this line assumes
            // ExternalTemperature has already been read once and its model created.
            this.ExternalTemperature.StandardInputValue = this.externalTemperature.InputValue;
        }

        /// <summary>
        /// Sets the current unit to combo box item.
        /// </summary>
        public void SetCurrentUnitToComboBoxItem(uint currentDifferentialPressure, uint currentStaticPressure, uint currentExternalTemperature)
        {
            // Maps each device unit code to a unit item, then puts the same item into SelectedUnit
            // so each combo box starts on the device's current unit.
            this.DifferentialPressure.CurrentUnit = DifferentialPressure.GetUnit(currentDifferentialPressure);
            this.StaticPressure.CurrentUnit = StaticPressure.GetUnit(currentStaticPressure);
            this.ExternalTemperature.CurrentUnit = ExternalTemperature.GetUnit(currentExternalTemperature);

            this.DifferentialPressure.SelectedUnit = DifferentialPressure.CurrentUnit;
            this.StaticPressure.SelectedUnit = StaticPressure.CurrentUnit;
            this.ExternalTemperature.SelectedUnit = ExternalTemperature.CurrentUnit;
        }

        /// <summary>
        /// Restores each combo box to the last CurrentUnit and drops any selection the user made
        /// since.
        /// </summary>
        public void SetCurrentUnitToComboBoxItem()
        {
            this.DifferentialPressure.SelectedUnit = DifferentialPressure.CurrentUnit;
            this.StaticPressure.SelectedUnit = StaticPressure.CurrentUnit;
            this.ExternalTemperature.SelectedUnit = ExternalTemperature.CurrentUnit;
        }

        /// <summary>
        /// Sets the units.
        /// </summary>
        /// <param name="unitCollection">The unit collection.</param>
        /// <param name="unitItems">The unit items.</param>
        public void SetUnits(ObservableCollection<UnitItemModel> unitCollection, IEnumerable<UnitItem> unitItems)
        {
            // A null unit list leaves the collection unchanged.
            if (unitItems == null) return;

            // Runs synchronously on the dispatcher thread because a bound ObservableCollection
            // must be changed on its owning thread.
            this.Dispatcher.Invoke(() =>
            {
                foreach (UnitItem item in unitItems)
                {
                    // Null items and items with no label are skipped, so the combo box lists only
                    // named units.
                    if (item == null || string.IsNullOrEmpty(item.Label)) continue;
                    unitCollection.Add(new UnitItemModel { Index = item.Index, Label = item.Label });
                }
            });
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            // Sets only the three measured inputs back to the text "0"; units and the input type
            // are kept.
            this.DifferentialPressure.InputValue = "0";
            this.StaticPressure.InputValue = "0";
            this.ExternalTemperature.InputValue = "0";

        }

        /// <summary>
        /// Determines whether [is valid data].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is valid data]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsValid()
        {
            // Any input type other than SensorData counts as valid with no field checks.
            if (SelectedInputType != FlowCoefficientInputType.SensorData)
                return true;

            // Each field needs an empty error text and a chosen unit; a missing unit alone makes
            // the data invalid.
            bool resultDifferential = string.IsNullOrEmpty(this.DifferentialPressure.Error) && this.DifferentialPressure.SelectedUnit != null;
            bool resultStatic = string.IsNullOrEmpty(this.StaticPressure.Error) && this.StaticPressure.SelectedUnit != null;
            bool resultExTemper = string.IsNullOrEmpty(this.ExternalTemperature.Error) && this.ExternalTemperature.SelectedUnit != null;

            return resultDifferential && resultStatic && resultExTemper;
        }

        #endregion Method
    }

}
