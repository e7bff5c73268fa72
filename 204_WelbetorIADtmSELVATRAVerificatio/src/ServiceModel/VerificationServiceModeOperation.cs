/*
 * Wraps a verification function context so the wizard can switch the device into service mode and
 * back. Entering sets the shared write-back user role to Service only when the context reports
 * success. Leaving then uses that role's change tracking to decide whether to pass the original
 * role back to the context. Both constructor arguments are required, and a null for either throws.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.SELVATRA.Verification.UI;
using Welbetor.IA.SELVATRA.Verification.UI.Extensions;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using System;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.ServiceModel
{
    public class VerificationServiceModeOperation : ServiceModeOperation
    {
        public VerificationFunctionContext Context { get; private set; }

        public WriteBackParameters Parameters { get; private set; }

        public VerificationServiceModeOperation(VerificationFunctionContext context, WriteBackParameters parameters)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            this.Context = context;
            this.Parameters = parameters;
        }

        public override void EnterServiceMode(ExecuteActionCallback onEntered)
        {
            this.Context.EnterServiceMode((result, args) =>
                {
                    if (result)
                    {
                        // Setting the role here marks it as changed, which is what lets
                        // LeaveServiceMode later see IsChanged and send OriginalValue.
                        this.Parameters.UserRole.Value = UserRoles.Service;
                    }
                    onEntered(result, args);
                });
        }

        public override void LeaveServiceMode(ExecuteActionCallback onLeft)
        {
            if (this.Parameters.UserRole.IsChanged)
            {
                this.Context.LeaveServiceMode(this.Parameters.UserRole.OriginalValue, onLeft);
            }
            else
            {
                // The role was never changed, so the context is not called and the callback
                // reports success with no communication error at once.
                onLeft(true, new ExecuteActionCallbackArgs() { HasCommunicatinError = false });
            }
        }
    }
}
