// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.IDtmFrameApplication: the frame services a DTM uses.
using Fdt.Frame.Ui;

namespace Fdt.Dtm.CommonComponent.Contract
{
    public interface IDtmFrameApplication
    {
        IFrameUi FrameUi { get; }

        Fdt.Frame.IAuditTrail AuditTrail { get; }
    }
}
