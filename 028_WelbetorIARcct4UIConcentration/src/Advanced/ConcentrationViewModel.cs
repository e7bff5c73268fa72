/*
 * Keeps the concentration unit chosen for the advanced settings and reports through IDataErrorInfo
 * whether a usable unit is selected. The unit lives inside a ConcentrationUnitSettings object, and
 * Unit reads and writes through it, so replacing the settings also changes what Unit returns. A
 * per-property flag holds back the first validation of Unit, so a freshly shown form on the blank
 * unit (key 0) shows no error. Reading ContainsDataError clears the flags and validates, then
 * raises a Unit change so bound views ask for the error again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    /// <summary>
    /// Concentration unit settings view model
    /// </summary>
    public class ConcentrationViewModel : ViewModelBase, IDataErrorInfo
    {
        private List<UnitDetail> mConcentrationUnits;
        private ConcentrationModel.ConcentrationUnitSettings mConcentrationUnitSettings;
        /// <summary>
        /// Maps each validated property name to true while its error is still held back; only Unit
        /// is tracked.
        /// </summary>
        private Dictionary<String, Boolean> mFirstTimeLoad;
        const string UNIT = "Unit";
        /// <summary>
        /// Constructor
        /// </summary>
        public ConcentrationViewModel()
        {
            // Starts on the unit with key 0; if the list has no such entry, the Unit setter
            // ignores the null and the settings keep their own unit.
            Unit = ConcentrationUnits.Find(p => p.UnitKey == 0);

            mFirstTimeLoad = new Dictionary<String, Boolean>();

            mFirstTimeLoad.Add(UNIT, true);
        }

        public List<UnitDetail> ConcentrationUnits
        {
            get
            {

                if (mConcentrationUnits == null)
                {
                    mConcentrationUnits = UnitDetail.GetConcentrationUnits();
                }
                return mConcentrationUnits;
            }
        }

        public ConcentrationModel.ConcentrationUnitSettings ConcentrationUnitSettings
        {
            get
            {
                if (mConcentrationUnitSettings == null)
                {
                    mConcentrationUnitSettings = new ConcentrationModel.ConcentrationUnitSettings();
                }

                return mConcentrationUnitSettings;
            }
            set
            {
                mConcentrationUnitSettings = value;

                // Replaces the incoming settings' unit with the list entry that has the same key
                // and raises a Unit change; with no match, the incoming unit stays and no change
                // is raised.
                var unit = ConcentrationUnits.Find(p => p.UnitKey == mConcentrationUnitSettings.Unit.UnitKey);

                if (unit != null)
                {
                    Unit = unit;
                }
            }
        }

        /// <summary>
        /// Measurement Unit
        /// </summary>
        public UnitDetail Unit
        {
            get { return ConcentrationUnitSettings.Unit; }
            set
            {
                if (value != null)
                {
                    ConcentrationUnitSettings.Unit = value;

                    OnPropertyChanged(UNIT);
                }
            }
        }

        /// <summary>
        /// Gets whether data error exists in the current view model
        /// </summary>
        public Boolean ContainsDataError
        {
            get
            {
                var containsDataError = false;

                var viewModel = (IDataErrorInfo)this;

                var firstLoad = mFirstTimeLoad.Keys.ToList();

                foreach (var property in firstLoad)
                {
                    // Clearing the flag before the indexer runs makes it report the real error
                    // even when the view has not validated yet.
                    mFirstTimeLoad[property] = false;

                    if (!String.IsNullOrEmpty(viewModel[property]))
                    {
                        containsDataError = true;
                    }
                }

                OnPropertyChanged(UNIT);

                return containsDataError;
            }
        }

        public string Error
        {
            get
            {
                return null;
            }
        }

        public string this[string columnName]
        {
            get
            {
                return PerformValidation(columnName);
            }
        }

        private string PerformValidation(string propertyName)
        {
            String validationMessage = null;

            if (propertyName == UNIT)
            {
                // The first check always passes and then drops the flag, so every later check with
                // key 0 returns the resource message.
                if (!mFirstTimeLoad[UNIT]
                && this.Unit.UnitKey == 0)
                {
                    validationMessage = Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.SelectNonBlankUnit;
                }
                mFirstTimeLoad[UNIT] = false;
            }
            return validationMessage;
        }
    }
}
