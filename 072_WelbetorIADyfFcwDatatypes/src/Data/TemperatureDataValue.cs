using System.Runtime.Serialization;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Data
{
    /// <summary>
    /// The data value scalar quantity of dimension Temperature.
    ///  </summary>
    [DataContract]
    [KnownType(typeof(TemperatureUnits))]    
    public class TemperatureDataValue : DataValue<TemperatureUnits>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TemperatureDataValue"/> class.        
        /// </summary>        
        public TemperatureDataValue()
            : base(DataValueType.Temperature)
        {            
            // Default instances start at 0.0 Kelvin.
            this.Unit = TemperatureUnits.Kelvin;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TemperatureDataValue"/> class.
        /// </summary>
        /// <param name="value">The data value.</param>
        /// <param name="unit">The data value units.</param>       
        public TemperatureDataValue(double value, TemperatureUnits unit)
            : base(DataValueType.Temperature)
        { 
            // Values are stored as given with no check against absolute zero.
            this.Value = value;
            this.Unit = unit;
        }
    }
}
