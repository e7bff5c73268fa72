// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation: an asynchronous DTM operation; its body runs when a controller starts it, then it completes with the body's outcome and calls back.
using System;
using System.Threading;

namespace Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public class DtmOperation : DtmOperationContext, IAsyncResult, IDisposable
    {
        private readonly Action<DtmOperationContext, DtmOperationCancellationToken> _Body;
        private readonly AsyncCallback _Callback;
        private readonly ManualResetEvent _Done = new ManualResetEvent(false);
        private readonly object _Sync = new object();
        private int _Started;
        private bool _Completed;
        private bool _Cancelled;
        private Exception _Exception;
        private Action<DtmOperation, DtmOperationContext> _Continuation;

        public DtmOperation(string name, Action<DtmOperationContext> body)
            : this(name, body, null, null)
        {
        }

        public DtmOperation(string name, Action<DtmOperationContext> body, AsyncCallback callback, object asyncState)
            : this(name, body == null ? (Action<DtmOperationContext, DtmOperationCancellationToken>)null : (context, token) => body(context), callback, asyncState)
        {
        }

        public DtmOperation(string name, Action<DtmOperationContext, DtmOperationCancellationToken> body)
            : this(name, body, null, null)
        {
        }

        public DtmOperation(string name, Action<DtmOperationContext> body, AsyncCallback callback)
            : this(name, body, callback, null)
        {
        }

        public DtmOperation(string name, Action<DtmOperationContext, DtmOperationCancellationToken> body, AsyncCallback callback)
            : this(name, body, callback, null)
        {
        }

        public DtmOperation(string name, Action<DtmOperationContext, DtmOperationCancellationToken> body, AsyncCallback callback, object asyncState)
            : base(name)
        {
            _Body = body;
            _Callback = callback;
            AsyncState = asyncState;
        }

        public object AsyncState { get; private set; }

        public WaitHandle AsyncWaitHandle
        {
            get { return _Done; }
        }

        public bool CompletedSynchronously { get; private set; }

        public bool IsCompleted
        {
            get { lock (_Sync) { return _Completed; } }
        }

        public bool IsCancelled
        {
            get { lock (_Sync) { return _Cancelled; } }
        }

        public Exception Exception
        {
            get { lock (_Sync) { return _Exception; } }
        }

        /// <summary>Requests cancellation; the body sees it through its cancellation token. An operation not yet started completes as cancelled.</summary>
        public void Cancel()
        {
            lock (_Sync)
            {
                if (_Completed)
                {
                    throw new FdtCancelFailedException(string.Format("The operation '{0}' is already completed.", Name));
                }
                _Cancelled = true;
            }
            CancellationToken.Cancel();
            if (_Started == 0)
            {
                Complete(new FdtOperationCancelledException(string.Format("The operation '{0}' was cancelled.", Name)));
            }
        }

        /// <summary>Registers work that runs once the operation has completed (at once if it already has).</summary>
        public void ContinueWith(Action<DtmOperation, DtmOperationContext> continuation)
        {
            lock (_Sync)
            {
                if (!_Completed)
                {
                    _Continuation += continuation;
                    return;
                }
            }
            continuation(this, this);
        }

        /// <summary>
        /// Blocks until the operation has completed and rethrows its failure. A completed operation may be ended again
        /// after End disposed it (part 237's advanced download ends its unit write in the body and in the callback).
        /// </summary>
        public void Wait()
        {
            if (!IsCompleted)
            {
                _Done.WaitOne();
            }
            var exception = Exception;
            if (exception != null)
            {
                throw exception;
            }
        }

        public static void End(IAsyncResult asyncResult)
        {
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }
            var operation = (DtmOperation)asyncResult;
            try
            {
                operation.Wait();
            }
            finally
            {
                operation.Dispose();
            }
        }

        public void Dispose()
        {
            if (IsCompleted)
            {
                _Done.Close();
            }
        }

        /// <summary>Runs the body on the calling thread. Called once by the controller that starts the operation.</summary>
        internal void ExecuteOperation()
        {
            if (Interlocked.Exchange(ref _Started, 1) != 0)
            {
                return;
            }
            if (IsCompleted)
            {
                return;
            }
            Exception failure = null;
            try
            {
                RunBody();
            }
            catch (Exception ex)
            {
                failure = ex;
            }
            if (failure != null || CompletesWhenBodyReturns)
            {
                Complete(failure);
            }
        }

        /// <summary>False for operations that the body completes later itself.</summary>
        internal virtual bool CompletesWhenBodyReturns
        {
            get { return true; }
        }

        internal virtual void RunBody()
        {
            if (_Body != null)
            {
                _Body(this, CancellationToken);
            }
        }

        internal bool Complete(Exception exception)
        {
            lock (_Sync)
            {
                if (_Completed)
                {
                    return false;
                }
                _Exception = exception;
                _Completed = true;
                CompletedSynchronously = _Started == 0;
                // Set with the flag: an End that sees the operation completed may dispose the handle at once.
                _Done.Set();
            }
            Action<DtmOperation, DtmOperationContext> continuation;
            lock (_Sync)
            {
                continuation = _Continuation;
                _Continuation = null;
            }
            if (continuation != null)
            {
                continuation(this, this);
            }
            if (_Callback != null)
            {
                try
                {
                    _Callback(this);
                }
                catch (Exception ex)
                {
                    // A failing callback must not take down the thread that completed the operation.
                    System.Diagnostics.Trace.WriteLine(string.Format("Callback of DtmOperation '{0}' failed: {1}", Name, ex));
                }
            }
            return true;
        }
    }
}
