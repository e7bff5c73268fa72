using System.Runtime.Serialization;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Data
{
    /// <summary>
    /// The data value scalar quantity of dimension BaseDensity.
    /// </summary>
    [DataContract]
    [KnownType(typeof(BaseDensityUnits))]    
    public class BaseDensityDataValue : DataValue<BaseDensityUnits>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseDensityDataValue"/> class.
        /// </summary>
        public BaseDensityDataValue()
            : base(DataValueType.BaseDensity)
        {            
            // Default instances start at 0.0 kg/m3, so a caller that only sets Value implicitly
            // gets kilograms per cubic meter.
            this.Unit = BaseDensityUnits.KilogramsPerCubicMeter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseDensityDataValue"/> class.
        /// </summary>
        /// <param name="value">The data value.</param>
        /// <param name="unit">The data value units.</param>
        public BaseDensityDataValue(double value, BaseDensityUnits unit)
            : base(DataValueType.BaseDensity)
        {
            // Value and Unit are assigned as given with no range or sign check, so zero or
            // negative densities are accepted.
            this.Value = value;
            this.Unit = unit;
        }
    }
}
