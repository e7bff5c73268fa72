/*
 * Checks a license string through the function context's ReadWriteUtility and keeps an accepted
 * license in the registry. OnStartupCheckActivate reads the stored license and passes it to
 * CheckActivateState only when it holds non-blank text. CheckActivateState sends the request,
 * saves the license on success and then reports the boolean result to the caller's callback.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.SELVATRA.AdvFunc.Datatypes.Utility;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using System;
using System.Windows;

namespace Welbetor.IA.SELVATRA.Verification.UI.Activation
{
    public class ActivateOperationModel
    {
        #region Private Fileds
        /// <summary>
        /// Supplied by the caller and used for every request; ReadWriteUtility reads through it on
        /// each access.
        /// </summary>
        private VerificationFunctionContext functionContext;
        #endregion

        /// <summary>
        /// initializes a new instance of ActivateOperationModel
        /// </summary>
        /// <param name="functionContext"></param>
        public ActivateOperationModel(VerificationFunctionContext functionContext)
        {
            this.functionContext = functionContext;
        }

        public VerificationFunctionContext FunctionContext
        {
            get
            {
                return this.functionContext;
            }
        }

        public ReadWriteUtility ReadWriteUtility
        {
            get
            {
                return this.FunctionContext.ReadWriteUtility;
            }
        }

        /// <summary>
        /// checks the stored license at startup
        /// </summary>
        /// <param name="onActivate"></param>
        public void OnStartupCheckActivate( Action<bool> onActivate)
        {
            // A null, empty or whitespace-only stored value skips the request and reports false
            // directly.
            string toolLicense = RegistryUtilility.RetrieveToolLicense();

            //check this is valid string  
            if (!string.IsNullOrEmpty(toolLicense) && !string.IsNullOrEmpty(toolLicense.Trim()))
            {
                this.CheckActivateState(toolLicense, (bool r) =>
                {
                    // Null callbacks are allowed on both paths and are simply skipped.
                    if (onActivate != null)
                    {
                        onActivate.Invoke(r);
                    }
                });
            }
            else 
            {
                if (onActivate != null)
                {
                    onActivate.Invoke(false);
                }
            }
        }

        public void CheckActivateState(string license, Action<bool> onChecked)
        {
            // Each request carries a new Guid; the license returned in the reply is not used, only
            // the boolean result.
            ReadWriteUtility.UpdateActivateState(new ActivateRequestMessage(Guid.NewGuid(), license),
                (result, retlicense) =>
                {
                    if (result)
                    {
                        try
                        {
                            // A registry write failure is swallowed so the callback below still
                            // receives the successful result.
                            RegistryUtilility.WriteToolLicenseKey(license);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    if (onChecked != null)
                    {
                        onChecked.Invoke(result);
                    }
                });
        }
    }
}
