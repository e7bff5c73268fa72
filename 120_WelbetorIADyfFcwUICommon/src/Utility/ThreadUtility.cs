namespace Welbetor.IA.Dyf.Fcw.UI.Common.Utility
{
    using System;
    using System.Security.Permissions;
    using System.Windows.Threading;

    /// <summary>
    /// This is a utility class of the thread.
    /// </summary>
    public class ThreadUtility
    {
        /// <summary>
        /// Let the window refresh during handling the progress.
        /// </summary>
        /// <param name="waitMethod">(optional) The method called after the click event send has been completed.</param>
        [SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static void DoEvents(Delegate waitMethod = null)
        {
            DispatcherFrame frame = new DispatcherFrame();
            // The delegate runs on a thread-pool thread, so waitMethod must not touch UI objects
            // directly.
            new Action(() =>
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
                    // Ending the frame lets PushFrame return after waitMethod finishes, even when
                    // it throws, and in the meantime the UI keeps pumping messages.
                    frame.Continue = false;
                }
            }).BeginInvoke(null, null);
            // This blocks the caller but keeps pumping messages until Continue is set to false.
            Dispatcher.PushFrame(frame);
        }
    }
}
