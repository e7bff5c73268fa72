using Microsoft.Win32;

namespace Welbetor.IA.Rcct.Common.Util
{
    /// <summary>
    /// Reads and writes the RCCT verification licence and version strings under one key in the
    /// local machine registry hive. It only stores what the user entered; the device checks it.
    /// </summary>
    public static class RegistryUtilility
    {
        private const string LICENSE_KEY_NAME = "license";
        private const string VERSION_KEY_NAME = "version";

        private const string SUB_KEY = @"SOFTWARE\WELBETOR\RCCT\";

        /// <summary>
        /// The stored licence; empty when the key is missing, null when the key has no licence
        /// value.
        /// </summary>
        public static string RetrieveRcctLicense()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SUB_KEY))
            {
                if (key != null)
                {
                    return (string)key.GetValue(LICENSE_KEY_NAME);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The stored version; empty when the key is missing, null when the key has no version
        /// value.
        /// </summary>
        public static string RetrieveRcctVersion()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SUB_KEY))
            {
                if (key != null)
                {
                    return (string)key.GetValue(VERSION_KEY_NAME);
                }
            }

            return string.Empty;
        }

        public static void WriteRcctLicenseKey(string licenseKey)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SUB_KEY))
            {
                key.SetValue(LICENSE_KEY_NAME, licenseKey);
            }
        }

        public static void WriteRcctVersion(string version)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SUB_KEY))
            {
                key.SetValue(VERSION_KEY_NAME, version);
            }
        }
    }
}
