using System;
using System.Threading;
using System.Windows.Threading;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;

namespace Welbetor.IA.EJX910.Service.UI
{
    /// <summary>
    /// What a service screen needs from its host: the data access agent, the frame UI, the view's
    /// dispatcher, and a progress handle that closing waits on.
    /// </summary>
    public class FunctionContext
    {
        /// <summary>
        /// Starts signalled: a close with no read running does not wait.
        /// </summary>
        private readonly ManualResetEvent waitHandle = new ManualResetEvent(true);

        public IUIDataAccessAgent UIDataAccessAgent { get; set; }

        public IUIFunction UIFrame { get; set; }

        public Dispatcher Dispatcher { get; set; }

        public event EventHandler FunctionCloseEvent;

        public void RaiseFunctionClose()
        {
            if (FunctionCloseEvent != null)
            {
                FunctionCloseEvent(this, EventArgs.Empty);
            }
        }

        public void BeginProgress()
        {
            this.waitHandle.Reset();
        }

        public void EndProgress()
        {
            this.waitHandle.Set();
        }

        /// <summary>
        /// Blocks until the running read (if any) has called EndProgress.
        /// </summary>
        public bool WaitProgressCompleted()
        {
            return this.waitHandle.WaitOne();
        }
    }
}
