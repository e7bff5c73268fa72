using System.Runtime.Serialization;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Data
{
    /// <summary>
    /// The data value scalar quantity of dimension BaseTemperature.
    /// </summary>
    [DataContract]
    [KnownType(typeof(BaseTemperatureUnits))]
    public class BaseTemperatureDataValue : DataValue<BaseTemperatureUnits>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseTemperatureDataValue"/> class.
        /// </summary>
        public BaseTemperatureDataValue()
            : base(DataValueType.BaseTemperature)
        { 
            // Default instances start at 0.0 in Kelvin, so an unset temperature reads as absolute
            // zero rather than as missing.
            this.Unit = BaseTemperatureUnits.Kelvin;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseTemperatureDataValue"/> class.
        /// </summary>
        /// <param name="value">The data value.</param>
        /// <param name="unit">The data value units.</param>
        public BaseTemperatureDataValue(double value, BaseTemperatureUnits unit)
            : base(DataValueType.BaseTemperature)
        {
            // No range check, so a Kelvin value below zero is stored as given.
            this.Value = value;
            this.Unit = unit;
        }
    }
}
