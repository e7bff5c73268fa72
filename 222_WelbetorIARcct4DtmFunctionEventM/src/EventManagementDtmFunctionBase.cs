namespace Welbetor.IA.Rcct4.Dtm.Function.EventManagement
{
    using Fdt;
    using Fdt.Dtm;
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Rcct4.Dtm.Handler;
    using Welbetor.IA.Rcct4.Dtm.HandlerCreator;
    using Welbetor.IA.Rcct4.Dtm.Parameters;
    using Welbetor.IA.Rcct.Common.DataTypes;
    using Welbetor.IA.Rcct.Common.Utilities;

    /// <summary>
    /// The base class for Event management DTM Function
    /// </summary>
    public abstract class EventManagementDtmFunctionBase : IYDtmFunction
    {
        /// <summary> Function adaptor interface </summary>
        private IFunctionAdaptor functionAdaptor;

        /// <summary> Request handler for DTM </summary>
        private DtmRequestHandler requestHandler;

        /// <summary> Function delegate that returns the result of the DTM process </summary>
        private Func<FdtList<DtmResponseMessage>> funcResult;

        /// <summary>
        /// Gets the request handler for the DTM
        /// </summary>
        public DtmRequestHandler RequestHandler
        {
            get
            {
                // Built once on first use, so Initialize must have run first or the creator
                // receives a null adaptor; the check is not locked, so two threads reaching it
                // together can each build a handler.
                if (this.requestHandler == null)
                {
                    // Passing null to GetMessageHandler is kept as it stands; the event parameters
                    // are read here, on first access, not at construction.
                    this.requestHandler = new EventManagementHandlerCreator(this.functionAdaptor, this.GetEventParameters()).GetMessageHandler(null);
                }

                return this.requestHandler;
            }
        }

        /// <summary>
        /// Get Parameters
        /// </summary>
        /// <returns>parameters</returns>
        protected abstract IEnumerable<RCCTEventParametersInfo> GetParams();

        /// <summary>
        /// Begins asynchronously sending DTM messages
        /// </summary>
        /// <param name="requestMessages">Request messages that should be processed in the DTM</param>
        /// <param name="progress">The object that receives progress notifications as requests are processed</param>
        /// <param name="callback">The System.AsyncCallback delegate</param>
        /// <param name="asyncState">User-provided object that distinguishes this particular asynchronous request from other requests</param>
        /// <returns>An System.IAsyncResult that represents the asynchronous operation, which could still be pending.</returns>
        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            FdtList<DtmResponseMessage> response = new FdtList<DtmResponseMessage>();
            IAsyncResult result = null;

            // A null or empty request list starts no work and returns a null IAsyncResult, which
            // EndSendMessages then answers with a null result.
            if (requestMessages != null && requestMessages.Count > 0)
            {
                // The delegate is stored in a field. EndSendMessages calls EndInvoke on the
                // delegate that started each result, so a second Begin call does not affect it.
                this.funcResult = () =>
                {
                    // Requests run in order on a pool thread, and each must be an
                    // AdvancedFunctionDtmRequestMessage or the cast throws; the exception surfaces
                    // from EndInvoke.
                    foreach (var req in requestMessages)
                    {
                        var request = (AdvancedFunctionDtmRequestMessage)req;
                        AdvancedFunctionDtmResponseMessage resp = this.RequestHandler.ProcessDtmMessage(request);
                        // One response per request, in request order, so two requests yield a list
                        // of two.
                        response.Add(resp);
                    }

                    return response;
                };

                // The caller's callback and state are passed on, so the callback is invoked when
                // the work completes and asyncState is reflected in the returned IAsyncResult.
                result = this.funcResult.BeginInvoke(callback, asyncState);
            }

            return result;
        }

        /// <summary>
        /// Aborts the request that is represented by the output parameter of System.IDtm.BeginSendMessages(Fdt.FdtList{Fdt.Dtm.DtmRequestMessage},Fdt.ProgressCallback{Fdt.FdtList{Fdt.Dtm.DtmResponseMessage}},System.AsyncCallback,System.Object)
        /// </summary>
        /// <param name="asyncResult">An System.IAsyncResult that represents the asynchronous operation that is returned by the output parameter of System.IDtm.BeginSendMessages(Fdt.FdtList{Fdt.Dtm.DtmRequestMessage},Fdt.ProgressCallback{Fdt.FdtList{Fdt.Dtm.DtmResponseMessage}},System.AsyncCallback,System.Object)</param>
        public void CancelSendMessages(IAsyncResult asyncResult)
        {
        }

        /// <summary>
        /// Ends the asynchronous operation
        /// </summary>
        /// <param name="asyncResult">An System.IAsyncResult that represents the asynchronous operation</param>
        /// <returns>A collection of responses that represents the result of the asynchronous operation</returns>
        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            FdtList<DtmResponseMessage> result = null;

            // A null handle means nothing was started, so null is returned without touching the
            // delegate.
            if (asyncResult != null)
            {
                // Blocks until the background loop finishes and rethrows any exception it raised.
                result = ((Func<FdtList<DtmResponseMessage>>)((System.Runtime.Remoting.Messaging.AsyncResult)asyncResult).AsyncDelegate).EndInvoke(asyncResult);
            }

            return result;
        }

        /// <summary>
        /// Gets a list of the function parameters
        /// </summary>
        /// <returns>A collection of parameters. If the Dtm doesn't provide any input parameters then return null.</returns>
        public IEnumerable<ParameterInfo> GetParameterInfoCollection()
        {
            return null;
        }

        /// <summary>
        /// Initializes all communication with a component and provides a callback object that a DTM can call to communicate with the FDT application.
        /// </summary>
        /// <param name="functionComponent">Reference to a main function interface in a DTM</param>
        public void Initialize(IFunctionAdaptor functionComponent)
        {
            this.functionAdaptor = functionComponent;
        }

        /// <summary>
        /// Method that builds the event management parameter configuration from the parameters
        /// </summary>
        /// <returns>The parameter values</returns>
        private RcctEventParametersConfiguration GetEventParameters()
        {
            // GetParams is called each time this runs, and RequestHandler calls it only once per
            // instance.
            return new RcctEventParametersConfiguration()
            {
                Parameters = this.GetParams()
            };
        }
    }
}
