
namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI 
{
    /// <summary>
    /// Volumetric flow rate units
    /// </summary>
    public enum VolumetricFlowUnits
    {
        /// <summary>
        /// m^3/s
        /// General SI.
        /// </summary>
        [YDisplay("m3/s")]
        CubicMeterPerSecond = 1347,
        /// <summary>
        /// m^3/min
        /// General SI.
        /// </summary>
        [YDisplay("m3/min")]
        CubicMeterPerMinute = 1348,
        /// <summary>
        /// m^3/h
        /// General SI.
        /// </summary>
        [YDisplay("m3/h")]
        CubicMeterPerHour = 1349,
        /// <summary>
        /// L/s
        /// General SI.
        /// </summary>
        [YDisplay("L/s")]
        LiterPerSecond = 1351,
        /// <summary>
        /// L/min
        /// General SI.
        /// </summary>
        [YDisplay("L/min")]
        LiterPerMinute = 1352,
        /// <summary>
        /// L/h
        /// General SI.
        /// </summary>
        [YDisplay("L/h")]
        LiterPerHour = 1353
    }
}
