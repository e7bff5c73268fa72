namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI
{
    /// <summary>
    /// The Sttatic pressure units.
    /// </summary>
    public enum StaticPressureUnits
    {
        /// <summary>
        /// None 
        /// </summary>
        [YDisplay("None")]
        None = 0,

        /// <summary>
        /// Bar
        /// </summary>
        [YDisplay("bar")]
        Bar = 7,

        /// <summary>
        /// MilliBar
        /// </summary>
        [YDisplay("mbar")]
        MilliBar = 8,

        /// <summary>
        /// Pascal
        /// </summary>
        [YDisplay("Pa")]
        Pascal = 11,

        /// <summary>
        /// KiloPascal
        /// </summary>
        [YDisplay("kPa")]
        KiloPascal = 12,

        /// <summary>
        /// Atmosphere
        /// </summary>
        [YDisplay("atm")]
        Atmosphere = 14,

        /// <summary>
        /// MegaPascal
        /// </summary>
        [YDisplay("MPa")]
        MegaPascal = 237,

        /// <summary>
        /// HectoPascal
        /// </summary>
        [YDisplay("hPa")]
        HectoPascal = 241, 
    }
}
