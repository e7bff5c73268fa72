/*
 * Reads and writes two string values, license and version, under the SUB_KEY path in
 * HKEY_LOCAL_MACHINE. Reads go through one cached key that CheckRegistry opens or creates. Each
 * write opens its own writable handle with CreateSubKey.
 */
using Microsoft.Win32;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    public static class RegistryUtilility
    {
        #region const

        private const string LICENSE_KEY_NAME = "license";
        private const string VERSION_KEY_NAME = "version";

        private const string SUB_KEY = @"SOFTWARE\WELBETOR\AXGAXW\";

        #endregion

        #region private Member

        private static RegistryKey axgaxwRegistryKey;
        #endregion
        #region private function

        /// <summary>
        /// OpenSubKey with one argument opens the key read-only and returns null when the key is
        /// missing. In that case the key is created and its license value is seeded with an empty
        /// string. The handle is cached for later calls.
        /// </summary>
        private static RegistryKey CheckRegistry()
        {
            if (axgaxwRegistryKey == null)
            {

                axgaxwRegistryKey = Registry.LocalMachine.OpenSubKey(SUB_KEY);
                if(axgaxwRegistryKey==null)
                {
                    axgaxwRegistryKey = Registry.LocalMachine.CreateSubKey(SUB_KEY);
                    axgaxwRegistryKey.SetValue(LICENSE_KEY_NAME, string.Empty);
                }
                
            }

            return axgaxwRegistryKey;

        }
        #endregion


        #region public function
        public static string  RetrieveAXGAXWLicense()
        {
            CheckRegistry();

            if (axgaxwRegistryKey != null)
            {
              return  (string)axgaxwRegistryKey.GetValue(LICENSE_KEY_NAME);
            }

            return string.Empty;
        }

        public static string RetrieveAXGAXWVersion()
        {
            CheckRegistry();

            if (axgaxwRegistryKey != null)
            {
                // GetValue returns null for an absent value. On a key just seeded by CheckRegistry
                // this therefore returns null, while the license read returns an empty string.
                return (string)axgaxwRegistryKey.GetValue(VERSION_KEY_NAME);
            }

            return string.Empty;
        }

        public static void WriteAXGAXWLicenseKey(string licenseKey)
        {
            // This local handle shadows the cached field, which is neither replaced nor used for
            // the write.
            RegistryKey axgaxwRegistryKey = Registry.LocalMachine.CreateSubKey(SUB_KEY);
            axgaxwRegistryKey.SetValue(LICENSE_KEY_NAME, licenseKey);

        }

        public static void WriteAXGAXWVersion(string version)
        {
            RegistryKey axgaxwRegistryKey = Registry.LocalMachine.CreateSubKey(SUB_KEY);
            axgaxwRegistryKey.SetValue(VERSION_KEY_NAME, version);

        }
        #endregion

    }

}
