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
        PsiGauge = 5,

        /// <summary>
        /// Same as KPaAbsolute.
        /// </summary>
        [YDisplay("kPa abs")]
        Kpa = KPaAbsolute,

        /// <summary>
        /// Same as KPaAbsolute.
        /// </summary>
        [YDisplay("kPa abs")]
        kPa = KPaAbsolute,

        /// <summary>
        /// Same as KPaAbsolute.
        /// </summary>
        [YDisplay("kPa abs")]
        KPa = KPaAbsolute,

        /// <summary>
        /// Same as KPaAbsolute.
        /// </summary>
        [YDisplay("kPa abs")]
        KiloPascal = KPaAbsolute,

        /// <summary>
        /// Same as BarAbsolute.
        /// </summary>
        [YDisplay("bar abs")]
        Bar = BarAbsolute,

        /// <summary>
        /// Same as PsiAbsolute.
        /// </summary>
        [YDisplay("psi abs")]
        Psi = PsiAbsolute,

        /// <summary>
        /// Same as PsiAbsolute.
        /// </summary>
        [YDisplay("psi abs")]
        PsiA = PsiAbsolute,

        /// <summary>
        /// Same as PsiAbsolute.
        /// </summary>
        [YDisplay("psi abs")]
        PoundPForceperSquareInch = PsiAbsolute,

        /// <summary>
        /// Same as KPaGauge.
        /// </summary>
        [YDisplay("kPa gauge")]
        KpaG = KPaGauge,

        /// <summary>
        /// Same as KPaGauge.
        /// </summary>
        [YDisplay("kPa gauge")]
        KPaG = KPaGauge,

        /// <summary>
        /// Same as BarGauge.
        /// </summary>
        [YDisplay("bar gauge")]
        BarG = BarGauge,

        /// <summary>
        /// Same as PsiGauge.
        /// </summary>
        [YDisplay("psi gauge")]
        PsiG = PsiGauge
    }
}
