// Stand-in for the FDT 2 standard library type Fdt.Dtm.DataAccess.IData: reading and writing the accessible data of a DTM (instance or device data) by id, with change events.
using System;

namespace Fdt.Dtm.DataAccess
{
    public interface IData
    {
        event DataInfoChangedEventHandler DataInfoChanged;

        event DataInfoChangedEventHandler DataValueChanged;

        event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged;

        ModificationInDtm ModifiedInDtm { get; }

        IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState);

        void CancelGetDataInfo(IAsyncResult asyncResult);

        DataInfo EndGetDataInfo(IAsyncResult asyncResult);

        IAsyncResult BeginRead(FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState);

        void CancelRead(IAsyncResult asyncResult);

        FdtList<ResponseInfo> EndRead(IAsyncResult asyncResult);

        IAsyncResult BeginWrite(FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState);

        void CancelWrite(IAsyncResult asyncResult);

        FdtList<ResponseInfo> EndWrite(IAsyncResult asyncResult);
    }
}
