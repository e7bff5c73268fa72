/*
 * Gives the LicenseKeyAccess base class this tool's registry subkey path by overriding SubKey.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART {
  public class RegistryUtilility : LicenseKeyAccess {
    private string subKey = @"SOFTWARE\WELBETOR\VerificationTool\";
    public override string SubKey { get { return (subKey); } }
  }
}
