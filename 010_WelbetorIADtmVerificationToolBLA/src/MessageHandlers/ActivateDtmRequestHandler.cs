/*
 * Handles a DTM activation request by checking the license key it carries and answering with a
 * response that holds only a success flag. ProcessDtmMessage passes the key to Validate, which
 * asks a new LicenseManager to validate it. A key passes only if four things hold: the result
 * reports success, its product code equals the one obtained by validating the class's own fixed
 * key, and its version number equals the major part of the version read back through
 * RegistryUtilility. Any exception raised during these checks is written to the trace log and
 * counts as a failed activation.
 */
namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.MessageHandlers
{
    using System;

    using Welbetor.IA.AdvanceFunction.UI.DataTypes;
    using Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART;
    using Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Simulator;
    using Welbetor.IA.License.DataTypes;
    using Welbetor.IA.License.Management;
    using Welbetor.IA.License.Management.Info;
    using Welbetor.IA.License.Management.Results;
    using Welbetor.IA.VerificationTool.Datatypes;
    using Welbetor.IA.VerificationTool.Datatypes.Messages;
    using Welbetor.IA.VerificationTool.Datatypes.TraceLog;

    internal class ActivateDtmRequestHandler : VerificationToolRequestHandler
    {
        /// <summary>
        /// Fixed key that GetProductCode validates to learn this DTM's own product code, which
        /// client keys are then compared against.
        /// </summary>
        private const string AXGLicenseKey = "<LICENSE-KEY>";

        /// <summary>
        /// Gets common handler object.
        /// </summary>
        public HartVerificationToolDtmFunction VerificationToolDtmFunction { get; private set; }

        /// <summary>
        /// Initializes a new instance of request handler.
        /// </summary>
        /// <param name="verificationToolDtmFunction">
        /// An Input devices verification tool DTM function.
        /// </param>
        public ActivateDtmRequestHandler(HartVerificationToolDtmFunction verificationToolDtmFunction)
        {
            this.VerificationToolDtmFunction = verificationToolDtmFunction;
        }

        /// <summary>
        /// Returns null for any request that is not an ActivateDtmRequestMessage, so a caller can
        /// tell "not my message" apart from a failed activation, which still yields a response.
        /// </summary>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            ActivateDtmRequestMessage activateDtmMessage = requestMessage as ActivateDtmRequestMessage;
            if (activateDtmMessage != null)
            {
                bool isSuccessful = false;
                if (!DtmFunctionSimulator.Instance.IsSimulateMode)
                {
                    isSuccessful = this.Validate(activateDtmMessage.LicenseKey);
                }
                else
                {
                    isSuccessful = this.Validate(activateDtmMessage.LicenseKey);
                }

                ActivateDtmResponseMessage activateDtmResponseMessage = new ActivateDtmResponseMessage(isSuccessful);
                return activateDtmResponseMessage;
            }

            return null;
        }

        /// <summary>
        /// A null or empty key returns false at once without creating a LicenseManager.
        /// </summary>
        private bool Validate(string licensekey)
        {
            bool isSuccessful = false;
            if (!string.IsNullOrEmpty(licensekey))
            {
                try
                {
                    LicenseManager licenseManager = new LicenseManager(new LicenseHandlerCreator());
                    var result = licenseManager.Validate(new KeyBasedLicenseInfo(licensekey));
                    // A direct cast, so a result of another type throws InvalidCastException,
                    // which the catch below turns into a false result.
                    var keyResult = (KeyBasedLicenseResult)result;

                    // Validate key: Key must be valid and matches product code & version 
                    if (keyResult != null
                        && keyResult.Result.Equals(KeyBasedLicenseResult.ResultCode.SUCCEED)
                        && this.validateProductCode(keyResult.ResultInfo.Product1) 
                        && this.validateProductVersion(keyResult.ResultInfo.Ver))
                    {
                        isSuccessful = true;
                    }
                }
                catch(Exception ex)
                {
                    // Only logs; isSuccessful is still false here, so the caller gets a failed
                    // activation rather than an exception.
                    TraceLog.Instance.Write(string.Format("Validate licensekey: {0}, {1}", ex.Message, ex.StackTrace));
                }
            }

            return isSuccessful;
        }

        /// <summary>
        /// Validates the fixed key on every call, with no try of its own; it is only reached from
        /// inside Validate's try block, so a failure here ends as a false result there.
        /// </summary>
        private string GetProductCode()
        {
            // the internal license is use to active DTM to get DTM productcode and version
            LicenseManager licenseManager = new LicenseManager(new LicenseHandlerCreator());
            var licenseResult = licenseManager.Validate(new KeyBasedLicenseInfo(AXGLicenseKey));
            KeyBasedLicenseResult result = (KeyBasedLicenseResult)licenseResult;
            return result.ResultInfo.Product1;
        }

        /// <summary>
        /// An empty product code fails before the fixed key is ever validated.
        /// </summary>
        private bool validateProductCode(string productCode)
        {
            if (string.IsNullOrEmpty(productCode))
            {
                return false;
            }

            return productCode.Equals(this.GetProductCode());
        }

        private bool validateProductVersion(long major)
        {
            RegistryUtilility.WriteAXGAXWVersion("1.0.0.0");

            Version productVersion = new Version(RegistryUtilility.RetrieveAXGAXWVersion());
            if (productVersion.Major == major)
            {
                return true;
            }

            return false;
        }
    }
}
