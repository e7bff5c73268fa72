namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units
{
    /// <summary>
    /// Defines the BaseDensity units.
    /// </summary>
    public enum BaseDensityUnits
    {
        /// <summary>
        /// None 
        /// </summary>
        [YDisplay("None")]
        None = 0,

        /// <summary>
        /// kg/m3
        /// </summary>
        [YDisplay("kg/m3")]
        KilogramsPerCubicMeter = 1097,

        /// <summary>
        /// lb/ft3
        /// </summary>
        [YDisplay("lb/ft3")]
        PoundsPerCubicFeet = 1107,

        /// <summary>
        /// lb/gal
        /// </summary>
        [YDisplay("lb/gal")]
        PoundsPerGallon = 1108,

        /// <summary>
        /// lb/ImpGal
        /// </summary>
        [YDisplay("lb/ImpGal")]
        PoundsPerImperialGallon = 1430
    }
}
