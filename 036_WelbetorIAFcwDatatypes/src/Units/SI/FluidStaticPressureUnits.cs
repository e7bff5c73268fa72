/*
 * SI subset of fluid static pressure units, with codes equal to the general enum's and no None
 * member.
 */
namespace Welbetor.IA.Fcw.Datatypes.Units.SI
{
    public enum FluidStaticPressureUnits
    {
        [YDisplay("kPa abs")]
        KPaAbsolute = 0,
        [YDisplay("bar abs")]
        BarAbssolute = 1,
        [YDisplay("kPa gauge")]
        KPaGauge = 3,
        [YDisplay("bar gauge")]
        BarGauge = 4,
    }
}
