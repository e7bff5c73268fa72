namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units
{
    /// <summary>
    /// Defines the Atmosphere pressure units.
    /// </summary>
    public enum AtmosphericPressureUnits
    {
        /// <summary>
        /// None 
        /// </summary>
        [YDisplay("None")]
        None = -1,

        /// <summary>
        /// kPa absolute
        /// </summary>
        [YDisplay("kPa abs")]
        KPaAbsolute = 0,

        /// <summary>
        /// bar absolute
        /// </summary>
        [YDisplay("bar abs")]
        BarAbsolute = 1,

        /// <summary>
        /// psi absolute
        /// </summary>
        [YDisplay("psi abs")]
        PsiAbsolute = 2,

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
        PoundPForceperSquareInch = PsiAbsolute
    }
}
