/*
 * Byte-sized variable kind; the last member takes the implicit value 2.
 */
namespace QualeNor.DeviceStatus.Model.FF
{
    /// <summary>
    /// VARIABLETYPE_DEFAULT
    /// VARIABLETYPE_ENUMERATION
    /// VARIABLETYPE_BITENUMERATION
    /// </summary>
    public enum TVariableType : byte
    {
        VARIABLETYPE_DEFAULT = 0,
        VARIABLETYPE_ENUMERATION = 1,
        VARIABLETYPE_BITENUMERATION
    }
}
