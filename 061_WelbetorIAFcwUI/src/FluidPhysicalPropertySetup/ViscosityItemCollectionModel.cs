/*
 * Keeps a bindable list of viscosity items and rewrites their temperatures and viscosities when
 * the selected unit changes. The constructor wraps the given list in a BindingList and keeps a
 * deep-cloned snapshot. The unit setters call the On...Changed handlers, which rewrite each item
 * through the indexer using values read from that snapshot. Edits to the list retake the snapshot
 * through the ListChanged handler. While a unit change runs, isComboBoxSelectionChanged is set, so
 * any ListChanged raised by the conversion's own writes leaves the snapshot alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.UI.Common.Utility;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Fcw.Calculations.Commons.Conversion;

namespace Welbetor.IA.Fcw.UI.FluidPhysicalPropertySetup
{
    ///ID_ARCH_CP_FCW_UI_FLUID_PHYSICAL_PROP_SETUP_CheckViscosityData
    [Serializable()]
    public class ViscosityItemCollectionModel
    {
        /// <summary>
        /// Indicates a collection
        /// </summary>
        private IList<ViscosityItemModel> standardViscosityItems;
        /// <summary>
        /// Unit last chosen through ViscosityUnit; it is compared with the first item's unit to
        /// decide whether any conversion is needed.
        /// </summary>
        private ViscosityUnits viscosityUnit;
        /// <summary>
        /// Unit last chosen through TemperatureUnit; it is compared with the first item's
        /// temperature unit in the same way.
        /// </summary>
        private TemperatureUnits temperatureUnit;
        /// <summary>
        /// Shares its items with the list passed to the constructor, so changes made here are seen
        /// through that list too.
        /// </summary>
        private BindingList<ViscosityItemModel> viscosityItems;
        private bool isFirstInitialize = true;
        /// <summary>
        /// Starts false, so edits made before the first unit change also refresh the snapshot;
        /// each unit change clears it afterwards.
        /// </summary>
        private bool isComboBoxSelectionChanged = false;

        /// <summary>
        /// Refresh runs on every read, and the conversion loops write through this indexer, so each
        /// item is refreshed before its value and unit are set.
        /// </summary>
        public ViscosityItemModel this[int index]
        {
            get
            {
                viscosityItems[index].Refresh();
                return viscosityItems[index];
            }
        }

        /// <summary>
        /// Assigns the temperature unit.
        /// </summary>
        public TemperatureUnits TemperatureUnit
        {
            get
            {
                return this.temperatureUnit;
            }

            set
            {
                // Assigning the current unit again returns at once, so no conversion runs.
                if (this.temperatureUnit == value)
                {
                    return;
                }
                else
                {
                    this.temperatureUnit = value;
                    OnTemperatureUnitChanged();                   
                }
            }
        }

        /// <summary>
        /// Assigns the viscosity unit.
        /// </summary>
        public ViscosityUnits ViscosityUnit
        {
            get
            {
                return this.viscosityUnit;
            }

            set
            {
                if (this.viscosityUnit == value)
                {
                    return;
                }
                else
                {
                    this.viscosityUnit = value;
                    OnViscosityUnitChanged();                   
                }
            }
        }

        /// <summary>
        /// Gets the viscosity items.
        /// </summary>
        public BindingList<ViscosityItemModel> ViscosityItems
        {
            get
            {
                return this.viscosityItems;
            }
        }
               

        /// <summary>
        /// Assigns the collection of property values.
        /// </summary>
        /// <param name="standardViscosityItems">The collection of property values.</param>
        ///ID_ARCH_CP_FCW_UI_FLUID_PHYSICAL_PROP_SETUP_CheckViscosityData
        public ViscosityItemCollectionModel(IList<ViscosityItemModel> standardViscosityItems)
        {
            if (standardViscosityItems == null)
            {
                throw new ArgumentNullException("standardViscosityItems");
            }

            // A BindingList built over an IList wraps that list rather than copying it; the deep
            // clone two lines down is the independent copy.
            viscosityItems = new BindingList<ViscosityItemModel>(standardViscosityItems);
            viscosityItems.ListChanged += new ListChangedEventHandler(viscosityItems_ListChanged);
            this.standardViscosityItems = CopyUtil.DeepClone(standardViscosityItems);
        }
        /// <summary>
        /// Executes the viscosity conversions.
        /// </summary>
        public void ExecuteViscosityConversion()
        {
            // Only the first item's unit is checked, on the assumption that all items share one
            // unit. For example, with items in PascalSecond, choosing PascalSecond returns here,
            // while choosing PoundPerFeetSecond goes on to convert.
            if (viscosityItems == null || viscosityItems.Count == 0 || viscosityItems[0] == null || viscosityItems[0].ViscosityUnit == null ||
                viscosityUnit == viscosityItems[0].ViscosityUnit.Unit)
            {
                return;
            }

            // The snapshot is retaken before converting so the loops read the values as they were
            // before this change. A unit matched by neither case still replaces the snapshot but
            // leaves the items unchanged.
            this.standardViscosityItems = CopyUtil.DeepClone(viscosityItems);
            switch (viscosityUnit)
            {
                case ViscosityUnits.PoundPerFeetSecond:
                    ConvertViscosityToLbsPerFt();
                    break;
                case ViscosityUnits.PascalSecond:
                    GetStandardViscosityValues();
                    break;
            }
        }

        /// <summary>
        /// Called when [temperature unit changed].
        /// </summary>
        private void OnTemperatureUnitChanged()
        {
            // For example, if the first item is already in Fahrenheit and Fahrenheit is chosen
            // again, nothing is rewritten.
            if (this.viscosityItems == null || viscosityItems.FirstOrDefault() == null || viscosityItems.FirstOrDefault().Temperature == null ||
                viscosityItems.FirstOrDefault().Temperature.Unit == this.temperatureUnit)
            {
                return;
            }

            // Holds back snapshot refreshes from the ListChanged handler until the loops below
            // finish.
            isComboBoxSelectionChanged = true;
            switch (this.temperatureUnit)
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

        /// <summary>
        /// Converts to celsius.
        /// </summary>
        private void ConvertToCelsius()
        {
            // The count comes from the snapshot while the live list is indexed, so both must have
            // the same length. This holds because the snapshot is cloned from that list.
            for (var index = 0; index < this.standardViscosityItems.Count; index++)
            {
                // Each value is computed from the snapshot's StandardTemperature rather than from
                // the current Value, so repeated switches always start from the same stored base.
                this[index].Temperature.Value = TemperatureConversion.ConvertKelvinToCelcius(this.standardViscosityItems[index].StandardTemperature);
                this[index].Temperature.Unit = TemperatureUnits.Celsius;
            }
        }

        /// <summary>
        /// Converts to fahrenheit values.
        /// </summary>
        private void ConvertToFahrenheitValues()
        {
            for (var index = 0; index < this.standardViscosityItems.Count; index++)
            {
                this[index].Temperature.Value = TemperatureConversion.ConvertKelvinToFahrenHeit(this.standardViscosityItems[index].StandardTemperature);
                this[index].Temperature.Unit = TemperatureUnits.Fahrenheit;
            }
        }

        /// <summary>
        /// Gets the standard temperature values.
        /// </summary>
        private void GetStandardTemperatureValues()
        {
            for (var index = 0; index < this.standardViscosityItems.Count; index++)
            {
                // Kelvin copies the stored StandardTemperature with no conversion.
                this[index].Temperature.Value = this.standardViscosityItems[index].StandardTemperature;
                this[index].Temperature.Unit = TemperatureUnits.Kelvin;
            }
        }

        /// <summary>
        /// Called when [viscosity unit changed].
        /// </summary>
        private void OnViscosityUnitChanged()
        {
            // The flag is set only on this path. A direct call to the public
            // ExecuteViscosityConversion runs with the flag false.
            isComboBoxSelectionChanged = true;
            ExecuteViscosityConversion();            
            isComboBoxSelectionChanged = false;
        }

        /// <summary>
        /// Converts the viscosity to lb per ft-sec.
        /// </summary>
        private void ConvertViscosityToLbsPerFt()
        {
            for (var index = 0; index < this.standardViscosityItems.Count; index++)
            {
                // Reads the pre-change value captured by the snapshot in
                // ExecuteViscosityConversion. That value is treated as pascal-seconds because the
                // first item's unit differed from the target.
                this[index].ViscosityTemp = ViscosityDynamicConversion.ConvertPaSecToLbFtSec(standardViscosityItems[index].ViscosityTemp);
                this[index].ViscosityUnit.Unit = ViscosityUnits.PoundPerFeetSecond;
            }
        }

        /// <summary>
        /// Gets the standard viscosity values.
        /// </summary>
        private void GetStandardViscosityValues()
        {
            for (var index = 0; index < this.standardViscosityItems.Count; index++)
            {                
                // The reverse of the pound-per-foot-second case: the snapshot value is treated as
                // pound-per-foot-second and converted to pascal-seconds.
                this[index].ViscosityTemp = ViscosityDynamicConversion.ConvertLbFtsecToPaSec(standardViscosityItems[index].ViscosityTemp);
                this[index].ViscosityUnit.Unit = ViscosityUnits.PascalSecond;
            }
        }
       
        private void viscosityItems_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Edits made outside a unit change become the new base for later conversions.
            if (!isComboBoxSelectionChanged)
            {
                standardViscosityItems = CopyUtil.DeepClone(viscosityItems);
            }
        }
        
    }
}
