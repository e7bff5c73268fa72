/*
 * Registers a non-modal WPF user-interface function under ID 11 that hosts
 * WpfTCUserTableFunctionControl. Initialize supplies two standard actions, ApplyAndClose and
 * Close. CreateControl copies the thread's culture into its UI culture before building the
 * control.
 */
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Functions;
using Fdt;
using Fdt.Deployment;

namespace DeviceDtm.Gui
{
    [DtmUserInterfaceFunctionAttribute(11)]
    [DtmUserInterfaceFunctionControlAttribute(Fdt.Deployment.UiControlType.Wpf, IsModal = false)]
    public class WpfTCUserTableFunction : GuiFunction
    {
        protected override void Initialize()
        {
            FdtList<StandardActionItem> standardActions = new FdtList<StandardActionItem>();
            standardActions.Add(new StandardActionItem(true, StandardActionId.ApplyAndClose));
            standardActions.Add(new StandardActionItem(false, StandardActionId.Close));
            Function.SetStandardActions(standardActions);
        }

        /// <summary>
        /// The culture copy affects only the thread that calls this method, and the control is
        /// built on that thread after the copy.
        /// </summary>
        protected override IDtmFunctionControl CreateControl()
        {
            // Culture setting of thread
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // UI control.
            return new WpfTCUserTableFunctionControl();
        }
    }
}
