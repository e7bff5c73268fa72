using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Data
{
    /// <summary>
    /// The data value scalar quantity of dimension FluidStaticPressure.
    /// </summary>    
    public class FluidStaticPressureDataValue : DataValue<FluidStaticPressureUnits>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FluidStaticPressureDataValue"/> class.
        /// </summary>
        public FluidStaticPressureDataValue()
            : base(DataValueType.FluidStasticPressure)
        { 
            // Default instances start at 0.0 kPa absolute. The type tag keeps its spelling because
            // serialized data depends on the enum member name.
            this.Unit = FluidStaticPressureUnits.KPaAbsolute;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FluidStaticPressureDataValue"/> class.
        /// </summary>
        /// <param name="value">The data value.</param>
        /// <param name="unit">The data value units.</param>        
        public FluidStaticPressureDataValue(double value, FluidStaticPressureUnits unit)
            : base(DataValueType.FluidStasticPressure)
        {            
            // Value and Unit are stored unchecked.
            this.Value = value;
            this.Unit = unit;
        }
    }
}
