/*
 * Holds the fixed text markers for an export: a leading comment line, then one bracketed header
 * that opens the device information section and one that opens the condensed status data section.
 */
namespace CondensedStatus.Infrastructure
{
    public static class Constants
    {
        /// <summary>
        /// エクスポートするデータの先頭行文字列
        /// </summary>
        public static readonly string ExportDataHeader = "// Condensed Status Export Data";

        /// <summary>
        /// DeviceInformation部のヘッダー文字列
        /// </summary>
        public static readonly string ExportDeviceInformationDataHeader = "[Device Information]";

        /// <summary>
        /// CondensedStatus部のヘッダー文字列
        /// </summary>
        public static readonly string ExportCondensedStatusDataHeader = "[Condensed Status Data]";
    }
}
