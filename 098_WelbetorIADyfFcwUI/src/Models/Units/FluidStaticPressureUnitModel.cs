using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.UI.Model;
using FluidStaticPressure = Welbetor.IA.Dyf.Fcw.Datatypes.Units.FluidStaticPressureUnits;
using FluidStaticPressureSI = Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI.FluidStaticPressureUnits;

namespace Welbetor.IA.Dyf.Fcw.UI.Models.Units
{
    /// <summary>
    /// This class representing unit for fluid static pressure type of data value. This provide
    /// unit list and individual unit.
    /// </summary>
    public class FluidStaticPressureUnitModel : UnitModel
    {
        /// <summary>
        /// Both unit lists start null and are filled lazily, one EnumValue per list for the life of
        /// this model.
        /// </summary>
        private EnumValue siUnitSet;
        private EnumValue defaultUnitSet;

        /// <summary>
        /// Initializes a new instance of the <see cref="FluidStaticPressureUnitModel"/> class.
        /// </summary>
        public FluidStaticPressureUnitModel()
        {

        }

        /// <summary>
        /// Get available default units.
        /// </summary>
        /// <returns>
        /// The available default units.
        /// </returns>
        protected override EnumValue GetDefaultUnits()
        {
            // Built on first use only; later calls hand back the cached list instead of building a
            // new one.
            if (this.defaultUnitSet == null)
            {
                this.defaultUnitSet = new EnumValue(typeof(FluidStaticPressure));
            }

            return this.defaultUnitSet;
        }

        /// <summary>
        /// Get available SI units.
        /// </summary>
        /// <returns>
        /// The available SI units.
        /// </returns>
        protected override EnumValue GetSIUnits()
        {
            // The SI list is cached independently, so it is created only when SI units are
            // actually requested.
            if (this.siUnitSet == null)
            {
                // FluidStaticPressureSI names the SI namespace enum that shares its name with the
                // default one; the alias keeps the two apart.
                this.siUnitSet = new EnumValue(typeof(FluidStaticPressureSI));
            }

            return this.siUnitSet;
        }
    }
}
