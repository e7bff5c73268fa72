/*
 * WPF control and function that let the user pick a device revision. On construction a background
 * task asks the DTM for its custom info with a GetCustomInfoRequestMessage and, once it arrives,
 * fills the combo box on the UI thread with the revisions it lists. OK writes the chosen text back
 * into that custom info and sends it with a SetCustomInfoRequestMessage. Then, on the UI thread,
 * it sets the modal result with the revision as a LoginData argument and sends a close request.
 * The nested GuiFunction registers this control as a modal WPF function.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows;
using System.Threading.Tasks;
using System.Windows.Controls;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using DeviceDtm.Dtm.Messages;
using DeviceDtm.Dtm.Configuration;
using System.Windows.Threading;

using Fdt.Dtm.Infrastructure.DataTypes;
using Fdt.Deployment;


namespace DeviceDtm.Gui
{
    /// <summary>
    /// Interaction logic for WpfDeviceRevisionSelectionFunctionControl.xaml
    /// </summary>
    public partial class WpfDeviceRevisionSelectionFunctionControl : YWpfFunction
    {
        private CustomInfo customInfo;

        public WpfDeviceRevisionSelectionFunctionControl()
        {
            InitializeComponent();

            // The custom info is loaded off the UI thread; customInfo stays null until the load
            // finishes, so OK before then does nothing.
            Task task = Task.Factory.StartNew(()=> DevRevSwitchInit());
        }

        private void DevRevSwitchInit()
        {
            var result = new DtmOperation<IEnumerable<DtmResponseMessage>>("DeviceModel.ProcessUiMessages",
                                (DtmOperationContext context, DtmOperationCancellationToken cancelToken) =>
                                {
                                    IAsyncResult res = null;
                                    var requests = new FdtList<DtmRequestMessage>(new GetCustomInfoRequestMessage());
                                    // Execute more background work.
                                    res = base.DtmUiMessaging.BeginSendMessages(requests, null, null, null);
                                    FdtList<DtmResponseMessage> responses = null;
                                    // The pending request stays in the shared handles collection
                                    // only while EndSendMessages waits; the lock guards it because
                                    // both the load here and the OK send add and remove entries.
                                    lock (handles) { handles.Add(res); }
                                    try
                                    {
                                        // A failing send is swallowed, and the operation then
                                        // returns null.
                                        responses = base.DtmUiMessaging.EndSendMessages(res);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    lock (handles) { handles.Remove(res); }
                                    return responses;
                                });
            base.DtmOperation.Start("UiMessage", result);

            IEnumerable<DtmResponseMessage> listResult = new List<DtmResponseMessage>();

            try
            {
                // A cancelled load returns before reading any results, leaving customInfo null so
                // that OK does nothing.
                if (result.IsCancelled)
                {
                    return;
                }

                // Null responses fall into the empty catch and a missing CustomInfo returns early,
                // leaving the combo box unfilled.
                listResult = result.GetResult();

                // If more than one custom-info response arrives, the last one wins.
                foreach (DtmResponseMessage msg in listResult)
                {
                    if (msg is GetCustomInfoResponseMessage)
                    {
                        GetCustomInfoResponseMessage getMessage = (GetCustomInfoResponseMessage)msg;
                        this.customInfo = getMessage.CustomInfo;
                        
                    }
                }

                if (this.customInfo == null)
                {
                    return;
                }

                // This method runs on a thread-pool thread, so the combo box is touched only
                // through the dispatcher.
                base.Dispatcher.BeginInvoke((Action)(() =>
                {
                        var devRevList = this.customInfo.DevRevSwitch.SelectDevRevList;
                        combobox1.ItemsSource = devRevList;
                        combobox1.SelectedIndex = 0;                                    // 最新版を選択状態にする
                }));
            }
            catch (Exception)
            {
            }
        }

        private void ok_Click(object sender, RoutedEventArgs e)
        {
            performOk();
        }

        private void performOk()
        {
            // This covers both a load that is still running and one that failed or was cancelled.
            if (customInfo == null)
            {
                return;
            }

            // Disabling OK first means a second click cannot start another send; nothing here
            // enables it again.
            this.buttonOK.IsEnabled = false;

            // The combo box text is stored before sending, so the outgoing custom info carries the
            // new selection.
            customInfo.DevRevSwitch.SelectedDevRev = combobox1.Text;

            try
            {
                var result = new DtmOperation<IEnumerable<DtmResponseMessage>>("DeviceModel.ProcessUiMessages",
                                    (DtmOperationContext context, DtmOperationCancellationToken cancelToken) =>
                                    {
                                        IAsyncResult res = null;
                                        var requests = new FdtList<DtmRequestMessage>();
                                        requests.Add(new SetCustomInfoRequestMessage(customInfo));

                                        // Execute more background work.
                                        res = base.DtmUiMessaging.BeginSendMessages(requests, null, null, null);
                                        FdtList<DtmResponseMessage> responses = null;
                                        lock (handles) { handles.Add(res); }
                                        try
                                        {
                                            responses = base.DtmUiMessaging.EndSendMessages(res);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        lock (handles) { handles.Remove(res); }

                                        return responses;
                                    });
                base.DtmOperation.Start("UiMessage", result);

                // When cancelled, the function closes with an empty FunctionResult that carries no
                // parameters.
                if (result.IsCancelled)
                {
                    base.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        FunctionResult functionResult = new FunctionResult();
                        base.Function.SetModalResult(functionResult);
                        base.Function.SendCloseRequest();
                    }));
                    return;
                }

                // The responses are not examined; closing below depends only on GetResult
                // returning without an exception, which the outer catch would swallow, leaving the
                // window open.
                var listResult = result.GetResult();

                base.Dispatcher.BeginInvoke((Action)(() =>
                {
                    FunctionResult functionResult = new FunctionResult();
                    // The LoginData argument carries the revision string stored above.
                    functionResult.ResultParameters = new FdtList<FunctionArgument>(new FunctionArgument(CbFunctionArgumentId.LoginData, customInfo.DevRevSwitch.SelectedDevRev));
                    base.Function.SetModalResult(functionResult);
                    base.Function.SendCloseRequest();
                }));


            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Nested function class; its attributes declare a modal WPF function for the device
        /// revision selection ID.
        /// </summary>
        [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Wpf, IsModal = true)]
        [DtmUserInterfaceFunction((long)DeviceDtm.Gui.FunctionId.DeviceRevisionSelectionFunction)]
        public class WpfDeviceRevisionSelectionFunction : GuiFunction
        {

            protected override void Initialize()
            {
            }

            protected override IDtmFunctionControl CreateControl()
            {
                // Reads the attribute declared on this class, so isModal follows the IsModal value
                // set there, which is true.
                DtmUserInterfaceFunctionControlAttribute attr = Attribute.GetCustomAttribute(typeof(WpfDeviceRevisionSelectionFunction), typeof(DtmUserInterfaceFunctionControlAttribute)) as DtmUserInterfaceFunctionControlAttribute;
                if (attr != null)
                {
                    isModal = attr.IsModal;
                }
                // Each call creates a new control, and with it a new background load of the custom
                // info.
                return new WpfDeviceRevisionSelectionFunctionControl();
            }
        }
    }
}
