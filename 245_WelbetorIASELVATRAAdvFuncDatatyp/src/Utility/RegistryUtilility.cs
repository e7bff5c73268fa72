/*
 * Reads and writes a license string and a version string under a key in the local machine
 * registry. Both readers first call CheckRegistry, which creates the key when it is missing. While
 * that key's license is empty, CheckRegistry copies license and version from a second key that has
 * a non-empty license. WriteToolLicenseKey skips that step and writes the license directly.
 */
using System;
using Microsoft.Win32;

namespace Welbetor.IA.SELVATRA.AdvFunc.Datatypes.Utility
{
    public static class RegistryUtilility
    {
        private const string LICENSE_KEY_NAME = "license";
        private const string VERSION_KEY_NAME = "version";

        private const string AXGAXW_SUB_KEY = @"SOFTWARE\WELBETOR\AXGAXW";
        private const string SUB_KEY = @"SOFTWARE\WELBETOR\VerificationTool";

        private static RegistryKey CheckRegistry()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(SUB_KEY);
            if (key == null)
            {
                // Create registry key
                key = Registry.LocalMachine.CreateSubKey(SUB_KEY);
                // A new key starts with an empty license, so on later calls the empty-license
                // branch below covers it if the second key gains a license.
                key.SetValue(LICENSE_KEY_NAME, string.Empty);
                if(HasAXGLicense())
                    ActivateCompatibleWithAXGAXW(AXGAXW_SUB_KEY, SUB_KEY);
            }
            else if (string.IsNullOrEmpty((string)key.GetValue(LICENSE_KEY_NAME)) && HasAXGLicense())
            {
                ActivateCompatibleWithAXGAXW(AXGAXW_SUB_KEY, SUB_KEY);
            }

            // OpenSubKey with a single argument opens the key read-only, so callers get a
            // read-only handle whichever branch ran.
            return Registry.LocalMachine.OpenSubKey(SUB_KEY);
        }

        public static string RetrieveToolLicense()
        {
            var key = CheckRegistry();
            if (key != null)
                return (string)key.GetValue(LICENSE_KEY_NAME);

            return String.Empty;
        }

        public static string RetrieveVersion()
        {
            var key = CheckRegistry();
            if (key != null)
                return (string)key.GetValue(VERSION_KEY_NAME);

            return String.Empty;
        }

        /// <summary>
        /// Save the tool license key in the registry.
        /// </summary>
        /// <param name="licenseKey">license key</param>
        public static void WriteToolLicenseKey(string licenseKey)
        {
            var key = Registry.LocalMachine.CreateSubKey(SUB_KEY);
            // CreateSubKey also opens an existing key, so this replaces the license and leaves any
            // version value as it is.
            key.SetValue(LICENSE_KEY_NAME, licenseKey);
        }

        private static bool HasAXGLicense()
        {
            bool hasAXGLicense = false;
            var AXGKey = Registry.LocalMachine.OpenSubKey(AXGAXW_SUB_KEY);
            if (AXGKey != null && !string.IsNullOrEmpty((string)AXGKey.GetValue(LICENSE_KEY_NAME)))
                hasAXGLicense = true;

            return hasAXGLicense;
        }

        private static void ActivateCompatibleWithAXGAXW(string src, string dest)
        {
            var AXGKey = Registry.LocalMachine.OpenSubKey(src);
            var key = Registry.LocalMachine.CreateSubKey(dest);

            if (AXGKey != null && key != null)
            {
                try
                {
                    // A missing source value casts to null, and SetValue then throws. The catch
                    // swallows that, so a missing version leaves the license copied without one.
                    key.SetValue(LICENSE_KEY_NAME, (string)AXGKey.GetValue(LICENSE_KEY_NAME));
                    key.SetValue(VERSION_KEY_NAME, (string)AXGKey.GetValue(VERSION_KEY_NAME));
                }
                catch (Exception)
                {
                    // Should not throw any exception
                }
            }
        }
    }
}
