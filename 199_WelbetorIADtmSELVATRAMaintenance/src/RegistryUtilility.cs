/*
 * Supplies the registry subkey path to the LicenseKeyAccess base class. The message handler
 * manager passes an instance of this class to the activation handler.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART
{
    /// <summary>
    /// レジストリアクセス設定
    /// </summary>
    public class RegistryUtilility : LicenseKeyAccess
    {
        private string subKey = @"SOFTWARE\WELBETOR\VerificationTool";
        /// <summary>
        /// サブキー名
        /// </summary>
        public override string SubKey
        {
            get { return subKey; }
        }
    }
}
