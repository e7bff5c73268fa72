namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART
{
    /// <summary>
    /// Parameters' name's stand list.
    /// </summary>
    public class DeviceParameterNames
    {
        /// <summary>
        /// The parameter name of device type.
        /// </summary>
        public const string DeviceType = "DeviceType";
        /// <summary>
        /// The parameter name of device ID.
        /// </summary>
        public const string DeviceID = "DeviceID";
        /// <summary>
        /// The parameter name of device revision.
        /// </summary>
        public const string DevRev = "DevRev";
        /// <summary>
        /// The parameter name of write protect code.
        /// </summary>
        public const string WriteProtectCode = "Write protect code";
        /// <summary>
        /// The parameter name of enable write.
        /// </summary>
        public const string EnableWrite = "Enable write";
        /// <summary>
        /// The parameter name of user roles.
        /// </summary>
        public const string UserRole = "User role";
        /// <summary>
        /// The parameter name of service mode.
        /// </summary>
        public const string Service_Mode = "Service Mode";
    }
}
