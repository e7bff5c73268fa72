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
        PoundsPerCubicFeet = 94,

        /// <summary>
        /// Same as KilogramsPerCubicMeter.
        /// </summary>
        [YDisplay("kg/m3")]
        KgM3 = KilogramsPerCubicMeter,

        /// <summary>
        /// Same as KilogramsPerCubicMeter.
        /// </summary>
        [YDisplay("kg/m3")]
        kg_m3 = KilogramsPerCubicMeter,

        /// <summary>
        /// Same as PoundsPerCubicFeet.
        /// </summary>
        [YDisplay("lb/ft3")]
        lbFt3 = PoundsPerCubicFeet,

        /// <summary>
        /// Same as PoundsPerCubicFeet.
        /// </summary>
        [YDisplay("lb/ft3")]
        lb_ft3 = PoundsPerCubicFeet,

        /// <summary>
        /// Same as None.
        /// </summary>
        [YDisplay("None")]
        Unknown = None,

        /// <summary>
        /// g/cm3
        /// </summary>
        [YDisplay("g/cm3")]
        gCc = 91
    }
}
