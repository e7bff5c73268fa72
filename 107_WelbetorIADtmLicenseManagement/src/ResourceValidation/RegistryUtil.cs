/*
 * Reads install versions and the license key from a FlowNavigator key under HKEY_LOCAL_MACHINE,
 * and writes the license back there. The shared INSTANCE opens the root key and its Calculation,
 * Gui and MVTL subkeys once, in the private constructor. A subkey that is missing at that point
 * stays null, and each getter returns an empty string for it. RegistryVersionValidation checks
 * IsAllRegistryExist before reading versions, and KcdHandler reads and writes the license.
 */
using Microsoft.Win32;
using System.IO;

namespace Welbetor.IA.Dtm.LicenseManagement.ResourceValidation
{
    public class RegistryUtil
    {
        /// <summary>
        /// Created when the class is first used, so keys absent at that moment stay null for the
        /// rest of the process, even if they are installed later.
        /// </summary>
        public static readonly RegistryUtil INSTANCE = new RegistryUtil();

        private const string VERSION_KEY_NAME = "version";
        private const string SUPPORTED_CALC_VERSION_KEY = "supportedCalcVersion";
        private const string SUPPORTED_MVTL_VERSION_KEY = "supportedMVTLVersion";
        private const string LICENSE_KEY_NAME = "license";
        private const string SUB_KEY = @"SOFTWARE\WELBETOR\FlowNavigator\";

        private RegistryKey calcRegistryKey;
        private RegistryKey guiRegistryKey;
        private RegistryKey mvtlRegistryKey;
        private RegistryKey fcwRegistryKey;

        private RegistryUtil()
        {
            // OpenSubKey without a writable flag opens the key read-only and returns null for an
            // absent key.
            calcRegistryKey = Registry.LocalMachine.OpenSubKey(Path.Combine(SUB_KEY, @"Calculation"));
            guiRegistryKey = Registry.LocalMachine.OpenSubKey(Path.Combine(SUB_KEY, @"Gui"));
            mvtlRegistryKey = Registry.LocalMachine.OpenSubKey(Path.Combine(SUB_KEY, @"MVTL"));
            fcwRegistryKey = Registry.LocalMachine.OpenSubKey(SUB_KEY);
        }

        public bool IsAllRegistryExist()
        {
            if (calcRegistryKey == null || guiRegistryKey == null || mvtlRegistryKey == null || fcwRegistryKey == null)
            {
                return false;
            }
            else
            {
                return true; 
            }
        }

        public string RetrieveCalculationVersion()
        {
            if (calcRegistryKey != null)
            {
                // A value missing under an existing key yields null rather than an empty string,
                // and a value that is not a string makes the cast throw.
                return (string)calcRegistryKey.GetValue(VERSION_KEY_NAME);
            }

            return string.Empty;
        }

        public string RetrieveGuiVersion()
        {
            if (guiRegistryKey != null)
            {
                return (string)guiRegistryKey.GetValue(VERSION_KEY_NAME);
            }

            return string.Empty;
        }

        public string RetrieveMvtlVersion()
        {
            if (mvtlRegistryKey != null)
            {
                return (string)mvtlRegistryKey.GetValue(VERSION_KEY_NAME);
            }

            return string.Empty;
        }

        public string RetrieveFcwVersion()
        {
            if (fcwRegistryKey != null)
            {
                return (string)fcwRegistryKey.GetValue(VERSION_KEY_NAME);
            }

            return string.Empty;
        }

        public string RetrieveFcwLicense()
        {
            if (fcwRegistryKey != null)
            {
                return (string)fcwRegistryKey.GetValue(LICENSE_KEY_NAME);
            }

            return string.Empty;
        }

        public string RetrieveSupportedCalcVersion()
        {
            if (fcwRegistryKey != null)
            {
                return (string)fcwRegistryKey.GetValue(SUPPORTED_CALC_VERSION_KEY);
            }

            return string.Empty;
        }

        public string RetrieveSupportedMvtlVersion()
        {
            if (fcwRegistryKey != null)
            {
                return (string)fcwRegistryKey.GetValue(SUPPORTED_MVTL_VERSION_KEY);
            }

            return string.Empty;
        }

        public void WriteFcwLicenseKey(string licenseKey)
        {
            // CreateSubKey opens the key for writing and creates it if absent, which needs write
            // access to HKEY_LOCAL_MACHINE; without that access, an UnauthorizedAccessException
            // propagates to the caller.
            RegistryKey subRegistryKey = Registry.LocalMachine.CreateSubKey(SUB_KEY);
            subRegistryKey.SetValue(LICENSE_KEY_NAME, licenseKey);
        }
    }
}
