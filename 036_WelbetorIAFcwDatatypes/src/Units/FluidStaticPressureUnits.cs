/*
 * Fluid static pressure units with display labels: codes 0 to 2 are absolute, 3 to 5 gauge, and
 * None is -1.
 */
namespace Welbetor.IA.Fcw.Datatypes.Units
{
    public enum FluidStaticPressureUnits
    {
        [YDisplay("None")]
        None = -1,
        [YDisplay("kPa abs")]
        KPaAbsolute = 0,
        [YDisplay("bar abs")]
        BarAbsolute = 1,
        [YDisplay("psi abs")]
        PsiAbsolute = 2,
        [YDisplay("kPa gauge")]
        KPaGauge = 3,
        [YDisplay("bar gauge")]
        BarGauge = 4,
        [YDisplay("psi gauge")]
        PsiGauge = 5,
    }
}
