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
        Special = 253,
        /// <summary>
        /// States the device DTM reports from the code of HART command 15, and the state without
        /// a device connection; off, on and unknown are second names of the states above.
        /// </summary>
        WP_OFF = NotWriteProtected,
        WP_ON = WriteProtected,
        WP_UNKNOWN = Unknown,
        WP_HARDWARE_LOCK = 254,
        WP_UPDATING = 255,
        WP_NOT_SUPPORTED = 256,
        NoConnection = 257
    }
}
