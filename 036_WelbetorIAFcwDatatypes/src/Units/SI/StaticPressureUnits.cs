/*
 * SI subset of static pressure units; each code equals the matching member of the general enum, so
 * a value keeps its meaning when cast through int.
 */
namespace Welbetor.IA.Fcw.Datatypes.Units.SI
{
    public enum StaticPressureUnits
    {
        [YDisplay("None")]
        None = 0,
        [YDisplay("bar")]
        Bar = 7,
        [YDisplay("mbar")]
        MilliBar = 8,
        [YDisplay("Pa")]
        Pascal = 11,
        [YDisplay("kPa")]
        KiloPascal = 12,
        [YDisplay("atm")]
        Atmosphere = 14,
        [YDisplay("MPa")]
        MegaPascal = 237,
        [YDisplay("hPa")]
        HectoPascal = 241
    }
}
