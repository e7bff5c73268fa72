/*
 * Runs an action asynchronously: it is queued on the given WPF Dispatcher when there is one,
 * otherwise run through the delegate's own BeginInvoke.
 */
using System;
using System.Windows.Threading;

namespace QualeNor.Model
{
    public static class ActionUtility
    {
        public static void TryBeginInvoke(this Dispatcher dispatcher, Action action)
        {
            if (dispatcher != null)
            {
                dispatcher.BeginInvoke(action);
            }
            else
            {
                action.BeginInvoke(null, null);
            }
        }
    }
}
