namespace Welbetor.IA.Dtm.DRS.UI
{
    using System;
    using System.Threading;
    using System.Windows.Threading;


    /// <summary>
    /// Thread util
    /// </summary>
    public class ThreadUtility
    {
        /// <summary>
        /// Do the events.
        /// </summary>
        /// <param name="waitMethod">The wait method.</param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        public static void DoEvents(Delegate waitMethod = null)
        {
            // Runs a nested message loop so the UI stays responsive while waitMethod runs on a
            // thread-pool thread.
            DispatcherFrame frame = new DispatcherFrame();

            // Execute  dispatcher operation
            var action = new Action(() =>
            {
                try
                {
                    if (waitMethod != null)
                    {
                        waitMethod.DynamicInvoke();
                    }
                }
                finally
                {
                    // Ends the nested loop, even when waitMethod throws, so PushFrame returns.
                    frame.Continue = false;
                }
            });

            action.BeginInvoke(null, null);

            // Blocks the caller, while still pumping messages, until the frame stops.
            Dispatcher.PushFrame(frame);
        }
    }
}
