/*
 * Status levels ordered by severity, plus Unknown for no value yet.
 */
namespace QualeNor.DeviceStatus
{
    public enum Status
    {
        Unknown = -1,
        None = 0,
        Warn = 1,
        Error = 2,
    }
}
