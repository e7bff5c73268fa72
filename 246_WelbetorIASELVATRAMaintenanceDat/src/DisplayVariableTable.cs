/*
 * Holds the display labels of device identity fields as string constants, each the literal text
 * shown for one variable.
 */
namespace Welbetor.IA.SELVATRA.Maintenance.Datatypes
{
    public static class DisplayVariableTable
    {
        public const string Tag = "Tag";
        public const string LongTag = "Long tag";
        public const string MScode = "MS code";
        public const string Stylecode = "Style code";
        public const string TransmitterStylecode = "TransmitterStyle code";
        public const string TransmitterMScode = "Transmitter MS code";
        public const string SerialNo = "Serial No.";
        public const string TransmitterSerialNo = "Transmitter Serial No.";
        /// <summary>
        /// The constant's name and its text differ: Integral_or_Remote yields "Model type".
        /// </summary>
        public const string Integral_or_Remote = "Model type";
        public const string TLA = "TLA";
    }
}
