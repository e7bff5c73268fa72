using System.Diagnostics.CodeAnalysis;
using Welbetor.IA.Ofc.Datatypes.Units;

namespace Welbetor.IA.Ofc.Datatypes.Data
{
    /// <summary>
    /// The viscosity data value.
    /// </summary>
    public class ViscosityDataValue : DataValue<ViscosityUnits>
    {
        /// <summary>
        /// Initializes a new instance of the ViscosityDataValue class.
        /// </summary>
        /// <param name="value">
        /// The viscosity value.
        /// </param>
        /// <param name="unit">
        /// The viscosity unit.
        /// </param>
        public ViscosityDataValue(double value, ViscosityUnits unit)
            : base(DataValueType.Viscosity)
        {
            this.Value = value;
            this.Unit = unit;
        }

        /// <summary>
        /// Initializes a new instance of the ViscosityDataValue class.
        /// </summary>
        public ViscosityDataValue()
            : base(DataValueType.Viscosity)
        {
            // Unit [Pa s: 0, lbm/(ft s): 1] = 0
            this.Unit = ViscosityUnits.PascalSecond;
        }
    }
}
