/*
 * Viscosity units with display labels; None is -1, so 0 is Pa sec.
 */
namespace Welbetor.IA.Fcw.Datatypes.Units
{
    public enum ViscosityUnits
    {
        [YDisplay("None")]
        None = -1,
        [YDisplay("Pa sec")]
        PascalSecond = 0,
        [YDisplay("lb/ft sec")]
        PoundPerFeetSecond = 1,
    }
}
