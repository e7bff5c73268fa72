/*
 * Non-modal WPF UI function that differs from its base only by supplying a
 * Service1UserControlAgent.
 */
namespace Welbetor.IA.Dtm.EJX910.Service.UI
{
    using Fdt.Deployment;
    using Fdt.Dtm.CommonComponent.Contract.Configuration;
    using Welbetor.IA.EJX910.Service.UI;

    [DtmUserInterfaceFunctionAttribute(9001)]
    [DtmUserInterfaceFunctionControlAttribute(UiControlType.Wpf, IsModal = false)]
    public class Service1UIFunction : ServiceUIFunction
    {
        /// <summary>
        /// Runs inside the base constructor, before any subclass state exists.
        /// </summary>
        protected override UserControlAgent CreateUserControlAgent()
        {
            return new Service1UserControlAgent(this, this);
        }
    }
}
