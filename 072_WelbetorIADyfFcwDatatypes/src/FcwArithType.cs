namespace Welbetor.IA.Dyf.Fcw.Datatypes
{
    /// <summary>
    /// Arithmetic types (ARITH_TYPE) of the DYF arithmetic block whose fluid is set up by the user
    /// from a category and name (custom fluid).
    /// </summary>
    public enum FcwArithType : uint
    {
        /// <summary>
        /// Gas temperature pressure compensation (Detail).
        /// </summary>
        GAS_CUSTOM = 37,

        /// <summary>
        /// Liquid temperature compensation (Detail).
        /// </summary>
        LIQUID_CUSTOM = 38
    }
}
