using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Model;

namespace Welbetor.IA.Dyf.Fcw.UI.Models.Units
{
    /// <summary>
    /// Output Range Unit Model
    /// </summary>
    public class OutputRangeUnitModel : UnitModel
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
        /// Initializes a new instance of the <see cref="OutputRangeUnitModel"/> class.
        /// </summary>
        public OutputRangeUnitModel()
        {
        }

        /// <summary>
        /// Get the default set of OutputRange Units.
        /// </summary>
        /// <returns>
        /// OutputRange Unit set enumeration.
        /// </returns>
        protected override EnumValue GetDefaultUnits()
        {
            // The unit set is built once on first request and then reused.
            if (defaultUnitSet == null)
            {
                defaultUnitSet = new EnumValue(typeof(OutputRangeUnits));
            }

            return defaultUnitSet;
        }

        /// <summary>
        /// Get the SI set of OutputRange Units.
        /// </summary>
        /// <returns>
        /// OutputRange Unit set enumeration.
        /// </returns>
        protected override EnumValue GetSIUnits()
        {
            if (siUnitSet == null)
            {
                // The SI set uses the same enumeration as the default set, so both lists show the
                // same output range units.
                siUnitSet = new EnumValue(typeof(OutputRangeUnits));
            }

            return siUnitSet;
        }
    }
}
