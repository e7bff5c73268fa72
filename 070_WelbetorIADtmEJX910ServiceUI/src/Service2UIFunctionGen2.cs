/*
 * Registers a non-modal WPF user interface function, number 9004, whose own code only picks the
 * user control agent that the inherited ServiceUIFunction logic works with.
 */
using System.Windows;

using Welbetor.IA.Dtm.AdvanceFunction.UI;
using Welbetor.IA.EJX910.Service.UI;
using Welbetor.IA.WPF.Toolkit.MVVM;

using Fdt.Deployment;
using Fdt.Dtm.CommonComponent.Contract.Configuration;

namespace Welbetor.IA.Dtm.EJX910.Service.UI
{
    /// <summary>
    /// Service UI Function class object that references Service2UserControlAgentGen2
    /// </summary>
    [DtmUserInterfaceFunction(9004)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf, IsModal = false)]
    public class Service2UIFunctionGen2 : ServiceUIFunction
    {
        protected override UserControlAgent CreateUserControlAgent()
        {
            // The same instance fills both constructor arguments, and each call builds a new
            // agent.
            return new Service2UserControlAgentGen2(this, this);
        }

    }
}
