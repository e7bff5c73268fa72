using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Model;
using StaticPressure = Welbetor.IA.Dyf.Fcw.Datatypes.Units.StaticPressureUnits;
using StaticPressureSI = Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI.StaticPressureUnits;

namespace Welbetor.IA.Dyf.Fcw.UI.Models.Units
{
    /// <summary>
    /// This class representing unit for static pressure type of data value. This provide
    /// unit list and individual unit.
    /// </summary>
    public class StaticPressureUnitModel : UnitModel
    {
        /// <summary>
        /// Each list is created at most once per instance and shared by every later caller of the
        /// getter.
        /// </summary>
        private EnumValue siUnitSet;
        private EnumValue defaultUnitSet;

        /// <summary>
        /// Initializes a new instance of the <see cref="StaticPressureUnitModel"/> class.
        /// </summary>
        public StaticPressureUnitModel()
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
            // Lazy creation: the default list exists only after the first call to this method.
            if (this.defaultUnitSet == null)
            {
                this.defaultUnitSet = new EnumValue(typeof(StaticPressure));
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
            // The SI list has its own cache field, so the default and SI lists never share an
            // object.
            if (this.siUnitSet == null)
            {
                this.siUnitSet = new EnumValue(typeof(StaticPressureSI));
            }

            return this.siUnitSet;
        }
    }
}
