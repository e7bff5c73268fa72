/*
 * Reads and writes a license string and reads a version string under a LocalMachine registry key
 * whose path each subclass supplies through SubKey.
 */
using Microsoft.Win32;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Utility
{
    public abstract class LicenseKeyAccess
    {
        private const string LICENSE_KEY_NAME = "license";
        private const string VERSION_KEY_NAME = "version";

        private RegistryKey registryKey = null;

        public abstract string SubKey { get; }

        private RegistryKey CheckRegistry()
        {
            // OpenSubKey without a writable flag opens the key read-only; a missing key is created
            // with an empty license value so later reads find it.
            this.registryKey = Registry.LocalMachine.OpenSubKey(this.SubKey);
            if (registryKey == null)
            {
                registryKey = Registry.LocalMachine.CreateSubKey(this.SubKey);
                registryKey.SetValue(LICENSE_KEY_NAME, string.Empty);
            }

            return this.registryKey;
        }

        #region Mehtods
        public string RetrieveLicense()
        {
            CheckRegistry();

            if (registryKey != null)
            {
                return (string)this.registryKey.GetValue(LICENSE_KEY_NAME);
            }

            return string.Empty;
        }

        public string RetrieveVersion()
        {
            CheckRegistry();

            if (registryKey != null)
            {
                // GetValue returns null when the value name is absent.
                return (string)registryKey.GetValue(VERSION_KEY_NAME);
            }

            return string.Empty;
        }

        public void WriteLicenseKey(string licenseKey)
        {
            // CreateSubKey opens the key writable, creating it if needed, so the write works
            // whether or not a read came first.
            RegistryKey rk = Registry.LocalMachine.CreateSubKey(this.SubKey);
            rk.SetValue(LICENSE_KEY_NAME, licenseKey);
        }
        #endregion
    }
}
