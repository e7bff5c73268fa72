namespace Welbetor.IA.Dyf.Fcw.Datatypes
{
    /// <summary>
    /// Defines the BasicFluidType.
    /// </summary>
    public enum BasicFluidType
    {
        /// <summary>
        /// Gas
        /// </summary>
        Gas = 0, 
        /// <summary>
        /// Liquid
        /// </summary>
        Liquid = 1
    }
}
