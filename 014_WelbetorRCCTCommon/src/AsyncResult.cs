using System;
using System.Linq;
using System.Threading;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// AsyncResult class - Delegate class - used within the Calculate method call - decides what happens on transmission and return from the delegate call.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class AsyncResult<T> : IAsyncResult, IDisposable
    {
        #region "Fields and Properties"

        /// <summary>
        /// Completion state is read and written under mSyncRoot; mAsyncState and mWaitHandle are
        /// set once in the constructor and never change afterwards.
        /// </summary>
        private bool mIsCompleted;
        private bool mCompletedSynchronous;
        private readonly object mAsyncState;
        private readonly ManualResetEvent mWaitHandle;
        private T mResult;
        private Exception mException;
        private readonly object mSyncRoot;

        /// <summary>
        /// ProgressCallBack - delegate
        /// </summary>
        public ProgressCallback ProgressCallBack { get; set; }

        /// <summary>
        /// AsyncCallback - delegate used to obtain results from the Calculate method
        /// </summary>
        public AsyncCallback AsyncCallback { get; set; }

        /// <summary>
        /// CancellationFlag - flag that sets the state of the delegates cancellation flag
        /// </summary>
        public bool CancellationFlag { get; set; }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// AsyncResult - constructor
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="cb"></param>
        /// <param name="state"></param>
        public AsyncResult(ProgressCallback progress, AsyncCallback cb, object state)
            : this(progress, cb, state, false)
        {
        }

        /// <summary>
        /// AsyncResult - constructor
        /// </summary>
        /// <param name="cb"></param>
        /// <param name="state"></param>
        public AsyncResult(AsyncCallback cb, object state)
            : this(cb, state, false)
        {
            
        }

        /// <summary>
        /// AsyncResult - constructor
        /// </summary>
        /// <param name="cb"></param>
        /// <param name="state"></param>
        /// <param name="completed"></param>
        public AsyncResult(AsyncCallback cb, object state, bool completed)
            : this(null, cb, state, completed)
        {

        }

        /// <summary>
        /// AsyncResult - constructor
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="cb"></param>
        /// <param name="state"></param>
        /// <param name="completed"></param>
        public AsyncResult(ProgressCallback progress, AsyncCallback cb, object state, bool completed)
        {
            ProgressCallBack = progress;
            AsyncCallback = cb;
            mAsyncState = state;
            // Passing completed = true marks the result as both complete and synchronous, and the
            // wait handle then starts signalled.
            mIsCompleted = completed;
            mCompletedSynchronous = completed;
            // A manual reset event stays signalled once set, so every waiter, including ones
            // arriving after completion, is released.
            mWaitHandle = new ManualResetEvent(completed);
            mSyncRoot = new object();
            CancellationFlag = false;
        }

        /// <summary>
        /// AsyncState - property
        /// </summary>
        public Object AsyncState
        {
            get { return mAsyncState; }
        }

        /// <summary>
        /// AsyncWaitHandle - property
        /// </summary>
        public WaitHandle AsyncWaitHandle
        {
            get { return mWaitHandle; }
        }

        /// <summary>
        /// CompletedSynchronously - property
        /// </summary>
        public Boolean CompletedSynchronously
        {
            get
            {
                lock (mSyncRoot)
                {
                    return mCompletedSynchronous;
                }
            }
        }

        /// <summary>
        /// IsCompleted - property
        /// </summary>
        public Boolean IsCompleted
        {
            get
            {
                lock (mSyncRoot)
                {
                    return mIsCompleted;
                }
            }
        }

        /// <summary>
        /// Exception - property
        /// </summary>
        public Exception Exception
        {
            get
            {
                lock (mSyncRoot)
                {
                    return mException;
                }
            }
        }


        /// <summary>
        /// Result - property
        /// </summary>
        public T Result
        {
            get
            {
                lock (mSyncRoot)
                {
                    return mResult;
                }
            }
        }
        #endregion

        #region "Private / Public Methods"

        /// <summary>
        /// Complete - called to indicate that the job has been completed
        /// </summary>
        /// <param name="result"></param>
        /// <param name="completedSynchronously"></param>
        public void Complete(T result, Boolean completedSynchronously)
        {
            // The state is set under the lock before the handle is signalled, so a thread released
            // by the wait handle sees IsCompleted true and the result.
            lock (mSyncRoot)
            {
                mIsCompleted = true;
                mCompletedSynchronous = completedSynchronously;
                mResult = result;
            }

            SignalCompletion();
        }

        /// <summary>
        /// HandleException - called when an exception has occurred
        /// </summary>
        /// <param name="e"></param>
        /// <param name="completedSynchronously"></param>
        public void HandleException(Exception e, Boolean completedSynchronously)
        {
            // On failure mResult keeps its default value; Result returns default(T) without
            // throwing, while EndInvoke rethrows the stored exception.
            lock (mSyncRoot)
            {
                mIsCompleted = true;
                mCompletedSynchronous = completedSynchronously;
                mException = e;
            }

            SignalCompletion();
        }

        /// <summary>
        /// SignalCompletion - called once the thread has completed operation, sets the waithande, and ensures that the delegate callback is set
        /// </summary>
        private void SignalCompletion()
        {
            // The handle is set before the callback is queued, so a callback that waits on
            // AsyncWaitHandle returns at once.
            mWaitHandle.Set();

            // The callback runs on a thread pool thread, never on the thread that called Complete,
            // so it may run after the completing method has returned and needs its own
            // synchronisation or dispatching to reach UI elements.
            ThreadPool.QueueUserWorkItem(new WaitCallback(InvokeCallback));
        }

        /// <summary>
        /// InvokeCallback - calls the AsyncCallback method within the delegate results, this is a wrapper around the delegate results method to ensure correct parameterisation
        /// </summary>
        /// <param name="state"></param>
        private void InvokeCallback(Object state)
        {
            if (AsyncCallback != null)
            {
                AsyncCallback(this);
            }
        }


        /// <summary>
        /// EndInvoke - returns the results within the mResult field
        /// </summary>
        /// <returns></returns>
        public T EndInvoke()
        {
            // Blocks until completion, then returns the result or rethrows the stored exception.
            if (!IsCompleted)
            {
                mWaitHandle.WaitOne();
            }

            lock (mSyncRoot)
            {
                if (mException != null)
                {
                    throw mException;
                }

                return mResult;
            }
        }

        /// <summary>
        /// Dispose - cleans up
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose - cleans up the async delegate code
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                lock (mSyncRoot)
                {
                    if (mWaitHandle != null)
                    {
                        // After disposal, reading AsyncWaitHandle returns a disposed handle;
                        // dispose only once no caller is still waiting.
                        mWaitHandle.Dispose();
                    }
                }
            }
        }

        #endregion
    }
}
