
namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI
{
    /// <summary>
    /// Heating value units
    /// </summary>
    public enum VolumetricGrossHeatingValueUnits
    {
        /// <summary>
        /// MJ/m^3
        /// General SI.
        /// </summary>
        [YDisplay("MJ/m3")]
        MegaJoulesPerCubicMeter = 0
    }
}
