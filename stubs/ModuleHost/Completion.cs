// Stands in for the old frame's module host: how it hands a module the outcome of a request. The frame answered
// later, from its own message loop, never inside the module's call; so the outcome is posted to the caller's
// Windows Forms synchronization context when it has one, else run on a worker thread.
namespace ModuleHost
{
    using System;
    using System.Threading;

    public static class Completion
    {
        public static void Post(Action action)
        {
            var context = SynchronizationContext.Current;
            if (context != null)
                context.Post(state => action(), null);
            else
                ThreadPool.QueueUserWorkItem(state => action());
        }
    }
}
