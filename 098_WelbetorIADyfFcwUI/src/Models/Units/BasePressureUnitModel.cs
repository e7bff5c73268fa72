using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Model;

namespace Welbetor.IA.Dyf.Fcw.UI.Models.Units
{
    /// <summary>
    /// Base Pressure Unit Model
    /// </summary>
    public class BasePressureUnitModel : UnitModel
    {
        /// <summary>
        /// Si Unit Set instance
        /// </summary>
        private EnumValue siUnitSet;

        /// <summary>
        /// Default Unit Set isinstance
        /// </summary>
        private EnumValue defaultUnitSet;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="BasePressureUnitModel"/> class.
        /// </summary>
        public BasePressureUnitModel()
        {
        }
        
        /// <summary>
        /// Get the default set of Pressure Units.
        /// </summary>
        /// <returns>
        /// Pressure Unit set enumeration.
        /// </returns>
        protected override EnumValue GetDefaultUnits()
        {
            // The unit set is built once on first request and then reused.
            if (defaultUnitSet == null)
            {
                defaultUnitSet = new EnumValue(typeof(BasePressureUnits));
            }

            return defaultUnitSet;
        }

        /// <summary>
        /// Get the SI set of Pressure Units.
        /// </summary>
        /// <returns>
        /// Pressure Unit set enumeration.
        /// </returns>
        protected override EnumValue GetSIUnits()
        {
            if (siUnitSet == null)
            {
                // The SI set uses the same enumeration as the default set, so both lists show the
                // same pressure units.
                siUnitSet = new EnumValue(typeof(BasePressureUnits));
            }

            return siUnitSet;
        }
    }
}
