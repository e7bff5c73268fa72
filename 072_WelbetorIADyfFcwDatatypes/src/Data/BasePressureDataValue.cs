using System.Runtime.Serialization;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Data
{
    /// <summary>
    /// The data value scalar quantity of dimension BasePressure.
    /// </summary>
    [DataContract]
    [KnownType(typeof(BasePressureUnits))]
    public class BasePressureDataValue : DataValue<BasePressureUnits>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BasePressureDataValue"/> class.
        /// </summary>
        public BasePressureDataValue()
            : base(DataValueType.BasePressure)
        {            
            // Default instances start at 0.0 in megapascal; a caller that only sets Value
            // implicitly works in MPa.
            this.Unit = BasePressureUnits.MegaPascal;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasePressureDataValue"/> class.
        /// </summary>
        /// <param name="value">The data value.</param>
        /// <param name="unit">The data value units.</param>
        public BasePressureDataValue(double value, BasePressureUnits unit)
            : base(DataValueType.BasePressure)
        {
            // Value and Unit are stored unchecked, so any double, including NaN, is accepted.
            this.Value = value;
            this.Unit = unit;
        }
    }
}
