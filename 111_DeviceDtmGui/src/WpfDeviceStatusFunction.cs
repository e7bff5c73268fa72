/*
 * Marks this class as a non-modal WPF user-interface function with identifier 4, sets its standard
 * actions when initialized, and creates the device status control that does the actual work.
 */
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Infrastructure.UserInterface;
using System.Threading;
using Fdt.Deployment;

namespace DeviceDtm.Gui
{
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Wpf, IsModal = false)]
    [DtmUserInterfaceFunctionAttribute(4)]
    public class WpfDeviceStatusFunction : GuiFunction
    {
        /// <summary>
        /// DTM機能に右上に表示されるのウィンドウ閉じるのボタンを表示させるかを設定。
        /// また、DTM機能の強制終了を許可するかを設定。
        /// （ReturnToHostWindowはWIndowsのウイNドウを閉じるのボタンに相当）
        /// </summary>
        protected override void Initialize()
        {
            // Close is added with true and ReturnToHostWindow with false, and both go to the
            // function in one SetStandardActions call.
            Fdt.FdtList<Fdt.Dtm.Functions.StandardActionItem> list = new Fdt.FdtList<Fdt.Dtm.Functions.StandardActionItem>();
            list.Add(new Fdt.Dtm.Functions.StandardActionItem(true, Fdt.Dtm.Functions.StandardActionId.Close));
            list.Add(new Fdt.Dtm.Functions.StandardActionItem(false, Fdt.Dtm.Functions.StandardActionId.ReturnToHostWindow));
            base.Function.SetStandardActions(list);
        }

        /// <summary>
        /// UIの生成
        /// </summary>
        /// <returns></returns>
        protected override IDtmFunctionControl CreateControl()
        {
            // The thread's UI culture is set to its formatting culture before the control is
            // built, so the control's resources follow that culture.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            return new WpfDeviceStatusFunctionControl();
        }
    }
}
