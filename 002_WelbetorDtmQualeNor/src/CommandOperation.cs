namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// Operation of a device status communication entry. Used as the command of the default
    /// "__DEVICE_STATUS" entry, so READ is 0 (HART command 0, read unique identifier and status).
    /// </summary>
    public enum CommandOperation
    {
        /// <summary>
        /// Read operation
        /// </summary>
        READ = 0,

        /// <summary>
        /// Write operation
        /// </summary>
        WRITE = 1,
    }
}
