namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units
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
        /// in
        /// </summary>
        [YDisplay("in")]
        Inch=47, 

        /// <summary>
        /// mm
        /// </summary>
        [YDisplay("mm")]
        Millimeter=49 
    }
}
