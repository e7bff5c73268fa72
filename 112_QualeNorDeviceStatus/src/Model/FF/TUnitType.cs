namespace QualeNor.DeviceStatus.Model.FF
{
    /// <summary>
    /// 0 NONE
    /// 1 CONSTANT
    /// 2 PARREF
    /// </summary>
    public enum TUnitType : uint
    {
        /// <summary>
        /// Values are fixed by their numbers; do not reorder.
        /// </summary>
        NONE = 0,
        CONSTANT,
        PARREF,
    }
}
