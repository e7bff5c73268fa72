/*
 * Supplies the license key string that the HART message handler manager passes to the activation
 * handler, which validates it to obtain product information.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART
{
    /// <summary>
    /// HART通信の保守管理DTMのライセンスキー定義
    /// </summary>
    public static class LicenseKeyDefinition
    {
        /// <summary>
        /// ライセンスキー
        /// </summary>
        public static string LicenseKey
        {
            get
            {
                string result = "LICENSE-KEY-PLACEHOLDER";
                return result;
            }
        }
    }
}
