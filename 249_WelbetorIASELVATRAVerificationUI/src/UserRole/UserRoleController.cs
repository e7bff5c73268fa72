/*
 * Declares the contract for user role operations and the callback argument types they report with.
 * UserRoleOperation keeps the FunctionContext given at construction. Releasing and setting the
 * role are left to subclasses, and each of these operations finishes through an
 * ExecuteActionCallback.
 */
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.SELVATRA.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using System.Windows;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.MVVM;


namespace Welbetor.IA.SELVATRA.Verification.UI.UserRole
{
    #region NormalUserRoleReleaseNormalSet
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
    }

    public class SetUserRoleResultArgs : ExecuteActionCallbackArgs
    {

    }
    public class GetDeviceUserRoleStateArgs : ExecuteActionCallbackArgs
    {
        /// <summary>
        /// Role value delivered with the callback, held as an unsigned integer.
        /// </summary>
        public uint CurrentRoleValue { get; set; }
    }
    #endregion


}
