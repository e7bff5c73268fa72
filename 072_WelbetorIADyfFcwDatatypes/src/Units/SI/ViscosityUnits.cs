
namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI
{
    /// <summary>
    /// Viscosity units
    /// </summary>
    public enum ViscosityUnits
    {
        /// <summary>
        /// Pa s
        /// General SI.
        /// </summary>
        [YDisplay("Pa sec")]
        PascalSecond = 0
    }
}
