/*
 * Answers GetOnlineStateRequestMessage requests by asking the DTM for its online state, and
 * forwards any other request to the successor. The reply becomes a GetOnlineStateResponseMessage
 * that holds true only for DtmOnlineState.Online. The work runs in a synchronous DtmOperation on
 * the generator thread type. The caller's callback is captured by an inline completion delegate
 * instead of being passed as async state.
 */
using System;
using System.Linq;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct.Dtm.Message.Common;
using Welbetor.IA.Rcct4.Message.Request;
using Welbetor.IA.Rcct4.Message.Response;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Concentration.UiHandler
{
    internal class DtmOnlineStateUiHandler : BaseUiHandler
    {
        internal DtmOnlineStateUiHandler(IUserInterfaceFunctionComponent dtmComponent)
            : base(dtmComponent)
        {
        }

        internal override void ProcessMessage(
            RcctBaseRequestMessage rcctRequestMessage,
            Action<RcctBaseResponseMessage> callback = null)
        {
            // The as-cast doubles as the type test: a null or differently typed request yields
            // null and is forwarded.
            GetOnlineStateRequestMessage getOnlineState = rcctRequestMessage as GetOnlineStateRequestMessage;

            if (getOnlineState == null)
            {
                if (Successor != null)
                {
                    Successor.ProcessMessage(rcctRequestMessage, callback);
                }

                return;
            }

            string operationName = "GetDtmOnlineState";

            DtmOperation operation = new DtmOperation(
                operationName,
                delegate(DtmOperationContext context)
                {
                    FdtList<DtmRequestMessage> dtmRequests = new FdtList<DtmRequestMessage>();
                    dtmRequests.Add(new GetDtmOnlineStateRequestMessage(dtmComponent.Function.InvokeId));

                    dtmComponent.DtmUiMessaging.BeginSendMessages(dtmRequests, null, delegate(IAsyncResult asyncResult)
                    {
                        FdtList<DtmResponseMessage> dtmResponses = null;
                        // An exception from EndSendMessages is caught and discarded, which leaves
                        // dtmResponses null, so the callback receives null instead of a response.
                        try
                        {
                            dtmResponses = dtmComponent.DtmUiMessaging.EndSendMessages(asyncResult);
                        }
                        catch (Exception)
                        {
                        }

                        GetOnlineStateResponseMessage res = null;

                        if (dtmResponses != null)
                        {
                            // Only the first response is read; if it is not a
                            // GetDtmOnlineStateResponseMessage, res stays null.
                            GetDtmOnlineStateResponseMessage getOnlineResponse =
                                dtmResponses.First() as GetDtmOnlineStateResponseMessage;
                            if (getOnlineResponse != null)
                            {
                                res = new GetOnlineStateResponseMessage(
                                        getOnlineResponse.OnlineState ==
                                        DtmOnlineState.Online);
                            }
                        }

                        // The callback is invoked on every completion, with null whenever no
                        // usable reply was obtained, so callers must accept a null response.
                        if (callback != null)
                        {
                            callback.Invoke(res);
                        }
                    },null);
                });

            dtmComponent.DtmOperation.Start(
                operationName,
                operation,
                DtmOperationExecutionType.Synchronous,
                DtmOperationThreadType.Generator);
        }
    }
}
