namespace Welbetor.IA.Ofc.UI.Data
{
    using System.Linq;

    using Welbetor.IA.Ofc.Datatypes;
    using Welbetor.IA.Ofc.Datatypes.Data;
    using Welbetor.IA.Ofc.Datatypes.Units;
    using Welbetor.IA.Ofc.UI.Common.Utility;
    using Welbetor.IA.Ofc.UI.Models.Units;
 /// <summary>
 /// DataModel of Viscosity.
 /// </summary>
    public class ViscosityViewModel : ViewModelBase
    {
        /// <summary>
        /// Value of Viscosity.
        /// </summary>
        private ViscosityDataValue value;

        /// <summary>
        /// Viscosity unit.
        /// </summary>
        private readonly ViscosityUnitModel units;

        /// <summary>
        /// Gets Viscosity unit model.
        /// </summary>
        public ViscosityUnitModel UnitModel
        {
            get
            {
                return this.units;
            }
        }

        /// <summary>
        /// Gets Viscosity Value.
        /// </summary>
        public ViscosityDataValue DataValue
        {
            get { return this.value; }
        }

        /// <summary>
        /// Builds the unit model before the value because the value's initial unit is read from it.
        /// </summary>
        public ViscosityViewModel()
        {
            this.units = new ViscosityUnitModel();
            this.value = new ViscosityDataValue();
            // Picks the first unit of whichever set (SI or default) the unit model chose at
            // construction, so the initial unit follows the region. An empty unit set passes null
            // to the conversion.
            this.value.Unit = (ViscosityUnits)EnumUtil.ToEnumValue(this.UnitModel.Units.FirstOrDefault(), this.UnitModel.Type);
        }
    }
}
