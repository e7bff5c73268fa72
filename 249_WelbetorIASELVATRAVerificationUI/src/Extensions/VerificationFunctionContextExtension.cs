/*
 * Both extension methods call their callback at once with success and a newly constructed
 * ExecuteActionCallbackArgs, never reading the context, so any work the caller chains in the
 * callback runs synchronously before the method returns.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.SELVATRA.Verification.UI.Extensions
{
    /// <summary>
    /// Extension implementation class for VerificationFunctionContext
    /// </summary>
    public static class VerificationFunctionContextExtension
    {
        /// <summary>
        /// Enter Service Mode
        /// </summary>
        public static void EnterServiceMode(this VerificationFunctionContext context, ExecuteActionCallback onEntered)
        {
            onEntered(true, new ExecuteActionCallbackArgs());
        }

        /// <summary>
        /// Leave Service Mode
        /// </summary>
        public static void LeaveServiceMode(this VerificationFunctionContext context, UserRoles userRole, ExecuteActionCallback onLeft)
        {
            // The userRole argument is not read, so leaving reports success for every role.
            onLeft(true, new ExecuteActionCallbackArgs());
        }
    }
}
