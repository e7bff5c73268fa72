// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.IDtmFunctions: publishes the DTM function menu to the frame and sends event messages to the open user interfaces.
using Fdt.Dtm.Functions;

namespace Fdt.Dtm.CommonComponent.Contract
{
    public interface IDtmFunctions
    {
        void SetFunctions(FunctionInfo functions);

        void SendUiFunctionEvent(DtmEventMessage eventMessage);
    }
}
