using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.UI.Model;
using DensityUnit = Welbetor.IA.Dyf.Fcw.Datatypes.Units.DensityUnits;
using DensityUnitSI = Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI.DensityUnits;

namespace Welbetor.IA.Dyf.Fcw.UI.Models.Units
{
    /// <summary>
    /// This class representing unit for density type of data value. This provide
    /// unit list and individual unit.
    /// </summary>
    public class DensityUnitModel : UnitModel
    {
        /// <summary>
        /// Each unit list is built once per instance on first request and then reused, so repeated
        /// calls return the same EnumValue object.
        /// </summary>
        private EnumValue siUnitSet;
        private EnumValue defaultUnitSet;

        /// <summary>
        /// Initializes a new instance of the <see cref="DensityUnitModel"/> class.
        /// </summary>
        public DensityUnitModel()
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
            // The null check makes this lazy; the list is not built until a caller asks for
            // default units.
            if (this.defaultUnitSet == null)
            {
                defaultUnitSet = new EnumValue(typeof(DensityUnit));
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
            // The SI list is cached separately from the default list, so asking for one never
            // builds the other.
            if (this.siUnitSet == null)
            {
                // The alias points at the SI namespace enum of the same name, so swapping the two
                // aliases would swap the lists.
                siUnitSet = new EnumValue(typeof(DensityUnitSI));
            }

            return this.siUnitSet;
        }
    }
}
