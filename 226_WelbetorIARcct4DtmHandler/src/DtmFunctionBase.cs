using System;
using System.Collections.Generic;
using Fdt;
using Fdt.Dtm;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Rcct4.Dtm.Handler
{
    /// <summary>
    /// Base of the Rcct4 DTM functions that answer through a DtmRequestHandler chain: runs every
    /// request message of a batch through the RequestHandler of the derived class, on a
    /// thread-pool thread.
    /// </summary>
    public abstract class DtmFunctionBase : IYDtmFunction
    {
        /// <summary>
        /// The pipe into the FDT frame; set by Initialize before the first request.
        /// </summary>
        protected IFunctionAdaptor functionAdaptor;

        /// <summary>
        /// The delegate of the latest BeginSendMessages call, ended by EndSendMessages.
        /// </summary>
        protected Func<FdtList<DtmResponseMessage>> funcResult;

        /// <summary>
        /// Gets the handler that processes the request messages of this function.
        /// </summary>
        public abstract DtmRequestHandler RequestHandler { get; }

        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            var response = new FdtList<DtmResponseMessage>();
            IAsyncResult ret = null;
            if (requestMessages != null && requestMessages.Count > 0)
            {
                // One response per request, in request order.
                funcResult = () =>
                {
                    foreach (DtmRequestMessage requestMessage in requestMessages)
                    {
                        var m = (AdvancedFunctionDtmRequestMessage)requestMessage;
                        response.Add(RequestHandler.ProcessDtmMessage(m));
                    }

                    return response;
                };

                ret = funcResult.BeginInvoke(callback, asyncState);
            }

            return ret;
        }

        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            throw new NotImplementedException();
        }

        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            FdtList<DtmResponseMessage> result = null;

            if (asyncResult != null)
            {
                result = funcResult.EndInvoke(asyncResult);
            }

            return result;
        }

        public IEnumerable<ParameterInfo> GetParameterInfoCollection()
        {
            throw new NotImplementedException();
        }

        public void Initialize(IFunctionAdaptor functionComponent)
        {
            this.functionAdaptor = functionComponent;
        }
    }
}
