using System;
using System.Threading;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.Functions;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.AdvFunc.Function.Adaptor
{
    /// <summary>
    /// Forwards UI message requests to the DTM function on a thread-pool thread, so
    /// BeginSendMessages returns at once. Event accessors are lock-free.
    /// </summary>
    public class DtmUiMessaging : IDtmUiMessaging
    {
        private IYDtmFunction dtmFunction;
        /// <summary>
        /// Created once per instance. UiMessageTypes always returns this same object.
        /// </summary>
        private DtmMessageTypes uiMessageTypes = new DtmMessageTypes();
        public DtmUiMessaging(IYDtmFunction dtmFunction)
        {
            this.dtmFunction = dtmFunction;
        }
        /// <summary>
        /// Begin sending messages.
        /// </summary>
        /// <param name="requests">The request messages which DtmUi wants to send to a DtmObject. DtmUi uses the expanded 
        /// identifiers in the requests collection as the criteria to dispatch the messages. </param>
        /// <param name="progress">The delegate is called when the underlying communication function is progressing.</param>
        /// <param name="callback">The delegate is used if the transaction is to run asynchronous</param>
        /// <param name="asyncState">Thebasedeviceservicesent asyncState in an IAsyncResult to identify the the operation. The application program can pass the state and receive
        /// it asynchronous. When it is ready, in this method, pass the asyncState parameter to
        /// EndSendMessages to identify the operation that has finshed(convert back to the IAsyncResult form).</param>
        /// <returns>An IAsyncResult that references the asynchronous operation. The IAsyncResult contains an
        /// application state</returns>
        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requests, ProgressCallback<FdtList<DtmResponseMessage>> progress,
        AsyncCallback callback, Object asyncState)
        {
            // The async result carries the requests, the progress callback, the user callback and
            // the state to the worker thread.
            var asyncResult = new
                SendMessageAsyncResult<FdtList<DtmRequestMessage>, FdtList<DtmResponseMessage>>(progress, callback, asyncState,
                requests);
            // Queued so the caller is not blocked while the DTM function runs. The work may start
            // after this method has returned.
            ThreadPool.QueueUserWorkItem(SendMessage, asyncResult);
            return asyncResult;
        }
        private void SendMessage(object asyncResult)
        {
            var result = (SendMessageAsyncResult<FdtList<DtmRequestMessage>, FdtList<DtmResponseMessage>>)asyncResult;
            // The DTM call gets no callback. Completion is observed only through the blocking End
            // call below.
            FdtList<DtmResponseMessage> responses;
            try
            {
                var ar = dtmFunction.BeginSendMessages(result.Reqeust, result.ProgressCallBack, null, result.AsyncState);
                // CancelAction exists only after the DTM call has started. A cancel requested before
                // this line has no DTM handle to act on yet.
                result.CancelAction = () => dtmFunction.CancelSendMessages(ar);
                // Waits on this worker thread, not on the caller's, for the DTM responses.
                responses = dtmFunction.EndSendMessages(ar);
            }
            catch (Exception ex)
            {
                // The failure completes the result, and EndSendMessages throws it on the caller's
                // thread.
                result.HandleException(ex, true);
                return;
            }
            result.Complete(responses, true);
        }
        /// <summary>
        /// Cancel sending messages.
        /// Note: DtmObject can refuse an active order. In some conditions, DtmUi also does not want to let DtmObject finish an incomplete transaction. In
        /// both cases, the DtmUi application has to call CancelRoutedMessage.
        /// </summary>
        /// <param name="ar">An IAsyncResult that references the asynchronous sent messages.</param>
        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            // The cast throws InvalidCastException for an IAsyncResult that did not come from
            // BeginSendMessages.
            var result = (SendMessageAsyncResult<FdtList<DtmRequestMessage>, FdtList<DtmResponseMessage>>)asyncResult;
            result.CancellationFlag = true;
            result.CallCancelAction();
        }
        /// <summary>
        /// End sending messages, the thread will waiting until all response messages returned.
        /// </summary>
        /// <param name="ar">An IAsyncResult that references the asynchronous sent messages.</param>
        /// <returns>FdtList<DtmResponseMessage>. The result from a response message. DtmUi can check the
        /// state in the ResponseMessage.MessageId and ResponseMessage.ExpandedIdentifier parameters. The
        /// response messages is in a list because a method is responsible for multiple actions.</returns>
        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            // An explicit cast lets null through, and a null result returns null without waiting.
            var result = (SendMessageAsyncResult<FdtList<DtmRequestMessage>, FdtList<DtmResponseMessage>>)asyncResult;
            if (result != null)
            {
                // Blocks until the worker has completed the result. An exception stored by the
                // worker is thrown on this caller's thread.
                result.AsyncWaitHandle.WaitOne();
                if (result.Exception != null)
                    throw result.Exception;
                return result.Result;
            }
            return null;
        }

        /// <summary>
        /// Notify a DTM-specific event that has occurred.
        /// </summary>
        private DtmUiEventOccuredEventHandler dtmSpecificEventOccured;
        /// <summary>
        /// Lock-free add and remove. Read the field, build a new combined delegate, then publish it
        /// with CompareExchange. If another thread changed the field in the meantime, retry against
        /// the value it saw.
        /// </summary>
        public event DtmUiEventOccuredEventHandler DtmSpecificEventOccured
        {
            add
            {
                DtmUiEventOccuredEventHandler current = dtmSpecificEventOccured;
                DtmUiEventOccuredEventHandler expected;
                do
                {
                    expected = current;
                    DtmUiEventOccuredEventHandler updated = (DtmUiEventOccuredEventHandler)System.Delegate.Combine(expected, value);
                    // Example: thread A reads null while thread B publishes h1. A's exchange
                    // returns h1, not null, so A retries combining onto h1 and h1 is kept.
                    current = System.Threading.Interlocked.CompareExchange(ref dtmSpecificEventOccured, updated, expected);
                } while (current != expected);
            }
            remove
            {
                DtmUiEventOccuredEventHandler current = dtmSpecificEventOccured;
                DtmUiEventOccuredEventHandler expected;
                do
                {
                    expected = current;
                    // Removing a handler that was never added leaves the delegate unchanged. The
                    // exchange still succeeds and the loop ends.
                    DtmUiEventOccuredEventHandler updated = (DtmUiEventOccuredEventHandler)System.Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref dtmSpecificEventOccured, updated, expected);
                } while (current != expected);
            }
        }
        /// <summary>
        /// Handlers run synchronously on the raising thread. An exception in one handler stops the
        /// handlers after it.
        /// </summary>
        public void RaiseDtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
            if (dtmSpecificEventOccured != null)
            {
                dtmSpecificEventOccured(eventMessages);
            }
        }
        /// <summary>
        /// Notify a transaction has finished in a DTM.
        /// </summary>
        private TransactionClosedEventHandler transactionClosed;
        /// <summary>
        /// Same compare-and-swap accessors as DtmSpecificEventOccured.
        /// </summary>
        public event TransactionClosedEventHandler TransactionClosed
        {
            add
            {
                TransactionClosedEventHandler current = transactionClosed;
                TransactionClosedEventHandler expected;
                do
                {
                    expected = current;
                    TransactionClosedEventHandler updated = (TransactionClosedEventHandler)System.Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref transactionClosed, updated, expected);
                } while (current != expected);
            }
            remove
            {
                TransactionClosedEventHandler current = transactionClosed;
                TransactionClosedEventHandler expected;
                do
                {
                    expected = current;
                    TransactionClosedEventHandler updated = (TransactionClosedEventHandler)System.Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref transactionClosed, updated, expected);
                } while (current != expected);
            }
        }

        /// <summary>
        /// Notify a transaction has been committed in a DTM.
        /// </summary>
        private TransactionCommittedEventHandler transactionCommitted;
        /// <summary>
        /// Same compare-and-swap accessors as DtmSpecificEventOccured.
        /// </summary>
        public event TransactionCommittedEventHandler TransactionCommitted
        {
            add
            {
                TransactionCommittedEventHandler current = transactionCommitted;
                TransactionCommittedEventHandler expected;
                do
                {
                    expected = current;
                    TransactionCommittedEventHandler updated = (TransactionCommittedEventHandler)System.Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref transactionCommitted, updated, expected);
                } while (current != expected);
            }
            remove
            {
                TransactionCommittedEventHandler current = transactionCommitted;
                TransactionCommittedEventHandler expected;
                do
                {
                    expected = current;
                    TransactionCommittedEventHandler updated = (TransactionCommittedEventHandler)System.Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref transactionCommitted, updated, expected);
                } while (current != expected);
            }
        }

        /// <summary>
        /// Notify a transaction has started in a DTM.
        /// </summary>
        private TransactionStartedEventHandler transactionStarted;
        /// <summary>
        /// Same compare-and-swap accessors as DtmSpecificEventOccured.
        /// </summary>
        public event TransactionStartedEventHandler TransactionStarted
        {
            add
            {
                TransactionStartedEventHandler current = transactionStarted;
                TransactionStartedEventHandler expected;
                do
                {
                    expected = current;
                    TransactionStartedEventHandler updated = (TransactionStartedEventHandler)System.Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref transactionStarted, updated, expected);
                } while (current != expected);
            }
            remove
            {
                TransactionStartedEventHandler current = transactionStarted;
                TransactionStartedEventHandler expected;
                do
                {
                    expected = current;
                    TransactionStartedEventHandler updated = (TransactionStartedEventHandler)System.Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref transactionStarted, updated, expected);
                } while (current != expected);
            }
        }

        /// <summary>
        /// Return the supported UI messages.
        /// </summary>
        public DtmMessageTypes UiMessageTypes
        {
            get { return uiMessageTypes; }
        }
    }
}
