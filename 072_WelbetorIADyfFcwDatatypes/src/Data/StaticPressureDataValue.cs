using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Data
{
    /// <summary>
    /// The data value scalar quantity of dimension StaticPressure.
    /// </summary>   
    public class StaticPressureDataValue : DataValue<StaticPressureUnits>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StaticPressureDataValue"/> class.
        /// </summary>
        public StaticPressureDataValue()
            : base(DataValueType.StaticPressure)
        { 
            // Default instances start at 0.0 Pascal, which differs from the kPa default of the
            // fluid static pressure type.
            this.Unit = StaticPressureUnits.Pascal;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StaticPressureDataValue"/> class.
        /// </summary>
        /// <param name="value">The data value.</param>
        /// <param name="unit">The data value units.</param>        
        public StaticPressureDataValue(double value, StaticPressureUnits unit)
            : base(DataValueType.StaticPressure)
        {
            // Value and Unit are stored unchecked, so the unit is not normalized to Pascal.
            this.Value = value;
            this.Unit = unit;
        }
    }
}
