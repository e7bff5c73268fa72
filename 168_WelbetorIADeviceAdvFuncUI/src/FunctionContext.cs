/*
 * Holds the shared state that one advanced-function UI works with: the UI dispatcher, the owner
 * visual, the data access agent, the hosting frame, the busy flag and the closing handshake. Its
 * helpers run actions on the dispatcher when one is set; otherwise they run them directly or on
 * the thread pool. Closing takes two phases. BeginCloseOperation first sets IsFunctionClosing and
 * assigns FunctionClosed. A later CloseFunction then raises FunctionClosed instead of sending
 * UIFrame another close request.
 */
using System;
using System.Threading;
using System.Windows.Media;
using System.Windows;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using System.Windows.Threading;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.Device.AdvFunc.Datatypes.TraceLog;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.Device.AdvFunc.UI
{
    public class FunctionContext
    {
        /// <summary>
        /// The private lock object
        /// </summary>
        private object lockObject = new object();

        public int CultureID
        {
            get
            {
                // Reads the culture of whichever thread calls the getter, not necessarily the UI
                // thread.
                return Thread.CurrentThread.CurrentCulture.LCID;
            }
        }

        /// <summary>
        /// Returns the UI running thread dispatcher
        /// </summary>
        public System.Windows.Threading.Dispatcher Dispatcher { get; set; }

        /// <summary>
        /// Returns the UI visual used as the owner of dialogs
        /// </summary>
        public Visual DisplayVisual { get; set; }

        public void UIThreadBeginInvoke(Action act)
        {
            if (act == null)
                return;

            if (Dispatcher != null && act != null)
            {
                // Queues the action on the UI thread and returns without waiting.
                Dispatcher.BeginInvoke(act);
            }
            else
            {
                // With no dispatcher, the action runs on a thread-pool thread through the
                // delegate's asynchronous invoke.
                act.BeginInvoke(null, null);
            }
        }


        public void UIThreadInvoke(Action act)
        {
            if (act == null)
                return;
            if (Dispatcher != null && act != null)
            {
                // Blocks the caller until the UI thread has run the action.
                Dispatcher.Invoke(act);
            }
            else
            {
                act.Invoke();
            }
        }

        public IUIDataAccessAgent UIDataAccessAgent
        {
            get;
            set;
        }


        public IUIFunction UIFrame
        {
            get;
            set;
        }


        private bool isBusy;

        private bool hasCloseRequestSent;

        public event EventHandler<IsBusyEventArgs> IsBusyChanged;

        private void RaisIsBusyChanged()
        {
            if (IsBusyChanged != null)
                IsBusyChanged(this, new IsBusyEventArgs(isBusy));
        }

        public virtual bool IsBusy
        {
            get { return isBusy; }
            set
            {
                // The event is raised on every set, even when the value does not change, on
                // whichever thread sets it.
                isBusy = value;
                RaisIsBusyChanged();
            }
        }

        public ExitOperation ExitOperation { get; set; }

        public WriteProtectOperation WriteProtectOperator { get; set; }

        public ServiceModeOperation ServiceModeOperation { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has close request sent.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has close request sent; otherwise, <c>false</c>.
        /// </value>
        public bool HasCloseRequestSent
        {
            get
            {
                return this.hasCloseRequestSent;
            }
            private set
            {
                lock (lockObject)
                {
                    this.hasCloseRequestSent = value;
                }
            }
        }

        public virtual void CloseFunction()
        {
            // When not yet closing, this asks the hosting frame to close and records that a
            // request went out. Once IsFunctionClosing is true, the call instead reports that the
            // function has finished closing.
            if (!this.IsFunctionClosing)
            {
                this.HasCloseRequestSent = true;
                UIFrame.SendCloseRequest();
            }
            else
            {
                RaiseFunctionClosed();
            }
        }

        private void RaiseFunctionClosed()
        {
            if (FunctionClosed != null)
                FunctionClosed(this, new EventArgs());
        }

        public bool IsFunctionClosing
        {
            get
            {
                return this.isFunctionClosing;
            }
            set
            {
                // Raised on every assignment, including when the value is set to false.
                this.isFunctionClosing = value;
                RaiseFunctionClosing();
            }
        }
        private bool isFunctionClosing;
        /// <summary>
        /// FunctionClosing and FunctionClosed are public delegate fields rather than events, so
        /// outside code can assign them directly and replace any handler already held.
        /// </summary>
        public EventHandler FunctionClosing;

        private void RaiseFunctionClosing()
        {
            if (FunctionClosing != null)
                FunctionClosing(this, new EventArgs());
        }
        public EventHandler FunctionClosed;

        /// <summary>
        /// Get/set the trace logger
        /// </summary>
        public virtual TraceLogger TraceLogger
        {
            get
            {
                return this.traceLogger;
            }
            set
            {
                this.traceLogger = value;
            }
        }

        private TraceLogger traceLogger = new DebugTraceLogger();


        public virtual bool? ShowDialog(Window wnd)
        {
            // When the application has no main window, the dialog is owned by the root window of
            // DisplayVisual.
            return wnd.ShowDialog(this.DisplayVisual);
        }
    }
}
