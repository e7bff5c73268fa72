/*
 * Defines a non-modal WPF user-interface function for online parameters. Initialize gives the
 * function two standard actions, OK and Cancel, and CreateControl copies the thread's culture into
 * its UI culture, logs the creation and returns a new OnlineParameterMainViewControl.
 */
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure.UserInterface;
using System.Threading;
using Fdt.Deployment;


namespace DeviceDtm.Gui
{
    /// <summary>
    /// OnlineParameterMainView 
    /// </summary>
    [DtmUserInterfaceFunctionControlAttribute(Fdt.Deployment.UiControlType.Wpf,
      IsModal = false)]
    [DtmUserInterfaceFunctionAttribute((long)DeviceDtm.Gui.FunctionId.OnlineParameterMainView)]
    public class OnlineParameterMainView : GuiFunction
    {
        protected override void Initialize()
        {
            // ファンクションアクションの追加
            Fdt.FdtList<StandardActionItem> actionItemList = new Fdt.FdtList<StandardActionItem>();
            actionItemList.Add(new StandardActionItem(true, StandardActionId.OK));
            actionItemList.Add(new StandardActionItem(false, StandardActionId.Cancel));
            Function.SetStandardActions(actionItemList);
        }

        protected override IDtmFunctionControl CreateControl()
        {
            // CurrentUIcultureを変更
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            GuiComponent.Logger.LogInfo(this, "OnlineParameterMainView is Created.");

            // Each call builds a new control; nothing is cached between calls.
            return new OnlineParameterMainViewControl();
        }
    }
}
