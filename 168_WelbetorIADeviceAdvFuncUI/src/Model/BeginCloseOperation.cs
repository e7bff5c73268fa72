using System;

namespace Welbetor.IA.Device.AdvFunc.UI.Model
{
    public interface IBeginCloseOperation
    {
        void BeginClose();

        bool CanClose();
    }

    /// <summary>
    /// Use to wait the "busy event" either going to idle
    /// or waiting response over here.
    /// </summary>
    public class BeginCloseOperation : IBeginCloseOperation
    {
        /// <summary>
        /// Set from background threads and polled through CanClose.
        /// </summary>
        private bool canClose;

        public BeginCloseOperation(FunctionContext context)
        {
            this.FunctionContext = context;
        }

        public FunctionContext FunctionContext
        {
            get;
            private set;
        }

        /// <summary>
        /// Starts closing without blocking. The caller keeps polling CanClose until it returns
        /// true.
        /// </summary>
        public void BeginClose()
        {
            //Waiting the Function to close.
            //It's the the function have not finish yet.
            FunctionContext.FunctionClosed = (s, e) =>
            {
                canClose = true;
            };

            //You are in the middle of apply something
            //Wait the busy flag to clear, then try to close it
            if (this.FunctionContext.IsBusy)
            {
                // This handler is never removed, so every later IsBusy false after closing starts
                // runs the exit again.
                this.FunctionContext.IsBusyChanged += (s, e) =>
                {
                    if (!e.IsBusy)
                    {
                        if (this.FunctionContext.ExitOperation != null)
                        {
                            this.FunctionContext.ExitOperation.DoExit();
                        }
                        else
                        {
                            canClose = true;
                        }
                    }
                };
            }

            FunctionContext.IsFunctionClosing = true;
            // Runs on a thread-pool thread. If the function is busy and no close request was sent
            // yet, canClose stays false here and is set later by the busy handler or
            // FunctionClosed.
            Action act = () =>
            {
                if (this.FunctionContext.IsBusy)
                {
                    if (this.FunctionContext.HasCloseRequestSent)
                    {
                        this.canClose = true;
                    }
                }
                else
                {
                    if (this.FunctionContext.ExitOperation != null)
                    {
                        this.FunctionContext.ExitOperation.DoExit();
                    }
                    else
                    {
                        this.canClose = true;
                    }
                }
            };
            act.BeginInvoke(null, null);
        }

        public bool CanClose()
        {
            return canClose;
        }
    }
}
