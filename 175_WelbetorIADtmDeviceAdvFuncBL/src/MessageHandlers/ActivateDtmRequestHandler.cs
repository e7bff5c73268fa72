/*
 * Answers an activate request by checking its license key against the product code and major
 * version that a subclass supplies. ProcessDtmMessage passes the key to Validate. Validate needs
 * ParseProductInfo to split the key into a code and a version, then compares those through
 * ValidateProductCode and ValidateProductVersion. Any exception in those steps makes the answer
 * false.
 */
namespace Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers
{
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;
    using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Message;

    public abstract class ActivateDtmRequestHandler : AdvFuncMessageRequestHandler
    {
        #region - Constructor-

        public ActivateDtmRequestHandler(IFunctionComponentAdaptor parameterAccessor)
        {
            this.ParameterAccessor = parameterAccessor;
        }

        #endregion

        #region - properties -
        /// <summary>
        /// Gets or sets DtmParameterAccessor instance.
        /// </summary>
        public IFunctionComponentAdaptor ParameterAccessor { get; private set; }
        #endregion

        #region - Implements AdvFuncMessageRequestHandler -
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // A request of any other type yields null rather than a response.
            var message = requestMessage as ActivateRequestMessage;
            if (message != null)
            {
                return new ActivateResponseMessage(Validate(message.LicenseKey));
            }

            return null;
        }

        /// <summary>
        /// Returns true only when the key is non-empty, parses, and both its code and major version
        /// match; every other path, including a thrown exception, leaves false.
        /// </summary>
        private bool Validate(string licensekey)
        {
            bool result = false;

            if (!string.IsNullOrEmpty(licensekey))
            {
                try
                {
                    string code;
                    long version;

                    // Returns the code and version to the argument with keylicense.
                    // code:        the product code (3 alphabets)
                    // version:     the major version

                    if (ParseProductInfo(licensekey, out code, out version))
                    {
                        // Check whether GetProductCode/GetProductVersion result is equal to code/version.
                        if (ValidateProductCode(code) && ValidateProductVersion(version))
                        {
                            result = true;
                        }
                    }
                }
                catch (System.Exception)
                {

                }
            }

            return result;
        }

        protected abstract bool ParseProductInfo(string licenseKey, out string code, out long version);

        protected virtual bool ValidateProductCode(string productCode)
        {
            if (string.IsNullOrEmpty(productCode))
            {
                return false;
            }

            // The comparison is ordinal and case-sensitive, so "abc" does not match "ABC".
            return productCode.Equals(this.GetProductCode());
        }

        protected abstract string GetProductCode();

        protected virtual bool ValidateProductVersion(long major)
        {
            System.Version tempVersion = new System.Version(this.GetProductVersion());

            if (tempVersion.Major == major)
            {
                return true;
            }

            return false;
        }

        protected abstract string GetProductVersion();

        #endregion
    }
}
