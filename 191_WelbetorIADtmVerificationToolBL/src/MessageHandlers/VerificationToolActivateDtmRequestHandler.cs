namespace Welbetor.IA.Dtm.VerificationTool.BL.MessageHandlers
{
    using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
    using License = Welbetor.IA.License;
    using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;

    /// <summary>
    /// Verification Tool Activate Dtm Request Handler
    /// </summary>
    /// <seealso cref="Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers.ActivateDtmRequestHandler" />
    public class VerificationToolActivateDtmRequestHandler : Device.AdvFunc.BL.MessageHandlers.ActivateDtmRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationToolActivateDtmRequestHandler"/> class.
        /// </summary>
        /// <param name="parameterAccessor">The parameter accessor.</param>
        /// <param name="licenseKey">license key</param>
        /// <param name="licenseAccess">license Access</param>
        public VerificationToolActivateDtmRequestHandler(IFunctionComponentAdaptor parameterAccessor, string licenseKey, LicenseKeyAccess licenseAccess) : base(parameterAccessor)
        {
            this.LicenseKey = licenseKey;
            this.LicenseAccess = licenseAccess;
        }

        /// <summary>
        /// Gets the license key.
        /// </summary>
        /// <value>
        /// The license key.
        /// </value>
        public string LicenseKey { get; private set; }

        /// <summary>
        /// Gets the license storage.
        /// </summary>
        /// <value>
        /// The license storage.
        /// </value>
        public LicenseKeyAccess LicenseAccess { get; private set; }

        /// <summary>
        /// Parses the product information.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        /// <param name="code">The code.</param>
        /// <param name="version">The version.</param>
        /// <returns>successful parsing of product information</returns>
        protected override bool ParseProductInfo(string licenseKey, out string code, out long version)
        {
            bool bSucceeded = false;
            code = string.Empty;
            version = -1;
            // A null result or any result code other than Success leaves code empty and version at
            // -1, and the method returns false.
            var result = GetLicenseData(licenseKey);
            if (result != null)
            {
                // result code must be success.
                if (result.Result.Equals(License.Management.Results.KeyBasedLicenseResult.ResultCode.SUCCEED))
                {
                    code = result.ResultInfo.Product1;
                    // The license version is cast to long for the out parameter.
                    version = (long)result.ResultInfo.Ver;
                    bSucceeded = true;
                }
            }

            return bSucceeded;
        }

        /// <summary>
        /// Gets the license data.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        /// <returns>Validation result of the license key.</returns>
        private static License.Management.Results.KeyBasedLicenseResult GetLicenseData(string licenseKey)
        {
            License.DataTypes.LicenseInfo info = new License.Management.Info.KeyBasedLicenseInfo(licenseKey);
            var licenseManager = new License.Management.LicenseManager(new License.Management.LicenseHandlerCreator());
            // The validation result is cast through object, so a validator that returns any other
            // result type throws InvalidCastException here.
            var result = (License.Management.Results.KeyBasedLicenseResult)(object)licenseManager.Validate(info);
            return result;
        }

        /// <summary>
        /// Gets the product code.
        /// </summary>
        /// <returns>The product code as string.</returns>
        protected override string GetProductCode()
        {
            // The license is validated again on every call. A null result from GetLicenseData
            // throws here, because unlike ParseProductInfo there is no null or result-code check.
            var result = GetLicenseData(this.LicenseKey);
            return result.ResultInfo.Product1;
        }

        /// <summary>
        /// Gets the product version.
        /// </summary>
        /// <returns>The product version as string.</returns>
        protected override string GetProductVersion()
        {
            // The product version is a fixed string and is not taken from the license.
            return "1.0.0.0";
        }
    }
}
