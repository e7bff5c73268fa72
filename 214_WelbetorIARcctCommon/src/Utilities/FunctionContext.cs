using System;
using System.Windows.Media;
using System.Windows.Threading;

namespace Welbetor.IA.Rcct.Common.Utilities
{
    /// <summary>
    /// Shared state for one RCCT function screen: the thread to run UI work on and the visual
    /// that owns its dialogs. The UI function sets both from its view; the view models queue
    /// their UI work through it.
    /// </summary>
    public class FunctionContext
    {
        /// <summary>
        /// Returns the UI running thread dispatcher
        /// </summary>
        public Dispatcher Dispatcher { get; set; }

        /// <summary>
        /// Returns the UI visual used as the owner of dialogs
        /// </summary>
        public Visual DisplayVisual { get; set; }

        /// <summary>
        /// Queues the delegate with its arguments on the UI thread without waiting. With no
        /// Dispatcher set it runs on a thread-pool thread instead.
        /// </summary>
        public void UIThreadBeginInvoke(Delegate method, params object[] args)
        {
            if (method == null)
                return;

            if (Dispatcher != null)
            {
                Dispatcher.BeginInvoke(method, args);
            }
            else
            {
                ThreadUtility.FireDelegate(method, args);
            }
        }

        /// <summary>
        /// Queues the delegate on the UI thread at the given priority without waiting. With no
        /// Dispatcher set it runs on a thread-pool thread instead.
        /// </summary>
        public void UIThreadBeginInvoke(DispatcherPriority priority, Delegate method)
        {
            if (method == null)
                return;

            if (Dispatcher != null)
            {
                Dispatcher.BeginInvoke(priority, method);
            }
            else
            {
                ThreadUtility.FireDelegate(method);
            }
        }
    }
}
