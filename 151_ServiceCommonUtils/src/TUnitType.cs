namespace ServiceCommonUtils {
    /// <summary>
    /// Unit of variable
    /// </summary>
    public enum TUnitType : uint {
        /// <summary>
        /// Stored as uint; any value other than these three is still legal in the enum and must be
        /// handled by callers.
        /// </summary>
        NONE = 0, /* no unit string defined */
        CONSTANT = 1, /* constant unit string value */
        PARREF = 2, /* parameter reference to alternative unit */
    }
}
