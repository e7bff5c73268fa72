/*
 * A non-modal WPF user-interface function, number 1000: Initialize registers Close and OK standard
 * actions with the host, and CreateControl builds a WpfService1FunctionControl.
 */
using Fdt;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dtm.QualeNor.Service;
using Fdt.Deployment;

namespace DeviceDtm.Gui
{
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Wpf, IsModal = false)]
    [DtmUserInterfaceFunction(1000)]
    public class WpfService1Function : GuiFunction
    {
        protected override void Initialize()
        {
            FdtList<StandardActionItem> standardActionList = new FdtList<StandardActionItem>();

            // The flags are the reverse of the offline parameter view's: Close goes in with true
            // and OK with false.
            standardActionList.Add(new StandardActionItem(true, StandardActionId.Close));
            standardActionList.Add(new StandardActionItem(false, StandardActionId.OK));
            this.Function.SetStandardActions(standardActionList);
        }

        protected override IDtmFunctionControl CreateControl()
        {
            // Matches the UI culture to the formatting culture before the control is created.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            return new WpfService1FunctionControl();
        }

    }
}
