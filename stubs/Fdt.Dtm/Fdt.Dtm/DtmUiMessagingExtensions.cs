// Stand-in for the shorter forms of IDtmUiMessaging.BeginSendMessages in the FDT 2 standard library: the progress callback, the completion callback and the async state may be left out.
using System;

namespace Fdt.Dtm
{
    public static class DtmUiMessagingExtensions
    {
        public static IAsyncResult BeginSendMessages(this IDtmUiMessaging messaging, FdtList<DtmRequestMessage> requestMessages)
        {
            return messaging.BeginSendMessages(requestMessages, null, null, null);
        }

        public static IAsyncResult BeginSendMessages(this IDtmUiMessaging messaging, FdtList<DtmRequestMessage> requestMessages, AsyncCallback callback)
        {
            return messaging.BeginSendMessages(requestMessages, null, callback, null);
        }

        public static IAsyncResult BeginSendMessages(this IDtmUiMessaging messaging, FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback)
        {
            return messaging.BeginSendMessages(requestMessages, progress, callback, null);
        }
    }
}
