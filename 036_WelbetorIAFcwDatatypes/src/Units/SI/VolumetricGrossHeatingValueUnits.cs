/*
 * Single SI heating value unit, MJ/m3, coded 0 as in the general enum.
 */
namespace Welbetor.IA.Fcw.Datatypes.Units.SI
{
    public enum VolumetricGrossHeatingValueUnits
    {
        [YDisplay("MJ/m3")]
        MegaJoulesPerCubicMeter = 0,
    }
}
