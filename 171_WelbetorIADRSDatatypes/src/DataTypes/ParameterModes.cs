using System.ComponentModel;

namespace Welbetor.IA.DRS.Datatypes.DataTypes
{
    /// <summary>
    /// Parameter mode
    /// </summary>
    public enum ParameterModes
    {
        /// <summary> H(ZP) and H(FP) </summary>
        [Description("H(ZP) and H(FP)")]
        Mode1,
        /// <summary> P(ZP) and P(FP) and H(FP-ZP) </summary>
        [Description("P(ZP) and P(FP) and H(FP-ZP)")]
        Mode2,
        /// <summary> P(ZP) and H(FP-ZP) and Density </summary>
        [Description("P(ZP) and H(FP-ZP) and Density")]
        Mode3,
        /// <summary> P(FP) and H(FP-ZP) and Density </summary>
        [Description("P(FP) and H(FP-ZP) and Density")]
        Mode4,
    }
}
