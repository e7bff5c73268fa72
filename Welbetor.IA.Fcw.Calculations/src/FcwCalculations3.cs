namespace Welbetor.IA.Fcw.Calculations
{
    /// <summary>
    /// The calculations the FCW3 wizard loads (Welbetor.IA.Fcw3.Common's PathUtil.FCW3_CALC_TYPE):
    /// its handler chain (Welbetor.IA.Fcw3's Fcw3HandlerManager) is the expanded wizard's, so the
    /// engine is the expanded one.
    /// </summary>
    public class FcwCalculations3 : FcwCalculations2
    {
    }
}
