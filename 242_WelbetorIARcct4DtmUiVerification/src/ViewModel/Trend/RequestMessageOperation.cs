/*
 * Sends one DTM request through the UI function component's messaging interface and hands the
 * single reply to a callback. GetDtmUiMessaging and GetInvokeId follow the context chain with null
 * checks and return null or Guid.Empty when a link is missing. ProcessMessage wraps the request in
 * a one-item FdtList and starts BeginSendMessages. In the completion callback it fetches the
 * messaging object again to call EndSendMessages.
 */
using System;
using System.Linq;

using Fdt.Datatypes;
using Fdt.Dtm;

using Welbetor.IA.Rcct.Common;

using IDtmUiMessaging = Fdt.Dtm.IDtmUiMessaging;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    internal static class RequestMessageOperation
    {
        private static IDtmUiMessaging GetDtmUiMessaging(VerificationFunctionContext context)
        {
            if (context != null && context.UiFunctionComponent != null)
            {
                return context.UiFunctionComponent.DtmUiMessaging;
            }

            return null;
        }

        /// <summary>
        /// Returns the InvokeId.
        /// </summary>
        public static Guid GetInvokeId(VerificationFunctionContext context)
        {
            if (context != null
                && context.UiFunctionComponent != null
                && context.UiFunctionComponent.Function != null)
            {
                return context.UiFunctionComponent.Function.InvokeId;
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Asynchronous operations of equipment communication.
        /// </summary>
        public static void ProcessMessage(VerificationFunctionContext context, DtmRequestMessage requestMessage,
                                          Action<DtmResponseMessage> callback = null)
        {
            var requestMessages = new FdtList<DtmRequestMessage>{requestMessage};

            GetDtmUiMessaging(context).BeginSendMessages(requestMessages, null,
                asyncResult =>
                {
                    FdtList<DtmResponseMessage> responseMessages = null;
                    try
                    {
                        responseMessages = GetDtmUiMessaging(context).EndSendMessages(asyncResult);
                    }
                    catch (Exception e)
                    {
                        // A failing EndSendMessages is only logged; the callback still runs, and
                        // it receives null.
                        LoggerUtility.Log(e.Message, e.StackTrace);
                    }

                    DtmResponseMessage responseMessage = null;
                    if (responseMessages != null)
                    {
                        // Only the first response is passed on, and an empty list gives null.
                        responseMessage = responseMessages.FirstOrDefault();
                    }

                    // The callback is optional; without one, the response is dropped once the send
                    // completes.
                    if (callback != null)
                    {
                        callback(responseMessage);
                    }
                }, null);
        }
    }
}
