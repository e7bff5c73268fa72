/*
 * Registers the DTM user interface function with id 8001 as a non-modal WPF control and gives the
 * base class an agent bound to ServiceTypes.Service1, passing this instance for both remaining
 * arguments.
 */
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Welbetor.IA.DRS.Service.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.DRS.Service.UI.AFP;

namespace Welbetor.IA.Dtm.DRS.Service.UI
{
    [DtmUserInterfaceFunction(8001)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf, IsModal = false)]
    public class DRSService1UiFunction : DRSServiceUiFunction
    {
        protected override Welbetor.IA.DRS.Service.UI.AFP.UserControlAgent CreateUserControlAgent()
        {
            return new UserControlAgent(ServiceTypes.Service1, this, this);
        }
    }
}
