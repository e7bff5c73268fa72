namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI
{
    /// <summary>
    /// Defines the Diameter units.
    /// </summary>
    public enum DiameterUnits
    {
        /// <summary>
        /// None 
        /// </summary>
        [YDisplay("None")]
        None = 0, 

        /// <summary>
        /// mm
        /// </summary>
        [YDisplay("mm")]
        Millimeter=49 
    }
}
