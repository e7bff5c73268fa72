/*
 * Supplies EnterServiceMode and LeaveServiceMode on MaintenanceFunctionContext. Each calls its
 * callback synchronously with success true and new empty args, so callers continue on the same
 * call stack before the method returns.
 */
using Welbetor.IA.SELVATRA.Maintenance.UI;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Extentions
{
    public static class MaintenanceFunctionContextExtensions
    {
        public static void EnterServiceMode(this MaintenanceFunctionContext context, ExecuteActionCallback onEntered)
        {
            onEntered(true, new ExecuteActionCallbackArgs());

        }

        public static void LeaveServiceMode(this MaintenanceFunctionContext context, UserRoles userRole, ExecuteActionCallback onLeft)
        {
            onLeft(true, new ExecuteActionCallbackArgs());
        }

    }
}
