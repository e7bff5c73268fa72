/*
 * Holds the atmospheric pressure value edited on a setup screen together with the unit model that
 * lists its selectable units. The constructor creates the unit model first because the value's
 * starting unit comes from it. The model's first listed unit is converted through EnumUtil, using
 * the model's Type, into an AtmosphericPressureUnits value.
 */
using Welbetor.IA.ExpandFcw.UI.Models.Units;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.UI.Common.Utility;
using System;
using System.Linq;

namespace Welbetor.IA.ExpandFcw.UI.Data
{
    /// <summary>
    /// View Model for the Atmospheric Pressure setup screen values
    /// </summary>
    public class AtmosphericPressureDataViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Data Value for Atmospheric Pressure
        /// </summary>
        private AtmosphericPressureDataValue dataValue;

        /// <summary>
        /// Unit Model for Atmospheric Pressure
        /// </summary>
        private readonly AtmosphericPressureUnitModel unitModel;

        public AtmosphericPressureDataValue DataValue
        {
            get
            {
                return dataValue;
            }

            set
            {
                dataValue = value;
            }
        }

        public UnitModel UnitModel
        {
            get
            {
                return this.unitModel;
            }
        }
        #endregion Properties
        public AtmosphericPressureDataViewModel()
        {
            unitModel = new AtmosphericPressureUnitModel();
            // Runs after unitModel is assigned; reading UnitModel before that line would return
            // null and the Units access would throw.
            this.dataValue = new AtmosphericPressureDataValue
            {
                Unit = (AtmosphericPressureUnits)EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type)
            };
        }
    }
}
