/*
 * Runs delegates away from the calling thread: FireDelegate queues one on the thread pool and
 * returns at once, while DoEvents runs one in the background and keeps the calling thread's
 * dispatcher pumping until it ends.
 */
using System.Windows;
using System.Windows.Threading;
using System.Runtime.ExceptionServices;
using System.Threading;
using System;
using System.Security;
using System.Security.Permissions;

using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Common.Utilities
{
    public class ThreadUtility
    {
        public static void FireDelegate(Delegate d, params Object[] args)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(callback =>
            {
               // DynamicInvoke matches args to the parameters only at run time, so a mismatch
               // surfaces as an exception on the pool thread.
               d.DynamicInvoke(args);
            });
        }

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static void DoEvents(Delegate waitMethod = null)
        {
            //Re-enter the dispatcher event pump until the wait method has run
            DispatcherFrame frame = new DispatcherFrame();

            new System.Action(() =>
            {
                try
                {
                    if (waitMethod != null)
                        waitMethod.DynamicInvoke();
                }
                finally
                {
                    // Clearing Continue in finally lets PushFrame return even when the wait method
                    // throws.
                    frame.Continue = false;
                }
            }).BeginInvoke(null, null);

            // Blocks here, still dispatching messages, until the frame ends.
            Dispatcher.PushFrame(frame);
        }


     
 
    }


}
