namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// Item ids (RcctConfigParametersInfo.ItemId) of the configuration parameters that the
    /// backup and download handlers look up by name, and the selector used to read them.
    /// </summary>
    public static class RcctConstantValues
    {
        /// <summary>Selector (index) of a plain device variable read.</summary>
        public const uint DEFAULT_SELECTOR = 0;

        /// <summary>Sensor type / I/O configuration (sensor parameter 50, user parameter 50).</summary>
        public const int SENSORTYPE = 50;

        /// <summary>User parameter whose device variable gives the I/O type.</summary>
        public const int IOTYPE_DDVARIABLE = 50;

        /// <summary>SI unit option stored in the backup.</summary>
        public const int SIUNIT = 650;

        /// <summary>User parameter whose device variable gives the SI unit option (the common variable 653).</summary>
        public const int SIUNIT_DDVARIABLE = 653;

        public const int FIRMWAREREVISION = 905;
        public const int HARDWAREREVISION = 906;

        /// <summary>Analog output 1 and 2 selections.</summary>
        public const int BLOCK1OUTPUT = 526;
        public const int BLOCK2OUTPUT = 536;

        /// <summary>Function types of analog function blocks 1 and 2, and the function block visibility word.</summary>
        public const int BLOCK1TYPE = 1201;
        public const int BLOCK2TYPE = 1202;
        public const int FUNCBLOCKVISIBILITY1 = 1203;
    }
}
