using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Data
{
    /// <summary>
    /// The data value scalar quantity of dimension AtmosphericPressure.
    /// </summary>
    public class AtmosphericPressureDataValue : DataValue<AtmosphericPressureUnits>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AtmosphericPressureDataValue"/> class.
        /// </summary>
        public AtmosphericPressureDataValue()
            : base(DataValueType.Atmosphere)
        {
            // Without this line the unit would be the enum's zero value; the default constructor
            // leaves Value at 0.0 in kPa absolute.
            this.Unit = AtmosphericPressureUnits.KPaAbsolute;
        }
    }
}
