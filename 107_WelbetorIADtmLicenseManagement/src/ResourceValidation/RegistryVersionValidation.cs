/*
 * Decides whether the installed calculation and MVTL components match the versions that the main
 * FlowNavigator entry declares as supported, and returns a validity flag plus a resource error
 * text. Missing keys, unparsable versions and mismatches each give a distinct message.
 */
using System;
using Welbetor.IA.Dtm.LicenseManagement.Properties;

namespace Welbetor.IA.Dtm.LicenseManagement.ResourceValidation
{
    public static class RegistryVersionValidation
    {
        public static Result HasUpdatedVersion()
        {
            // The result starts invalid, so every path except a full match reports false.
            Result result = new Result() {IsValid = false, Error = string.Empty };
            if (!RegistryUtil.INSTANCE.IsAllRegistryExist())
            {
                result.Error = Resources.Error_MissingRegistryKey;
            }
            else
            {
                try
                {
                    // Version's constructor throws on null, empty or malformed text, which the
                    // catch below turns into Error_InvalidRegistryValue. The fcw and gui versions
                    // are parsed but never compared, so only their format matters.
                    Version fcwVersion = new Version(RegistryUtil.INSTANCE.RetrieveFcwVersion());

                    Version calcVersion = new Version(RegistryUtil.INSTANCE.RetrieveCalculationVersion());
                    Version guiVersion = new Version(RegistryUtil.INSTANCE.RetrieveGuiVersion());
                    Version mvtlVersion = new Version(RegistryUtil.INSTANCE.RetrieveMvtlVersion());

                    Version supportedCalcVersion = new Version(RegistryUtil.INSTANCE.RetrieveSupportedCalcVersion());
                    Version supportedMvtlVersion = new Version(RegistryUtil.INSTANCE.RetrieveSupportedMvtlVersion());

                    // our flow navigator (fcw) components have major & minor matching requirements; 
                    bool hasMajorMatch = (supportedCalcVersion.Major == calcVersion.Major) && (supportedMvtlVersion.Major == mvtlVersion.Major);
                    // Build and revision are ignored: supported 2.1 against installed 2.1.7
                    // passes, but 2.2 does not. Both calc and MVTL must match.
                    bool hasMinorMatch = (supportedCalcVersion.Minor == calcVersion.Minor) && (supportedMvtlVersion.Minor == mvtlVersion.Minor);

                    if (hasMajorMatch && hasMinorMatch)
                    {
                        result.IsValid = true;
                    }
                    else
                    {
                        result.Error = Resources.Error_RegistryVersionMismatch;
                    }
                }
                catch
                {
                    result.Error = Resources.Error_InvalidRegistryValue;
                }
            }

            return result;
        }

        public struct Result
        {
            public bool IsValid { get; set; }
            public string Error { get; set; }
        }
    }
}
