// Stand-in for the FDT 2 standard library type Fdt.Dtm.IHardwareInformation: reads the identification of the hardware a DTM is connected to.
using System;

namespace Fdt.Dtm
{
    public interface IHardwareInformation
    {
        IAsyncResult BeginHardwareScan(Guid protocolId, ProgressCallback progress, AsyncCallback callback, object asyncState);

        void CancelHardwareScan(IAsyncResult asyncResult);

        DeviceScanInfo EndHardwareScan(IAsyncResult asyncResult);
    }
}
