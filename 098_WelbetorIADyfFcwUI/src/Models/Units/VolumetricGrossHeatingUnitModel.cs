using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Model;

namespace Welbetor.IA.Dyf.Fcw.UI.Models.Units
{
    /// <summary>
    /// Volumetric gross heating unit model
    /// </summary>
    public class VolumetricGrossHeatingUnitModel : UnitModel
    {

        #region variables

        /// <summary>
        /// The default unit
        /// </summary>
        private readonly EnumValue defaultUnit;

        /// <summary>
        /// The s i unit
        /// </summary>
        private readonly EnumValue siUnit;

        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="VolumetricGrossHeatingUnitModel"/> class.
        /// </summary>
        public VolumetricGrossHeatingUnitModel()
        {
            // Both unit sets are created once here and never replaced. The two enums share a name,
            // so the namespace decides which unit list each set holds.
            defaultUnit = new EnumValue(typeof(VolumetricGrossHeatingValueUnits));
            // This one comes from the SI namespace, which makes it differ from the default unit
            // set above.
            siUnit = new EnumValue(typeof(Datatypes.Units.SI.VolumetricGrossHeatingValueUnits));
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Gets the default units.
        /// </summary>
        /// <returns>Enum value</returns>
        protected override EnumValue GetDefaultUnits()
        {
            return defaultUnit;
        }

        /// <summary>
        /// Gets the si units.
        /// </summary>
        /// <returns>Enum value</returns>
        protected override EnumValue GetSIUnits()
        {
            return siUnit;
        }

        #endregion
    }
}
