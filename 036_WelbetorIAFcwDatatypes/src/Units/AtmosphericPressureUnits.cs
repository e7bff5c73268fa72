/*
 * Absolute atmospheric pressure units with display labels; None is -1, so 0 means kPa abs.
 */
namespace Welbetor.IA.Fcw.Datatypes.Units
{
    public enum AtmosphericPressureUnits
    {
        [YDisplay("None")]
        None = -1,
        [YDisplay("kPa abs")]
        KPaAbsolute = 0,
        [YDisplay("bar abs")]
        BarAbsolute = 1,
        [YDisplay("psi abs")]
        PsiAbsolute = 2,
    }
}
