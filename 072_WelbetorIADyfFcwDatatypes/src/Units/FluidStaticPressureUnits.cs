namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units
{
    /// <summary>
    /// Defines the Fluid Static Pressure units.
    /// </summary>
    public enum FluidStaticPressureUnits
    {
        /// <summary>
        /// None 
        /// </summary>
        [YDisplay("None")]
        None = -1,

        /// <summary>
        /// KPaAbsolute
        /// </summary>
        [YDisplay("kPa abs")]
        KPaAbsolute = 0, 

        /// <summary>
        /// BarAbsolute
        /// </summary>
        [YDisplay("bar abs")]
        BarAbsolute = 1, 

        /// <summary>
        /// PsiAbsolute
        /// </summary>
        [YDisplay("psi abs")]
        PsiAbsolute = 2, 

        /// <summary>
        /// KPaGauge
        /// </summary>
        [YDisplay("kPa gauge")]
        KPaGauge = 3, 

        /// <summary>
        /// BarGauge
        /// </summary>
        [YDisplay("bar gauge")]
        BarGauge = 4, 

        /// <summary>
        /// PsiGauge
        /// </summary>
        [YDisplay("psi gauge")]
        PsiGauge = 5
    }
}
