namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup
{
    /// <summary>
    /// Defines the FluidType.
    /// </summary>
    public enum FluidType
    {
        /// <summary>
        /// None 
        /// </summary>
        None = 0,

        /// <summary>
        /// Gas
        /// </summary>
        Gas = 2,

        /// <summary>
        /// Liquid
        /// </summary>
        Liquid = 1
    }
}
