/*
 * Supplies product data to the base activate handler by validating a license key through the
 * license management library. GetProductCode and ParseProductInfo both go through GetLicenseData,
 * which builds a new LicenseManager and runs a fresh validation on every call, so no result is
 * cached. ParseProductInfo reports success only when the validation result code is SUCCEED.
 * GetProductCode reads Product1 straight from the result of validating the stored key. The product
 * version is a fixed string that does not depend on the license.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART.MessageHandlers
{
    using System;
    using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
    using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
    using Welbetor.IA.License.Management.Results;
    using Welbetor.IA.License.Management.Info;
    using Welbetor.IA.License.Management;

    /// <summary>
    /// Activate DTM request handler.
    /// </summary>
    public class HartActivateDtmRequestHandler : Dtm.Device.AdvFunc.BL.MessageHandlers.ActivateDtmRequestHandler
    {
        /// <summary>
        /// component adapter
        /// </summary>
        private HartParameterAccessor parameterAccessor;

        /// <summary>
        /// member to store the licensekey.
        /// </summary>
        private string licenseKey;

        /// <summary>
        /// Registry helper handed in by the manager and kept for the life of the handler.
        /// </summary>
        private RegistryUtilility registryUtilility;

        /// <summary>
        /// Initializes a new instance of the HartActivateDtmRequestHandler class
        /// </summary>
        /// <param name="componentAdaptor">component adapter</param>
        /// <param name="licenseKey">keybased licensekey</param>
        /// <param name="registryUtilility">registry utilility </param>
        public HartActivateDtmRequestHandler(IFunctionComponentAdaptor componentAdaptor, string licenseKey, RegistryUtilility registryUtilility)
            : base(componentAdaptor)
        {
            // A direct cast, so an adaptor that is not a HartParameterAccessor throws
            // InvalidCastException here and the handler is never built.
            this.parameterAccessor = (HartParameterAccessor)componentAdaptor;
            this.licenseKey = licenseKey;
            this.registryUtilility = registryUtilility;
        }

        /// <summary>
        /// parsing the licensekey and return product code.
        /// </summary>
        /// <returns>product code</returns>
        protected override string GetProductCode()
        {
            // Validates the key stored at construction, not a key passed by the caller.
            return GetLicenseData(this.licenseKey).ResultInfo.Product1;
        }

        /// <summary>
        /// return the product version.
        /// </summary>
        /// <returns>product version</returns>
        protected override string GetProductVersion()
        {
             // The same value is returned whatever the license holds.
             return "1.0.0.0";
        }

        /// <summary>
        /// Parses a caller-supplied key rather than the stored one; on any failure the outputs stay
        /// at an empty code and version -1.
        /// </summary>
        protected override bool ParseProductInfo(string licenseKey, out string code, out long version)
        {
            bool result = false;

            code = string.Empty;
            version = -1;
            
            // A C# reference cast of null gives null, so a null validation result ends up here and
            // is filtered out by the check below.
            KeyBasedLicenseResult keyBasedLicenseResult = GetLicenseData(licenseKey); 
            
            if (null != keyBasedLicenseResult)
            {
                // A result that exists but is not SUCCEED leaves result false and the default
                // outputs in place.
                if (keyBasedLicenseResult.Result.Equals(KeyBasedLicenseResult.ResultCode.SUCCEED))
                {
                    code = keyBasedLicenseResult.ResultInfo.Product1;
                    // Ver is the numeric version from the license, unlike the fixed string
                    // GetProductVersion returns.
                    version = keyBasedLicenseResult.ResultInfo.Ver;
                    result = true;
                }
            }

            return result;
        }
        
        private static KeyBasedLicenseResult GetLicenseData(string licenseKey)
        {
            var licenseManager = new LicenseManager(new LicenseHandlerCreator());

            // Validate returns a general result, which is cast to the key-based type, so a
            // non-null result of another type throws InvalidCastException.
            KeyBasedLicenseResult keyBasedlicenseresult = (KeyBasedLicenseResult)licenseManager.Validate(new KeyBasedLicenseInfo(licenseKey));

            return keyBasedlicenseresult;
        }
    }


}
