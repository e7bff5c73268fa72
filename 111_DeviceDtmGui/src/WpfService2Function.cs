/*
 * Registers a non-modal WPF user-interface function under ID 1001 that hosts
 * WpfService2FunctionControl. Initialize gives the framework two standard actions, and
 * CreateControl builds the control when it is asked for.
 */
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Functions;
using Fdt;
using Fdt.Deployment;

namespace DeviceDtm.Gui
{
    [DtmUserInterfaceFunctionAttribute(1001)]
    [DtmUserInterfaceFunctionControlAttribute(Fdt.Deployment.UiControlType.Wpf, IsModal = false)]
    public class WpfService2Function : GuiFunction
    {
        protected override void Initialize()
        {
            FdtList<StandardActionItem> standardActions = new FdtList<StandardActionItem>();
            // WpfService2FunctionControl.InvokeStandardAction reacts only to ApplyAndClose, which
            // it turns into a close request.
            standardActions.Add(new StandardActionItem(true, StandardActionId.ApplyAndClose));
            standardActions.Add(new StandardActionItem(false, StandardActionId.Close));
            Function.SetStandardActions(standardActions);
        }

        protected override IDtmFunctionControl CreateControl()
        {
            // Culture setting of thread
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // UI control.
            return new WpfService2FunctionControl();
        }
    }
}
