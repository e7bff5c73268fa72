/*
 * Checks whether the DTM is activated by a license key and records successful activations. At
 * startup the stored license is read from the registry. A non-blank license goes through
 * CheckActivateState, and a missing or blank one reports false to the callback. CheckActivateState
 * wraps the license in a request message and passes it to ReadWriteUtility. When the answer is
 * true, it stores the key and a version in the registry and then passes the result on. A null
 * callback is simply not invoked.
 */
using System;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.VerificationTool.Datatypes.Messages;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Activation
{
    /// <summary>
    /// The class is the ActivateOperation Model.
    /// </summary>
    public class ActivateOperationModel : VerificationFunctionBase
    {
        /// <summary>
        /// initialize
        /// </summary>
        /// <param name="context">active/deActive information</param>
        public ActivateOperationModel(VerificationFunctionContext context)
            : base(context)
        { }

        /// <summary>
        /// Activate on startup if registry has value.
        /// </summary>
        public void OnStartupCheckActivate(Action<bool> onActivate)
        { 
            var keyData = RegistryUtilility.RetrieveAXGAXWLicense();
            // The trimmed check treats a whitespace-only value such as "  " like no key, so it
            // reports false without sending any request.
            if (!String.IsNullOrEmpty(keyData) && !String.IsNullOrEmpty(keyData.Trim()))
            {
                this.CheckActivateState(keyData,
                    (res) =>
                    {
                        if (onActivate != null)
                        {
                            onActivate(res);
                        }
                    });
            }
            else if (onActivate != null)
            {
                onActivate(false);
            }
        }

        /// <summary>
        /// validate with background
        /// </summary>
        /// <param name="license">license</param>
        /// <param name="onChecked">action</param>
        public void CheckActivateState(string license, Action<bool> onChecked)
        {
            // A fresh Guid is generated for every request, so repeated checks of the same license
            // are separate messages.
            var msg = new ActivateDtmRequestMessage(Guid.NewGuid(), license);
            ReadWriteUtility.UpdateActivateState(msg, 
                (result, resposneLicense) =>
                {
                    if (result)
                    {
                        try
                        {
                            // A registry write failure is only logged below, and the caller still
                            // receives true, so the key may be missing at the next startup.
                            RegistryUtilility.WriteAXGAXWLicenseKey(license);
                            RegistryUtilility.WriteAXGAXWVersion("1.0.0.0");
                        }
                        catch (Exception ex)
                        {
                            Welbetor.IA.VerificationTool.Datatypes.TraceLog.TraceLog.Instance.Write(
                                string.Format(
                                "Validate licensekey: {0}, {1}",
                                ex.Message,
                                ex.StackTrace));
                        }
                    }

                    // The result is reported whether it was true or false, and after any registry
                    // write has been attempted.
                    if (onChecked != null)
                    {
                        onChecked(result);
                    }
                });
        }
    }
}
