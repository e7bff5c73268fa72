/*
 * A non-modal WPF user-interface function, number 7, whose CreateControl returns a new
 * WpfTORSADEXFunctionControl without changing the thread culture or the modal flag.
 */
using CondensedStatus.Infrastructure;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dtm.QualeNor.TORSADEX;
using Fdt.Deployment;

namespace DeviceDtm.Gui
{
    [DtmUserInterfaceFunction(7)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Wpf, IsModal = false)]
    public class WpfTORSADEXFunction : GuiFunction
    {
        protected override IDtmFunctionControl CreateControl()
        {
            return new WpfTORSADEXFunctionControl();
        }
    }
}
