// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.IChildScanning: scans a communication channel of the DTM for connected devices.
using System;
using Fdt.Communication;

namespace Fdt.Dtm.CommonComponent.Contract
{
    public interface IChildScanning
    {
        IAsyncResult BeginScanRequest(string channelId, ScanRequest request, ProgressCallback<FdtList<DeviceScanInfo>> progress, AsyncCallback callback, object asyncState);

        void CancelScanRequest(IAsyncResult asyncResult);

        FdtList<DeviceScanInfo> EndScanRequest(IAsyncResult asyncResult);
    }
}
