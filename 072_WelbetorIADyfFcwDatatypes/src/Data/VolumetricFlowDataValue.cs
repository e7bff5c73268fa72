using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Data
{
    /// <summary>
    /// The data value scalar quantity of dimension VolumetricFlow.
    ///  </summary>
    public class VolumetricFlowDataValue : DataValue<VolumetricFlowUnits>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VolumetricFlowDataValue"/> class.        
        /// </summary>                
        public VolumetricFlowDataValue()
            : base(DataValueType.VolumetricFlow)
        {
            // The default unit is cubic feet per hour, an imperial unit where most other defaults
            // here are SI, so do not assume SI when converting.
            this.Unit = VolumetricFlowUnits.CubicFeetPerHour;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VolumetricFlowDataValue"/> class.
        /// </summary>
        /// <param name="value">The data value.</param>
        /// <param name="unit">The data value units.</param>
        public VolumetricFlowDataValue(double value, VolumetricFlowUnits unit)
            : base(DataValueType.VolumetricFlow)
        {
            // Value and Unit are stored unchecked.
            this.Value = value;
            this.Unit = unit;
        }
    }
}
