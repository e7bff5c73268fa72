/*
 * Implements IAsyncResult for one request/response exchange. It holds the request, optional
 * progress and completion callbacks, and a caller-owned cancellation flag and action. The producer
 * calls Complete or HandleException, which record the outcome under a lock, set a manual-reset
 * wait handle and queue AsyncCallback on the thread pool. Consumers poll IsCompleted or call
 * EndInvoke, which waits on the handle if needed and then returns the result or throws the stored
 * exception. Dispose releases the wait handle.
 */
using System;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using Fdt;
using Fdt.Dtm;
namespace Welbetor.IA.Dtm.AdvFunc.Function.Adaptor
{
    internal class SendMessageAsyncResult<TRequest,TResponse> : IAsyncResult
    {
        #region Private Field
        private bool mIsCompleted;
        private bool mCompletedSynchronous = false;
        private readonly object mAsyncState;
        private readonly ManualResetEvent mWaitHandle;
        private TResponse mResult;
        private Exception mException;
        private readonly object mSyncRoot;
        private TRequest reqeust;
        #endregion

        #region Public Properties

        public ProgressCallback<FdtList<DtmResponseMessage>> ProgressCallBack { get; set; }
        public AsyncCallback AsyncCallback { get; set; }
        /// <summary>
        /// The constructor sets it to false; nothing else in this class reads or changes it.
        /// </summary>
        public Boolean CancellationFlag { get; set; }

        /// <summary>
        /// Request Messages.
        /// </summary>
        public TRequest Reqeust
        {
            get
            {
                return reqeust;
            }
        }

        /// <summary>
        /// Run only through CallCancelAction.
        /// </summary>
        public Action CancelAction { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// The shorter constructors chain here or to the five-argument one, with completed
        /// defaulting to false and progress to null.
        /// </summary>
        public SendMessageAsyncResult( ProgressCallback<FdtList<DtmResponseMessage>> progress,
                             AsyncCallback cb,
                             Object state,
                             TRequest request)
        : this(progress, cb, state, false, request) { }

        public SendMessageAsyncResult(AsyncCallback cb,
                                      Object state,
                                      TRequest request)
        : this(cb, state, false, request) { }

        public SendMessageAsyncResult(AsyncCallback cb,
                                      Object state,
                                      Boolean completed,
                                      TRequest request)
        : this(null,cb, state, completed, request) { }

        /// <summary>
        /// With completed true, IsCompleted starts true while the handle stays unsignalled, so
        /// EndInvoke skips the wait and returns default(TResponse).
        /// </summary>
        public SendMessageAsyncResult(ProgressCallback<FdtList<DtmResponseMessage>> progress,
                                      AsyncCallback cb,
                                      Object state,
                                      Boolean completed,
                                      TRequest request)
        {
            this.ProgressCallBack = progress;
            AsyncCallback = cb;
            mAsyncState = state;
            mIsCompleted = completed;
            mCompletedSynchronous = completed;
            // Manual reset keeps the handle signalled after completion, so every waiter, current
            // or later, is released.
            mWaitHandle = new ManualResetEvent(false);
            mSyncRoot = new object();
            CancellationFlag = false;
            this.reqeust = request;

        }
        #endregion

        #region Public Methods
        public object AsyncState
        {
            get { return mAsyncState; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get { return mWaitHandle; }
        }

        public Boolean CompletedSynchronously
        {
            get { lock (mSyncRoot) return mCompletedSynchronous; }
        }

        public Boolean IsCompleted
        {
            get { lock (mSyncRoot) return mIsCompleted; }
        }

        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "This is the pattern to capture exceptions for AsyncResult objects.")]
        public Exception Exception
        {
            get { lock (mSyncRoot) return mException; }
        }

        public TResponse Result
        {
            get { lock (mSyncRoot) return mResult; }
        }

        /// <summary>
        /// Each call signals and queues the callback again, and a second call overwrites the stored
        /// result.
        /// </summary>
        public void Complete(TResponse result, bool completedSynchronously)
        {
            lock (mSyncRoot)
            {
                mIsCompleted = true;
                mCompletedSynchronous = completedSynchronously;
                mResult = result;
            }

            // Signalling happens after the lock is released, so the callback and waiters can read
            // the properties without contending for it.
            SignalCompletion();
        }

        /// <summary>
        /// Stores the exception and leaves any earlier result in place; EndInvoke gives the
        /// exception precedence.
        /// </summary>
        public void HandleException(Exception e, bool completedSynchronously)
        {
            lock (mSyncRoot)
            {
                mIsCompleted = true;
                mCompletedSynchronous = completedSynchronously;
                mException = e;
            }

            SignalCompletion();
        }

        /// <summary>
        /// The handle is set before the callback is queued, so a callback that calls EndInvoke
        /// returns without blocking.
        /// </summary>
        private void SignalCompletion()
        {
            mWaitHandle.Set();
            ThreadPool.QueueUserWorkItem(new WaitCallback(InvokeCallback));
        }
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "callback parameter is validated in constructor")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "AsyncCallbacks are user-provided, and we could not trust them to not throw")]
        private void InvokeCallback(object state)
        {
            if (AsyncCallback!=null)
            {
                AsyncCallback(this);
            }
        }

        /// <summary>
        /// Blocks until completion, then returns the result or rethrows the stored exception.
        /// </summary>
        public TResponse EndInvoke()
        {
            // Completion flags are set under the lock just before the handle is signalled;
            // checking IsCompleted first avoids the wait in that case.
            if (!IsCompleted)
                mWaitHandle.WaitOne();

            lock (mSyncRoot)
            {
                if (mException != null)
                    throw mException;
                return mResult;
            }
        }
        #endregion

        #region IDisposable Members


        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called with false, it releases nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Free other state (managed objects).
                lock (mSyncRoot)
                    if (mWaitHandle != null)
                        mWaitHandle.Dispose();
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Runs CancelAction if set; it does not change CancellationFlag.
        /// </summary>
        public void CallCancelAction()
        {
            if (this.CancelAction != null)
            {
                this.CancelAction();
            }

        }

        #endregion

    }
}
