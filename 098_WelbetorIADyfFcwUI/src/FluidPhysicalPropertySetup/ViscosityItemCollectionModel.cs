using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Welbetor.IA.Dyf.Fcw.UI.FluidPhysicalPropertySetup
{
    #region Namespaces

    using Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion;
    using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
    using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;

    #endregion

    /// <summary>
    /// Holds the rows shown in the viscosity table plus a deep-cloned snapshot of them; unit
    /// changes rebuild the shown values from that snapshot rather than from the values currently
    /// displayed.
    /// </summary>
    [Serializable]
    public class ViscosityItemCollectionModel
    {
        #region Fields
        private IList<ViscosityItemModel> standardViscosityItems;
        private ViscosityUnits viscosityUnit;
        private TemperatureUnits temperatureUnit;
        private BindingList<ViscosityItemModel> viscosityItems;
        /// <summary>
        /// Starts false so that user edits update the snapshot straight away; it is only true
        /// while a unit change rewrites the rows.
        /// </summary>
        private bool isComboBoxSelectionChanged = false;
        #endregion

        #region Indexers

        // <summary>
        // Gets the location using the index
        // </summary>
        public ViscosityItemModel this[int index]
        {
            get {
                // Every read through the indexer refreshes the row first, so the conversion loops
                // below refresh each row before writing to it.
                viscosityItems[index].Refresh();
                return viscosityItems[index];
            }
        }
        #endregion

        #region Properties

        // <summary>
        // Gets or sets the temperature unit.
        // </summary>
        // <value>The temperature unit.</value>
        public TemperatureUnits TemperatureUnit
        {
            get {
                return temperatureUnit;
            }

            set {
                if (temperatureUnit != value)
                {                                       
                    temperatureUnit = value;
                    OnTemperatureUnitChanged();
                }
            }
        }

        // <summary>
        // Gets or sets the viscosity unit.
        // </summary>
        // <value>The viscosity unit.</value>
        public ViscosityUnits ViscosityUnit
        {
            get {
                return viscosityUnit;
            }

            set {
                if (viscosityUnit != value)
                {                    
                    viscosityUnit = value;
                    OnViscosityUnitChanged();
                }
            }
        }

        // <summary>
        // Gets the viscosity items.
        // </summary>
        // <value>The viscosity items.</value>
        public BindingList<ViscosityItemModel> ViscosityItems
        {
            get { return viscosityItems; }
        }

        #endregion        

        #region C'tor

        public ViscosityItemCollectionModel(IList<ViscosityItemModel> standardViscosityItems)
        {
            // The binding list wraps the caller's list, so edits made through the grid also change
            // the caller's items; the snapshot below is a separate deep copy.
            viscosityItems = new BindingList<ViscosityItemModel>(standardViscosityItems);
            viscosityItems.ListChanged += viscosityItems_ListChanged;
            this.standardViscosityItems = CopyUtil.DeepClone(standardViscosityItems);
        }
        #endregion

        #region method
        public void ExecuteViscosityConversion()
        {
            //if selected viscosity unit is same as the unit of the first row, assume all other rows are in that unit
            if (viscosityItems == null || viscosityItems.Count == 0 || viscosityItems[0] == null ||
                viscosityItems[0].ViscosityUnit == null || viscosityUnit == viscosityItems[0].ViscosityUnit.Unit)
            {
                return;
            }

            // Takes the snapshot before converting, so each row is converted from its value in the
            // old unit and not from a value that has already been converted.
            standardViscosityItems = CopyUtil.DeepClone<IList<ViscosityItemModel>>(viscosityItems);
            ToKelvin(standardViscosityItems);

            // Only these two units are handled; any other selected unit leaves the rows unchanged.
            switch (viscosityUnit)
            {
                case ViscosityUnits.LbFtSec:
                    ConvertViscosityToLbsPerFt();
                    break;

                case ViscosityUnits.Pas:
                    GetStandardViscosityValues();
                    break;
            }
        }

        // <summary>
        // Performs the property changed operation
        // if the Temperature Unit is set to Celsius,The existing Temperature Value will convert to Celsius Value
        // if the Temperature Unit is set to Fahrenheit,The existing Temperature Value will convert to Fahrenheit Value
        // if the Temperature Unit is set to Kelvin,The Temperature will retrieve the values from the standard values      
        // </summary>        
        private void OnTemperatureUnitChanged()
        {
            //if selected temperature unit is same as the unit of the first row, assume all other rows are in that unit
            ViscosityItemModel firstItem = viscosityItems.FirstOrDefault();
            // The check is made against the displayed first row, so it compares with the unit
            // currently shown.
            if (firstItem == null || firstItem.Temperature.Unit == temperatureUnit)
            {
                return;
            }

            // Suppresses the ListChanged handler while rows are rewritten, otherwise each row edit
            // would replace the snapshot part way through the loop.
            isComboBoxSelectionChanged = true;

            switch (temperatureUnit)
            {
                case TemperatureUnits.Celsius:
                    ConvertToCelsius();
                    break;

                case TemperatureUnits.Fahrenheit:
                    ConvertToFahrenheitValues();
                    break;

                case TemperatureUnits.Kelvin:
                    GetStandardTemperatureValues();
                    break;
            }

            isComboBoxSelectionChanged = false;
        }

        // <summary>
        // Converts to Celcius
        // </summary>
        private void ConvertToCelsius()
        {
            for (int m = 0; m < standardViscosityItems.Count; m++)
            {
                // The snapshot holds its temperatures in Kelvin.
                this[m].Temperature.Value = TemperatureConversion.ConvertKelvinToCelcius(standardViscosityItems[m].Temperature.Value);
                this[m].Temperature.Unit = TemperatureUnits.Celsius;
            }
        }

        // <summary>
        // Converts to fahrenheit values.
        // </summary>
        private void ConvertToFahrenheitValues()
        {
            for (int m = 0; m < standardViscosityItems.Count; m++)
            {
                this[m].Temperature.Value = TemperatureConversion.ConvertKelvinToFahrenHeit(standardViscosityItems[m].Temperature.Value);
                this[m].Temperature.Unit = TemperatureUnits.Fahrenheit;
            }
        }

        // <summary>
        // Gets the standard temperature values.
        // </summary>
        private void GetStandardTemperatureValues()
        {
            for (int m = 0; m < standardViscosityItems.Count; m++)
            {
                // Kelvin is restored from the snapshot's value, which the conversions above read
                // as Kelvin, so no conversion is applied.
                this[m].Temperature.Value = standardViscosityItems[m].Temperature.Value;
                this[m].Temperature.Unit = TemperatureUnits.Kelvin;
            }
        }

        // <summary>
        // Performs the property changed operation
        // if the Viscosity Unit is set to LbsPerFt,The existing Viscosity Value will convert to LbsPerFt Value
        // if the Viscosity Unit is set to Pas,The existing Viscosity Value will convert to Pas Value
        // </summary>        
        private void OnViscosityUnitChanged()
        {
            // Uses the same guard as the temperature path so that conversion writes do not reset
            // the snapshot.
            isComboBoxSelectionChanged = true;

            ExecuteViscosityConversion();

            isComboBoxSelectionChanged = false;
        }

        // <summary>
        // Converts the viscosity pas sec to lb ft sec
        // </summary>
        private void ConvertViscosityToLbsPerFt()
        {
            for (int m = 0; m < standardViscosityItems.Count; m++)
            {                
                // The snapshot value is always treated as Pa·s and converted to lb/ft·s.
                this[m].ViscosityTemp = ViscosityDynamicConversion.ConvertPaSecToLbFtSec(standardViscosityItems[m].ViscosityTemp);
                this[m].ViscosityUnit.Unit = ViscosityUnits.LbFtSec;
            }
        }

        // <summary>
        // Converts the viscosity lb ft sec to pas sec
        // </summary>
        private void GetStandardViscosityValues()
        {
            for (int m = 0; m < standardViscosityItems.Count; m++)
            {                
                // The snapshot value is always treated as lb/ft·s and converted back to Pa·s.
                this[m].ViscosityTemp = ViscosityDynamicConversion.ConvertLbFtsecToPaSec(standardViscosityItems[m].ViscosityTemp);
                this[m].ViscosityUnit.Unit = ViscosityUnits.Pas;
            }
        }

        // <summary>
        // Handles the ListChanged event of the viscosityItems control.
        // </summary>
        // <param name="sender">The source of the event.</param>
        // <param name="e">The <see cref="System.ComponentModel.ListChangedEventArgs"/> instance containing the event data.</param>
        void viscosityItems_ListChanged(object sender, ListChangedEventArgs e)
        {
            //reset standard values.
            if (!isComboBoxSelectionChanged)
            {
                // Any user edit outside a unit change becomes the new reference for later
                // conversions; its temperatures are kept in Kelvin.
                standardViscosityItems = CopyUtil.DeepClone<IList<ViscosityItemModel>>(viscosityItems);
                ToKelvin(standardViscosityItems);
            }
        }

        /// <summary>
        /// Converts the snapshot's temperatures shown in Celsius or Fahrenheit back to Kelvin, the
        /// unit the temperature conversions read them in.
        /// </summary>
        private static void ToKelvin(IList<ViscosityItemModel> items)
        {
            foreach (ViscosityItemModel item in items)
            {
                switch (item.Temperature.Unit)
                {
                    case TemperatureUnits.Celsius:
                        item.Temperature.Value = TemperatureConversion.ConvertCelciusToKelvin(item.Temperature.Value);
                        break;

                    case TemperatureUnits.Fahrenheit:
                        item.Temperature.Value = TemperatureConversion.ConvertFahrenHeitToKelvin(item.Temperature.Value);
                        break;

                    default:
                        continue;
                }

                item.Temperature.Unit = TemperatureUnits.Kelvin;
            }
        }
        #endregion
    }
}
