using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Data
{
    /// <summary>
    /// The data value scalar quantity of dimension VolumetricGrossHeating.
    /// </summary>
    public class VolumetricGrossHeatingDataValue : DataValue<VolumetricGrossHeatingValueUnits>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VolumetricGrossHeatingDataValue"/> class.
        /// </summary>
        public VolumetricGrossHeatingDataValue() : base(DataValueType.VolumetricGrossHeatingValue)
        { 
            // Default instances start at 0.0 MJ/m3; this type has no constructor that takes a
            // value.
            this.Unit = VolumetricGrossHeatingValueUnits.MegaJoulesPerCubicMeter;
        }
    }
}
