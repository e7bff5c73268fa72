/*
 * Same as the first service function except for its attribute number and the
 * Service2UserControlAgent it creates for the shared base.
 */
namespace Welbetor.IA.Dtm.EJX910.Service.UI
{
    using Fdt.Dtm.CommonComponent.Contract.Configuration;
    using Fdt.Dtm.CommonComponent.Infrastructure;
    using Fdt.Deployment;
    using Welbetor.IA.EJX910.Service.UI;

    [DtmUserInterfaceFunctionAttribute(9002)]
    [DtmUserInterfaceFunctionControlAttribute(Fdt.Deployment.UiControlType.Wpf, IsModal = false)]
    public class Service2UIFunction : ServiceUIFunction
    {
        /// <summary>
        /// Also runs inside the base constructor.
        /// </summary>
        protected override UserControlAgent CreateUserControlAgent()
        {
            return new Service2UserControlAgent(this, this);
        }
    }
}
