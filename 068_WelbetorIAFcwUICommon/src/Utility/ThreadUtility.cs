using System.Windows.Threading;
using System.Security.Permissions;

namespace Welbetor.IA.Fcw.UI.Common.Utility
{
    /// <summary>
    /// this will address the "not respond" error message.
    /// </summary>
    public class ThreadUtility
    {
        /// <summary>
        /// Processes the messages(Task) until finished.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static void DoEvents(System.Delegate waitMethod = null)
        {
            // A nested dispatcher frame keeps the UI thread pumping messages while waitMethod runs
            // on a thread-pool thread.
            var frame = new DispatcherFrame();
            new System.Action(()=>
            {
                // The frame ends even when waitMethod throws, so PushFrame always returns.
                try
                {
                    if (waitMethod != null) waitMethod.DynamicInvoke();
                }
                finally
                {
                    frame.Continue = false;
                }
            }).BeginInvoke(null,null);
            
            // Blocks the caller until the background delegate sets Continue to false.
            Dispatcher.PushFrame(frame);
        }
    }
}
