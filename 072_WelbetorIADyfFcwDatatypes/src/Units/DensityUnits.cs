namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units
{
    /// <summary>
    /// Defines the Density units.
    /// </summary>
    public enum DensityUnits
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
        KilogramsPerCubicMeter = 92,

        /// <summary>
        /// lb/ft3
        /// </summary>
        [YDisplay("lb/ft3")]
        PoundsPerCubicFeet = 94
    }
}
