namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units
{
    /// <summary>
    /// Defines the Volumetric heating value  units.
    /// </summary>
    public enum VolumetricGrossHeatingValueUnits
    {

        /// <summary>
        /// None 
        /// </summary>
        [YDisplay("None")]
        None = -1,

        /// <summary>
        /// MegaJoulesPerCubicMeter
        /// </summary>
        [YDisplay("MJ/m3")]
        MegaJoulesPerCubicMeter = 0, 

        /// <summary>
        /// BTUPerCubicMeter
        /// </summary>
        [YDisplay("BTU/ft3")]
        BTUPerCubicMeter = 1 
    }
}
