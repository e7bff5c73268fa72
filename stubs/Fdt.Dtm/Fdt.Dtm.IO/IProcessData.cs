// Stand-in for the FDT 2 standard library type Fdt.Dtm.IO.IProcessData: the process data (IO signals) a DTM offers to the frame.
using System;

namespace Fdt.Dtm.IO
{
    public interface IProcessData
    {
        event ProcessDataChangedEventHandler ProcessDataChanged;

        IAsyncResult BeginGetProcessData(Guid protocolId, AsyncCallback callback, object asyncState);

        ProcessDataInfo EndGetProcessData(IAsyncResult asyncResult);

        void SetIOSignalInfo(Guid protocolId, string id, string frameApplicationTag, bool isLocked);
    }
}
