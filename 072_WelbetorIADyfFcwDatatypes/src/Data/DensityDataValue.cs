using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Data
{
    /// <summary>
    /// The data value scalar quantity of dimension Density.
    /// </summary>    
    public class DensityDataValue : DataValue<DensityUnits>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DensityDataValue"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        public DensityDataValue(double value, DensityUnits unit) : base(DataValueType.Density)
        {
            // This constructor sets both parts; the default one below fixes the unit to kg/m3.
            this.Value = value;
            this.Unit = unit;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DensityDataValue"/> class.
        /// </summary>
        public DensityDataValue() : base(DataValueType.Density)
        {            
            // Default instances start at 0.0 kg/m3.
            this.Unit = DensityUnits.KilogramsPerCubicMeter;
        }
    }
}
