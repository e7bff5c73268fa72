/*
 * Single SI viscosity unit, Pa sec, coded 0 as in the general enum.
 */
namespace Welbetor.IA.Fcw.Datatypes.Units.SI
{
    public enum ViscosityUnits
    {
        [YDisplay("Pa sec")]
        PascalSecond = 0,
    }
}
