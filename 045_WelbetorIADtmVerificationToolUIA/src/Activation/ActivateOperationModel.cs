/*
 * Reads a stored license from the registry at startup and, if one is present, sends an activation
 * request with it, reporting the outcome through a callback. On a successful check, the key and a
 * fixed version are written back to the registry before the caller is told. A missing license
 * reports false without sending any request.
 */
namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Activation
{
    using System;
    using Welbetor.IA.VerificationTool.Datatypes;
    using Welbetor.IA.VerificationTool.Datatypes.Messages;
    using Welbetor.IA.VerificationTool.Datatypes.TraceLog;
    using Welbetor.IA.VerificationTool.UI.Model;

    /// <summary>
    /// Check activate state and activate.
    /// </summary>
    public class ActivateOperationModel
    {
        /// <summary>
        /// Called when [startup check activate].
        /// </summary>
        /// <param name="onActivate">The on activate.</param>
        public void OnStartupCheckActivate(Action<bool> onActivate)
        {
            string license = RegistryUtilility.RetrieveAXGAXWLicense();

            // The trimmed check rejects whitespace-only values, so they also report false without
            // a request.
            if (!string.IsNullOrEmpty(license) && !string.IsNullOrEmpty(license.Trim()))
            {
                this.CheckActivateState(license, r =>
                {
                    if (onActivate != null)
                    {
                        onActivate(r);
                    }
                });
            }
            else
            {
                if (onActivate != null)
                {
                    onActivate(false);
                }
            }
        }

        /// <summary>
        /// Checks the activate state and activate.
        /// </summary>
        /// <param name="license">The license.</param>
        /// <param name="onChecked">The on checked.</param>
        public void CheckActivateState(string license, Action<bool> onChecked)
        {
            // Each request gets a fresh Guid, and the callback's second argument is ignored here.
            ReadWriteUtility.UpdateActivateState(
                new ActivateDtmRequestMessage(Guid.NewGuid(), license),
                (r, l) =>
                {
	                if (r)
	                {
		                // A failed registry write is only logged, so onChecked still receives true
		                // from the check.
		                try
		                {
			                RegistryUtilility.WriteAXGAXWLicenseKey(license);
			                RegistryUtilility.WriteAXGAXWVersion("1.0.0.0");
		                }
		                catch (Exception exc)
		                {
			                TraceLog.Instance.Write(string.Format("Validate licensekey: {0}, {1}", exc.Message, exc.StackTrace));
		                }
	                }

                    // A null callback is allowed; the registry writes still happen.
                    if (onChecked != null)
                    {
                        onChecked(r);
                    }
                });
        }
    }
}
