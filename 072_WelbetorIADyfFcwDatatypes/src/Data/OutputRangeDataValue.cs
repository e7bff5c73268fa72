using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Data
{
    /// <summary>
    /// The data value scalar quantity of dimension OutputRange.
    /// </summary>
    public class OutputRangeDataValue : DataValue<OutputRangeUnits>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OutputRangeDataValue"/> class.
        /// </summary>                
        public OutputRangeDataValue()
            : base(DataValueType.OutputRange)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OutputRangeDataValue"/> class.
        /// </summary>
        /// <param name="value">The data value.</param>
        /// <param name="unit">The data value units.</param>        
        public OutputRangeDataValue(double value, OutputRangeUnits unit)
            : base(DataValueType.OutputRange)
        {
            // Value and Unit are stored unchecked; the default constructor above sets no unit, so
            // it keeps the enum's zero value.
            this.Value = value;
            this.Unit = unit;
        }
    }
}
