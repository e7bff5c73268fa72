using System.Linq;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.UI.Models.Units;

namespace Welbetor.IA.Dyf.Fcw.UI.NaturalGasSetup
{
    /// <summary>
    /// This class representing view for volumetric gross heating data value.
    /// </summary>
    public class VolumetricGrossHeatingDataViewModel : ViewModelBase
    {
        private readonly VolumetricGrossHeatingDataValue value;
        private readonly VolumetricGrossHeatingUnitModel units;

        /// <summary>
        /// Gets the data value.
        /// </summary>
        /// <value>
        /// The data value.
        /// </value>
        public VolumetricGrossHeatingDataValue DataValue
        {
            get
            {
                return this.value;
            }
        }

        /// <summary>
        /// Gets the unit model.
        /// </summary>
        /// <value>
        /// The unit model.
        /// </value>
        public VolumetricGrossHeatingUnitModel UnitModel
        {
            get
            {
                return this.units;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VolumetricGrossHeatingDataViewModel"/> class.
        /// </summary>
        public VolumetricGrossHeatingDataViewModel()
        {
            // The unit model must exist before the value, because the value's starting unit is
            // read from it.
            this.units = new VolumetricGrossHeatingUnitModel();
            this.value = new VolumetricGrossHeatingDataValue();
            // The first entry of the unit list becomes the starting unit. With an empty list,
            // FirstOrDefault yields the default element and the result depends on how ToEnumValue
            // handles it.
            this.value.Unit = (VolumetricGrossHeatingValueUnits)this.UnitModel.Units.FirstOrDefault()
                                            .ToEnumValue(this.UnitModel.Type);
        }
    }
}
