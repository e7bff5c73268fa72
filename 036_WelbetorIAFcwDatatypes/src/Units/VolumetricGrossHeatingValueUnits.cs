/*
 * Heating value units with display labels; None is -1, so 0 is the MJ/m3 unit.
 */
namespace Welbetor.IA.Fcw.Datatypes.Units
{
    public enum VolumetricGrossHeatingValueUnits
    {
        [YDisplay("None")]
        None = -1,
        [YDisplay("MJ/m3")]
        MegaJoulesPerCubicMeter = 0,
        [YDisplay("BTU/ft3")]
        BTUPerCubicMeter = 1,
    }
}
