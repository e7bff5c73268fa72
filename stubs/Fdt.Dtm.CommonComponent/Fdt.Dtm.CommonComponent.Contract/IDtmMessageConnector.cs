// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.IDtmMessageConnector: receives messages other DTMs send to this DTM.
using System;
using System.Collections.Generic;

namespace Fdt.Dtm.CommonComponent.Contract
{
    public interface IDtmMessageConnector
    {
        IEnumerable<Type> KnownMessageTypes { get; }

        IAsyncResult BeginProcessMessages(IEnumerable<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, AsyncCallback callback, object asyncState);

        void CancelProcessMessages(IAsyncResult asyncResult);

        IEnumerable<DtmResponseMessage> EndProcessMessages(IAsyncResult asyncResult);
    }
}
