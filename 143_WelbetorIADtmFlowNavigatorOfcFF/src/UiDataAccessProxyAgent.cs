/*
 * Lets UI code send plain OFC request messages through a DTM function and get plain OFC responses
 * back in a callback. ProcessMessage wraps each request with a new Guid into an
 * OfcDtmRequestMessage. ProcessOfcDtmRequest copies these into an FdtList and starts
 * BeginSendMessages. Its completion lambda then ends the call and unwraps the responses. When the
 * function is OfcFunction, that lambda runs on a thread-pool thread.
 */
namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using Fdt;
    using Fdt.Dtm;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Dtm.Ofc.Functions.Datatypes.Messages;
    using Welbetor.IA.Ofc.Datatypes.Messages;
    using Welbetor.IA.Ofc.Interfaces;
    #endregion

    public class UiDataAccessProxyAgent : IUiDataAccessProxyAgent
    {
        /// <summary>
        /// DTM Function
        /// </summary>
        private IYDtmFunction dtmFunction;

        public UiDataAccessProxyAgent(IYDtmFunction dtmFunction)
        {
            this.dtmFunction = dtmFunction;
        }

        public void ProcessMessage(List<OfcRequestMessage> requests, Action<List<OfcResponseMessage>> callback = null)
        {
            // Null or empty input sends nothing, and the callback is never invoked.
            if (requests != null && requests.Count > 0)
            {
                List<OfcDtmRequestMessage> ofcDtmReq = new List<OfcDtmRequestMessage>();

                // A fresh Guid is made for each request, and the input order is kept.
                requests.ForEach(r => ofcDtmReq.Add(new OfcDtmRequestMessage(Guid.NewGuid(),r)));
                ProcessOfcDtmRequest(ofcDtmReq, callback);
            }
        }

        private void ProcessOfcDtmRequest(List<OfcDtmRequestMessage> requests, Action<List<OfcResponseMessage>> callback)
        {
            FdtList<DtmRequestMessage> dtmRequests = new FdtList<DtmRequestMessage>();
            requests.ForEach(ofcReq => dtmRequests.Add(ofcReq));

            FdtList<DtmResponseMessage> result = null;
            // No progress callback or state is passed; the method returns at once and all
            // remaining work happens in the lambda.
            dtmFunction.BeginSendMessages(dtmRequests, null, a =>
            {
                try
                {
                    result = this.dtmFunction.EndSendMessages(a);
                }
                catch (Exception ex)
                {
                    // A failed send answers each request with null, as a handler answers a failed read.
                    result = new FdtList<DtmResponseMessage>();
                    requests.ForEach(r => result.Add(new OfcDtmResponseMessage(null)));
                }

                var ofcResponse = new List<OfcResponseMessage>();
                // The callback is only called when at least one response came back.
                if (result != null && result.Count > 0)
                {
                    // Each response must be an OfcDtmResponseMessage: the as cast gives null for
                    // any other type, and reading OfcResponseMessage from it then throws.
                    result.ForEach(r => ofcResponse.Add((r as OfcDtmResponseMessage).OfcResponseMessage));

                    if (callback != null)
                    {
                        callback(ofcResponse);
                    }
                }
            }, null);
        }

         private List<OfcResponseMessage> ProcessResponse(IAsyncResult result)
        {
            var ofcResponse = new List<OfcResponseMessage>();
            FdtList<DtmResponseMessage> dtmResponses = null;
            try
            {
                dtmResponses = this.dtmFunction.EndSendMessages(result);
            }
            catch (Exception ex)
            {
            }

            if (dtmResponses != null && dtmResponses.Count > 0)
            {
                dtmResponses.ForEach(r => ofcResponse.Add((r as OfcDtmResponseMessage).OfcResponseMessage));
            }

            return ofcResponse;
        }
    }
}
