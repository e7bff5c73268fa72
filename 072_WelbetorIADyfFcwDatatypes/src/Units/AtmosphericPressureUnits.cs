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
        PsiAbsolute = 2
    }
}
