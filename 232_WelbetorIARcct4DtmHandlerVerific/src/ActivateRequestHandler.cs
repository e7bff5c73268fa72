/*
 * Answers an activation request in a chain of DTM request handlers. Any other message type is
 * passed to the successor. For an activation message, the license key is stored in a field and
 * checked in two stages before a true or false response is built. ValidateKey and Validate both
 * read that field, so they must run after ProcessDtmMessage assigns it. Validate asks a
 * LicenseManager to check the key, then requires the license's product to equal ProductCode and
 * its major version to equal the installed version read from the registry.
 */
using System;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.License.DataTypes;
using Welbetor.IA.License.Management;
using Welbetor.IA.License.Management.Info;
using Welbetor.IA.License.Management.Results;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Common.Util;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    public sealed class ActivateRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Overwritten by each incoming activation message and never cleared, so the last key
        /// processed stays on the instance.
        /// </summary>
        string licenseKey;
        /// <summary>
        /// With this empty default, validation always fails: validateProductCode needs a non-empty
        /// license product that also equals this value.
        /// </summary>
        private string productCode = "";
        public string ProductCode { get => productCode; set => productCode = value; }

        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            ActivateDtmResponseMessage resultMessage = null;

            ActivateDtmRequestMessage message = requestMessage as ActivateDtmRequestMessage;
            // When the message is another type and no successor is set, control falls through and
            // null is returned.
            if (null == message)
            {
                if (null != this.Successor)
                {                    
                    //can not handle this request message then pass this request message to next handler
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                try
                {
                    if (null != message)
                    {
                        licenseKey = message.LicenseKey;

                        // The && short-circuits, so the license manager is consulted only for a
                        // key that is non-empty and, once trimmed, only letters or digits; "AB12"
                        // reaches Validate, "AB-12" does not.
                        if (this.ValidateKey() && this.Validate())
                        {
                            resultMessage = new ActivateDtmResponseMessage(true, null);
                        }
                        else
                        {
                            resultMessage = new ActivateDtmResponseMessage(false, null);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Only exceptions raised outside Validate land here; Validate catches its own
                    // and returns false, giving a response with no error information.
                    resultMessage = new ActivateDtmResponseMessage(false, new ErrorInformation(e.Message, e.StackTrace));
                    LoggerUtility.Log(e.Message, e.StackTrace);
                }
            }
            return resultMessage;
        }

        private bool ValidateKey()
        {
            // Trimming first lets surrounding spaces pass, so " AB12 " is accepted, while the
            // untrimmed key is what Validate passes on.
            return !string.IsNullOrEmpty(licenseKey) && licenseKey.Trim().All(char.IsLetterOrDigit);
        }

        /// <summary>
        /// Validate license key
        /// </summary>
        /// <returns>true if success else false</returns>
        private bool Validate()
        {
            var returnValue = false;
            if (!String.IsNullOrEmpty(licenseKey))
            {
                try
                {
                    LicenseManager licenseManager = new LicenseManager(new LicenseHandlerCreator());
                    var result = licenseManager.Validate(new KeyBasedLicenseInfo(this.licenseKey));
                    // A direct cast throws InvalidCastException if the result is another type; the
                    // catch below logs it and false is returned.
                    var licenseKeyResult = (KeyBasedLicenseResult)result;

                    if (licenseKeyResult != null && licenseKeyResult.Result.Equals(KeyBasedLicenseResult.ResultCode.SUCCEED)
                        && validateProductCode(licenseKeyResult.ResultInfo.Product1)
                        && validateProdutVersion(licenseKeyResult.ResultInfo.Ver)
                        )
                    {
                        returnValue = true;
                    }
                }
                catch (Exception ex)
                {
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                }
            }

            return returnValue;
        }

        private bool validateProductCode(string productCode)
        {
            if (string.IsNullOrEmpty(productCode))
            {
                return false;
            }

            // String.Equals is ordinal and case-sensitive, so "abc" does not match "ABC".
            return productCode.Equals(this.ProductCode);
        }

        private bool validateProdutVersion(long major)
        {
            // The registry string is parsed as a System.Version, so "4.2.1" gives Major 4: a
            // license with Ver 4 passes and 5 fails. A string that cannot be parsed throws, and
            // Validate turns that into false.
            Version version = new Version(RegistryUtilility.RetrieveRcctVersion());

            if (version.Major == major)
            {
                return true;
            }
            return false;
        }
    }
}
