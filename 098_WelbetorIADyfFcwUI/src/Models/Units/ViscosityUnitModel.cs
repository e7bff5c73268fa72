using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.UI.Model;
using KinematicViscosity = Welbetor.IA.Dyf.Fcw.Datatypes.Units.ViscosityUnits;
using KinematicViscositySI = Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI.ViscosityUnits;

namespace Welbetor.IA.Dyf.Fcw.UI.Models.Units
{
    /// <summary>
    /// This class representing unit for kinematic viscosity type of data value. This provide
    /// unit list and individual unit.
    /// </summary>
    public class ViscosityUnitModel : UnitModel
    {
        /// <summary>
        /// Lists start null and are built on demand, once per instance.
        /// </summary>
        private EnumValue siUnitSet;
        private EnumValue defaultUnitSet;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViscosityUnitModel"/> class.
        /// </summary>
        public ViscosityUnitModel()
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
            // Created only on the first request, after which the same EnumValue is returned every
            // time.
            if (this.defaultUnitSet == null)
            {
                this.defaultUnitSet = new EnumValue(typeof(KinematicViscosity));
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
            // Kept apart from the default list; asking for SI units builds only this one.
            if (this.siUnitSet == null)
            {
                // The alias maps to the SI namespace ViscosityUnits enum, which has the same short
                // name as the default enum.
                this.siUnitSet = new EnumValue(typeof(KinematicViscositySI));
            }

            return this.siUnitSet;
        }
    }
}
