namespace Fdt.Dtm.Infrastructure.DataTypes
{
    /// <summary>
    /// Write protection state of the device.
    /// </summary>
    public enum WriteProtectEnum
    {
        /// <summary>
        /// Only 0 and 1 are real protection states. The values from 250 to 253 mark that the state
        /// is not available.
        /// </summary>
        NotWriteProtected = 0,
        WriteProtected = 1,
        NotUsed = 250,
        None = 251,
        Unknown = 252,
        Special = 253
    }
}
