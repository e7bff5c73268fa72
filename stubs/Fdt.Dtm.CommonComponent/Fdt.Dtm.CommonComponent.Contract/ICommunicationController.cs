// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.ICommunicationController: controls the communication of a DTM with its parent channel: started when the frame allows communication, stopped when it withdraws it.
using System;

namespace Fdt.Dtm.CommonComponent.Contract
{
    public interface ICommunicationController
    {
        void StartCommunication(ConnectMode onlineConnectMode);

        IAsyncResult BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState);

        void EndStopCommunication(IAsyncResult asyncResult);
    }
}
