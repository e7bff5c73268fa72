namespace Welbetor.DragonX.Hart
{
    /// <summary>
    /// System-defined geo class type.
    /// </summary>
    public enum SysGeoClass : uint
    {
        /// <summary>
        /// Nation class name.
        /// </summary>
        GEOCLASS_NATION = 0x0010,

        /// <summary>
        /// Region class name.
        /// </summary>
        GEOCLASS_REGION = 0x000e,
    }
}
