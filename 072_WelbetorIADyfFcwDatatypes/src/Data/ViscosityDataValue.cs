using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Data
{
    /// <summary>
    /// The data value scalar quantity of dimension Viscosity.
    /// </summary>    
    public class ViscosityDataValue : DataValue<ViscosityUnits>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViscosityDataValue"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        public ViscosityDataValue(double value, ViscosityUnits unit) : base(DataValueType.Viscosity)
        { 
            // Value and Unit are stored unchecked, so zero or negative viscosities are accepted.
            this.Value = value;
            this.Unit = unit;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ViscosityDataValue"/> class.
        /// </summary>
        public ViscosityDataValue()
            : base(DataValueType.Viscosity)
        {            
            // Default instances start at 0.0 pascal-second.
            this.Unit = ViscosityUnits.PascalSecond;
        }
    }
}
