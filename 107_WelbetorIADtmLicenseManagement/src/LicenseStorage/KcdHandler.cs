using System;
using Welbetor.IA.License.DataTypes;
using Welbetor.IA.License.Management;
using Welbetor.IA.License.Management.Info;
using Welbetor.IA.License.Management.Results;
using Welbetor.IA.Dtm.LicenseManagement.ResourceValidation;

namespace Welbetor.IA.Dtm.LicenseManagement.LicenseStorage
{
    /// <summary>
    /// Reads, validates and stores the product license key in the registry.
    /// </summary>
    public static class KcdHandler
    {
        private const string FCW_PRODUCT_NO = "21";

        /// <summary>
        /// Catches all exceptions; returns false if there is an error during reading & validating, otherwise true.
        /// </summary>
        public static bool ReadAndValidate()
        {
            try
            {
                // in case sw isn't reinstalled then there would be stale key saved in registry during validation
                if (string.IsNullOrEmpty(RegistryUtil.INSTANCE.RetrieveFcwLicense()))
                {
                    return false;
                }

                // Reads the registry again rather than reusing the value checked above.
                return Validate(RegistryUtil.INSTANCE.RetrieveFcwLicense());
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// No exception handling; need admin mode to create/delete registry.
        /// </summary>
        /// <param name="licenseKey"></param>
        public static void Write(string licenseKey)
        {
            // Exceptions reach the caller, which turns UnauthorizedAccessException into the
            // administrator-mode message.
            RegistryUtil.INSTANCE.WriteFcwLicenseKey(licenseKey);
        }

        /// <summary>
        /// Catches all exception; Validation is not done here, but in lower level code
        /// </summary>
        /// <param name="key">License Number</param>
        /// <returns>Whether key is valid or not</returns>
        public static bool Validate(string key)
        {
            // An empty key, a non-key-based result, a non-OK code or any exception all leave this
            // false.
            bool result = false;
            if (!string.IsNullOrEmpty(key))
            {
                try
                {
                    // Instantiates main license validator
                    LicenseManager licManager = new LicenseManager(new LicenseHandlerCreator());
                    LicenseResult licResult = licManager.Validate(new KeyBasedLicenseInfo(key));

                    // for FCW, we only validates against the KCD license and checks against Major version policy.
                    KeyBasedLicenseResult kbResult = licResult as KeyBasedLicenseResult;
                    if (kbResult != null && kbResult.Result.Equals(KeyBasedLicenseResult.ResultCode.SUCCEED))
                    {
                        // The key must be for this product number and for the installed major
                        // version.
                        if (validateProductNo(kbResult.ResultInfo.Product1) && validateProdutVersion(kbResult.ResultInfo.Ver) )
                        {
                            result = true;
                        }
                    }

                }
                catch
                {
                }
            }

            return result;
        }

        private static bool validateProductNo (string productNo)
        {
            if (string.IsNullOrEmpty(productNo))
            {
                return false;
            }

            // Exact ordinal string match against the product number.
            return productNo.Equals(FCW_PRODUCT_NO);
        }

        private static bool validateProdutVersion(long major)
        {
            // A missing or unparsable version throws here; Validate catches it and returns false.
            Version currentFcwVersion = new Version(RegistryUtil.INSTANCE.RetrieveFcwVersion());

            // Only the major part counts, so a key issued for major 2 fits every 2.x install.
            if (currentFcwVersion.Major == major)
            {
                return true;
            }

            return false;
        }
    }
}
