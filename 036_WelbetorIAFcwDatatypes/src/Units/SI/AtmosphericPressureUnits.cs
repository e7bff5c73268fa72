/*
 * SI atmospheric pressure units, coded the same as the general enum's kPa and bar.
 */
namespace Welbetor.IA.Fcw.Datatypes.Units.SI
{
    public enum AtmosphericPressureUnits
    {
        [YDisplay("kPa abs")]
        KPaAbsolute = 0,
        [YDisplay("bar abs")]
        BarAbsolute = 1,
    }
}
