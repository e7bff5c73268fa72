using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// Utility to wrap up results of an asynchronous invocation. Reduces need to
    /// implement <see cref="System.IAsyncResult"/> over and over. 
    /// </summary>
    /// <typeparam name="T">Type of result returned</typeparam>
    public class AsyncResult<T>
        : IAsyncResult, IDisposable
    {
        private bool mIsCompleted;
        private bool mCompletedSynchronous;
        private readonly object mAsyncState;
        private readonly ManualResetEvent mWaitHandle;
        private T mResult;
        private Exception mException;
        private readonly object mSyncRoot;

        /// <summary>
        /// ProgressCallBack delegate.
        /// </summary>
        public ProgressCallback ProgressCallBack { get; set; }

        /// <summary>
        /// Callback to be invoked when an asynchronous invocation completes.
        /// </summary>
        public AsyncCallback AsyncCallback { get; set; }

        /// <summary>
        /// Cancellation flag property.
        /// </summary>
        public bool CancellationFlag { get; set; }

        /// <summary>
        /// Default ctor. Creates an uncompleted result.
        /// </summary>
        /// <param name="progress">progress callback</param>
        /// <param name="cb">Callback to invoke when the asynchronous
        /// operation completes.</param>
        /// <param name="state">State given to result, and accessible from
        /// <see cref="IAsyncResult.AsyncState"/>.</param>
        public AsyncResult(ProgressCallback progress, AsyncCallback cb, object state)
            : this(progress, cb, state, false)
        {
        }

        /// <summary>
        /// Creating an uncompleted result. 
        /// </summary>
        /// <param name="cb">Callback to invoke when the asynchronous
        /// operation completes.</param>
        /// <param name="state">State given to result, and accessible from
        /// <see cref="IAsyncResult.AsyncState"/>.</param>
        public AsyncResult(AsyncCallback cb, object state)
            :
            this(cb, state, false)
        {
        }

        /// <summary>
        /// Copy ctor. Allows explicit setting of the completion flag.
        /// </summary>
        /// <param name="cb">Callback to invoke when the asynchronous
        /// operation completes.</param>
        /// <param name="state">State given to result, and accessible from
        /// <see cref="IAsyncResult.AsyncState"/>.</param>
        /// <param name="completed">Flag indicating if the asynchronous operation is completed or not.</param>
        public AsyncResult(AsyncCallback cb, object state, bool completed)
            : this(null, cb, state, completed)
        {
        }

        /// <summary>
        /// constructor which takes additional parameter ProgressCallback
        /// </summary>
        /// <param name="progress">Progress Callback Delegate</param>
        /// <param name="cb">Callback to invoke when the asynchronous
        /// operation completes.</param>
        /// <param name="state">State given to result, and accessible from
        /// <see cref="IAsyncResult.AsyncState"/>.</param>
        /// <param name="completed">Flag indicating if the asynchronous operation is completed or not.</param>
        public AsyncResult(ProgressCallback progress, AsyncCallback cb, object state, bool completed)
        {
            // All four public constructors end here. The two without a ProgressCallback pass null
            // for it.
            ProgressCallBack = progress;
            AsyncCallback = cb;
            mAsyncState = state;
            mIsCompleted = completed;
            // A result created already completed counts as completed synchronously. Its wait
            // handle then starts set, so waiters return at once.
            mCompletedSynchronous = completed;
            // Manual reset means the handle stays signalled after completion, so waiters that
            // arrive late return at once.
            mWaitHandle = new ManualResetEvent(completed);
            // A private lock object is used so outside code cannot lock on the same monitor as
            // these accessors.
            mSyncRoot = new object();
            CancellationFlag = false;
        }

        /// <summary>
        /// Returns the state object given to BeginInvoke. 
        /// </summary>
        /// <seealso cref="AsyncState">AsyncState</seealso>
        /// <returns>C# IAsyncResult interface object</returns>
        public object AsyncState
        {
            get { return mAsyncState; }
        }

        /// <summary>
        /// Get a <see cref="WaitHandle"/> allowing synchronization with
        /// completion of the asynchronous operation. The handle will
        /// already be set if an asynchronous operation completed
        /// synchronously.
        /// </summary>
        /// <seealso cref="AsyncWaitHandle">AsyncWaitHandle</seealso>
        /// <returns>Returns a WaitHandle</returns>
        public WaitHandle AsyncWaitHandle
        {
            get { return mWaitHandle; }
        }

        /// <summary>
        /// Indicates if the asynchronous operation completed synchronously.
        /// </summary>
        /// <returns>bool</returns>
        public bool CompletedSynchronously
        {
            get
            {
                // Read under the lock so a reader sees the flags, result and exception as Complete
                // or HandleException left them together.
                lock (mSyncRoot)
                {
                    return mCompletedSynchronous;
                }
            }
        }

        /// <summary>
        /// Indicates if the asynchronous operation has completed,
        /// including any error state.
        /// </summary>
        /// <returns>bool</returns>
        public bool IsCompleted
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
        /// Exception (if any) happened during asynchronous processing.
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
        /// Result of the asynchronous operation.
        /// </summary>
        /// <seealso cref="Result">Result</seealso>
        /// <returns>Returns the result as Type T.</returns>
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

        /// <summary>
        /// Perform the common handling required when an async operation completes.
        /// Can be used for both success and failure, setting the result parameter
        /// as appropriate.
        /// </summary>
        /// <seealso cref="Complete">Complete</seealso>
        /// <param name="result">asynchronous completed results</param>
        /// <param name="completedSynchronously">Indicates if the asynchronous operation completed synchronously, or succeeded.</param>
        public void Complete(T result, bool completedSynchronously)
        {
            lock (mSyncRoot)
            {
                // All state is set inside the lock before signalling. A waiter released by the
                // handle therefore always sees IsCompleted true and the final result.
                mIsCompleted = true;
                mCompletedSynchronous = completedSynchronously;
                mResult = result;
            }
            // Runs outside the lock so the queued callback, which may read these properties, does
            // not contend with this thread for the lock.
            SignalCompletion();
        }

        /// <summary>
        /// When an asynchronous invocation fails, it can either set
        /// the asynchronous result directly or, as a convenience,
        /// this method can take care of setting up the correct
        /// caller-side invocation of the EndInvoke, such as allowing
        /// exceptions to propogate when called by the application.
        /// </summary>
        /// <seealso cref="HandleException">HandleException</seealso>
        /// <param name="e">exception thrown</param>
        /// <param name="completedSynchronously">Indicates if the asynchronous operation completed synchronously, or failed.</param>
        public void HandleException(Exception e, bool completedSynchronously)
        {
            lock (mSyncRoot)
            {
                mIsCompleted = true;
                mCompletedSynchronous = completedSynchronously;
                // Result is left unchanged here, so a failed operation still reports default(T) or
                // whatever result was set earlier.
                mException = e;
            }
            // Calling Complete or HandleException a second time overwrites the state and queues
            // the callback again.
            SignalCompletion();
        }

        /// <summary>
        /// Helper to signal completion of an operation.
        /// </summary>
        /// <seealso cref="SignalCompletion">SignalCompletion</seealso>
        void SignalCompletion()
        {
            // Signal to any synchronous waiters that the operation is now complete.
            mWaitHandle.Set();

            // Signal to an asynchronous completion listener that the operation is now complete.
            // In this situation, when an async completion method is used,
            // this async delegate will spawn an on-demand worker thread to process the callback.
            ThreadPool.QueueUserWorkItem(InvokeCallback);
        }

        /// <summary>
        /// Utility for invoking a completion callback, if one is set.
        /// </summary>
        /// <seealso cref="InvokeCallback">InvokeCallback</seealso>
        /// <param name="state">object as state</param>
        void InvokeCallback(object state)
        {
            // Runs on a thread-pool thread, never on the thread that completed the operation. The
            // callback may therefore not touch UI objects directly.
            if (AsyncCallback != null)
            {
                // This is a bit of a trick because it allows us to
                // call templated methods through the non-templated
                // IAsyncResult interface.

                AsyncCallback(this);
            }
        }

        /// <summary>
        /// End the async invocation and return the result.
        /// </summary>
        /// <returns>Result of the asynchronous operation</returns>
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

        #region IDisposable Members

        /// <summary>
        /// Implement the dispose pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The class has no finalizer, so this only keeps the standard pattern for subclasses
            // that add one.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the resources.
        /// </summary>
        /// <param name="disposing">Whether or not resources should be disposed.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Dispose(bool) is a virtual so that supercalsses may extend properly.")]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Private resource
                lock (mSyncRoot)
                {
                    if (mWaitHandle != null)
                    {
                        // After disposal, AsyncWaitHandle returns a disposed handle.
                        mWaitHandle.Dispose();
                    }
                }
            }
        }
        #endregion

    }
}
