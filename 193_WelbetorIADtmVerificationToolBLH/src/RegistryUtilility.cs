/*
 * Specializes LicenseKeyAccess by supplying a fixed registry subkey path through the SubKey
 * override.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;

namespace Welbetor.IA.Dtm.VerificationTool.BL.HART
{
    public class RegistryUtilility:LicenseKeyAccess
    {
        private string subKey = "SOFTWARE\\WELBETOR\\VerificationTool\\";
        override public string SubKey
        {
            get { return subKey; }
        }
    }
}
