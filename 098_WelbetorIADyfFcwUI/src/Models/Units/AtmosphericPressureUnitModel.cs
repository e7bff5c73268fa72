using Welbetor.IA.Dyf.Fcw.UI.Model;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;

namespace Welbetor.IA.Dyf.Fcw.UI.Models.Units
{
    /// <summary>
    /// Class contains properties and methods
    /// to operate with atmospheric pressure unit collection
    /// </summary>
    public class AtmosphericPressureUnitModel : UnitModel
    {
        /// <summary>
        /// Both unit sets are built on first request and then cached.
        /// </summary>
        private EnumValue siUnitSet;
        private EnumValue defaultUnitSet;

        /// <summary>
        /// Initializes a new instance of the AtmosphericPressureUnitModel class.
        /// </summary>
        public AtmosphericPressureUnitModel()
            : base()
        {
        }

        /// <summary>
        /// Gets the AtmosphericPressureUnits default unit set.
        /// </summary>
        /// <returns>AtmosphericPressureUnits unit set</returns>
        protected override EnumValue GetDefaultUnits()
        {
            if (this.defaultUnitSet == null)
            {
                // Full set of atmospheric pressure units, used outside the SI-only case.
                this.defaultUnitSet = new EnumValue(typeof(AtmosphericPressureUnits));
            }

            return this.defaultUnitSet;
        }

        /// <summary>
        /// Gets the AtmosphericPressureUnits SI unit set.
        /// </summary>
        /// <returns>AtmosphericPressureUnits SI unit set</returns>
        protected override EnumValue GetSIUnits()
        {
            if (this.siUnitSet == null)
            {
                // Restricted SI subset of the same units.
                this.siUnitSet = new EnumValue(typeof(Datatypes.Units.SI.AtmosphericPressureUnits));
            }

            return this.siUnitSet;
        }
    }
}
