namespace Welbetor.IA.Rcct.Common.DataTypes
{
    /// <summary>
    /// Holds the application constants
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Device model string constant.
        /// </summary>
        public const string ROTA3 = "ROTAMASS3";

        /// <summary>
        /// Device model string constant.
        /// </summary>
        public const string ROTA4 = "ROTAMASS4";

        /// <summary>
        /// Device type ids.
        /// </summary>
        public const string ROTA3_ID = "0x0042";

        /// <summary>
        /// Device type ids.
        /// </summary>
        public const string ROTA4_ID = "0x3760";

        /// <summary>
        /// Device revisions.
        /// </summary>
        public static readonly string RCCT3 = "RCCT3";

        /// <summary>
        /// Device revisions.
        /// </summary>
        public static readonly string RCCT4 = "RCCT4";

        /// <summary>
        /// Service keycode.
        /// </summary>
        public const string SERVICE_KEYCODE_DD_VAR = "PROTECTION_key_code";

        /// <summary>
        /// Chunk size.
        /// </summary>
        public const int SENSOR_PARAMS_CHUNK_SIZE = 10;

        /// <summary>
        /// Chunk size.
        /// </summary>
        public const int USER_PARAMS_CHUNK_SIZE = 90;

        /// <summary>
        /// Sevice keycode 1
        /// </summary>
        public const int SERVICE_KEYCODE_1 = 21325;

        /// <summary>
        /// Sevice keycode 2
        /// </summary>
        public const int SERVICE_KEYCODE_2 = 17997;
    }
}
