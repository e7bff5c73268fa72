/*
 * Base for operations that set or release a user role on the device through a function context. It
 * comes with callback argument types for release, set and role-state results. Subclasses implement
 * both operations and report through the given callback. Context is set only by the constructor.
 */
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Device.AdvFunc.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public abstract class UserRoleOperation
    {
        public FunctionContext Context { get; private set; }

        public UserRoleOperation(FunctionContext context)
        {
            Context = context;
        }

        public abstract void ReleaseUserRole(ExecuteActionCallback onReleased);

        public abstract void SetUserRole(ExecuteActionCallback onSet);
    }

    public class ReleaseUserRoleResultArgs : ExecuteActionCallbackArgs
    {
        public bool IsCanceled { get; set; }

        public bool IsReReleased { get; set; }
    }

    public class SetUserRoleResultArgs : ExecuteActionCallbackArgs
    {
    }

    public class GetDeviceUserRoleStateArgs : ExecuteActionCallbackArgs
    {
        public uint CurrentRoleValue { get; set; }
    }
}
