using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Data
{
    /// <summary>
    /// The data value scalar quantity of dimension Diameter.
    /// </summary>
    public class DiameterDataValue : DataValue<DiameterUnits>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiameterDataValue"/> class.
        /// </summary>
        public DiameterDataValue() : base(DataValueType.Diameter)
        {
            // Default instances start at 0.0 millimeter; this type has no constructor that takes a
            // value.
            this.Unit = DiameterUnits.Millimeter;
        }
    }
}
