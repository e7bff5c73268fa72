// Stand-in for the FDT 2 standard library type Fdt.Dtm.IDtmUiMessaging: the message channel between a DTM user interface and its DTM: requests go to the DTM and come back as responses, events come from the DTM.
using System;

namespace Fdt.Dtm
{
    public interface IDtmUiMessaging
    {
        event DtmUiEventOccuredEventHandler DtmSpecificEventOccured;

        IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState);

        void CancelSendMessages(IAsyncResult asyncResult);

        FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult);
    }
}
