/*
 * Hosts a loop test view inside a DTM function window. OnDtmFunctionInit starts UiInit, which runs
 * CreateDevice on a worker task. Only if that returns without an exception does UiInit start
 * MainArea_Loaded on another task. MainArea_Loaded reads device information, issues one device
 * request, and builds the LoopTestView in the request's callback through DispatchCall.
 * OnDtmFunctionClose closes that view, then waits for each pending message handle in the shared
 * handles list before clearing it, and WpfLoopTestRCCT3Output1Function registers the control as
 * the loop test function.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Fdt;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dtm.QualeNor;
using Welbetor.Dtm.EddlViewControl;
using System.Threading.Tasks;
using System.Threading;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Deployment;

namespace DeviceDtm.Gui
{
    /// <summary>
    /// WpfLoopTestFunctionRCCT3Output1.xaml の相互作用ロジック
    /// </summary>
    public partial class WpfLoopTestFunctionRCCT3Output1Control : YWpfFunction
    {
        /// <summary>
        /// Stays null until the communication callback in MainArea_Loaded creates the view;
        /// OnDtmFunctionClose checks it, so closing before the view exists skips the view close
        /// step.
        /// </summary>
        LoopTestView loopTest;

        /// <summary>
        /// constructor
        /// </summary>
        public WpfLoopTestFunctionRCCT3Output1Control()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ユーザーインターフェース初期化。
        /// </summary>
        public void UiInit()
        {
            // The work runs on pool threads, so UiInit returns at once; any exception from
            // CreateDevice is turned into a false result instead of reaching the caller.
            Task<bool>.Factory.StartNew(() =>
            {
                try
                {
                    WpfFunction_Loaded();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }).ContinueWith(result =>
            {
                // A false result means CreateDevice threw, and then no view is built at all.
                if (result.Result == false)
                {
                    return;
                }

                try
                {
                    // Started as a separate task so the continuation ends right away; this try
                    // covers only starting the task.
                    Task.Factory.StartNew(() => MainArea_Loaded());
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            });
        }

        /// <summary>
        /// メイン ウィンドウが読み込まれたときに発生します。
        /// </summary>
        void WpfFunction_Loaded()
        {

            CreateDevice();
        }

        void MainArea_Loaded()
        {
            IWpfEddlCommunicateFunction mainWindow = this;
            string model = "EJX HART7";
            string manufacturerId = "";
            string devTypeId = "0x3751";
            string devRev = "0x000a";
            string udIdentDevRev;
            string udIdentSwRev;

            // The out arguments supply the model, device type and revision values that are passed
            // on to the view.
            ReadDeviceInformation(out model, out manufacturerId, out devTypeId, out devRev, out udIdentDevRev, out udIdentSwRev);

            // The callback builds the view whether or not the request failed; only the revision
            // depends on a successful response.
            mainWindow.CommunicationDevice(0, null, (response, responseCode, deviceStatus, commError) =>
            {
                if (false == commError.IsCommunicationError)
                {
                    // Byte 7 of the response replaces devRev as lowercase hex of at least two
                    // digits, e.g. 10 gives "0a"; on a communication error devRev keeps the value
                    // read above.
                    UInt32 devRevdec = Convert.ToUInt32(response[7]);
                    devRev = devRevdec.ToString("x2");
                }

                // This method runs on a worker task, so creating the view and adding it to the
                // grid are passed to DispatchCall.
                DispatchCall(() =>
                {
                    loopTest = new LoopTestView(ref mainWindow, model, devTypeId, devRev, 9);
                    LoopTestMainGrid.Children.Add(loopTest);
                }, true);
            });
        }

        public override void OnDtmFunctionClose(ProgressCallback progress, object asyncState)
        {
            try
            {
                if (loopTest != null)
                {
                    // Pauses three seconds on the calling thread before the view's own close logic
                    // runs.
                    Thread.Sleep(3000);
                    loopTest.FunctionClose();
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // Copies the shared handles list under its lock so the wait below runs without
                // holding that lock.
                List<IAsyncResult> messageHandles; lock (handles) { messageHandles = new List<IAsyncResult>(handles); }
                // Each unfinished handle is polled in two-second waits until it completes; then
                // both the copy and the shared list are emptied. Exceptions in either block are
                // swallowed so closing always continues.
                DispatchCall(() =>
                {
                    foreach (var handle in messageHandles)
                    {
                        if (handle.IsCompleted == false)
                        {
                            while (handle.AsyncWaitHandle.WaitOne(2000) == false) ;
                        }
                    }
                    messageHandles.Clear();
                    lock (handles) { handles.Clear(); }
                }, true);
            }
            catch (Exception)
            {
            }
        }

        public override void OnDtmFunctionInit()
        {
            // Base initialization runs before UiInit starts the background work.
            base.OnDtmFunctionInit();
            try
            {
                this.UiInit();
            }
            catch (Exception)
            {
            }
        }
    }

    #region DtmFunction導出機能

    [DtmUserInterfaceFunction((UInt32)UiFunctionTypeEnumeration.LOOP_TEST)]
    [DtmUserInterfaceFunctionControl((Fdt.Deployment.UiControlType)(UiControlTypeEnumeration.YWPFFUNCTIONCONTROL), IsModal = true)]
    public class WpfLoopTestRCCT3Output1Function : GuiFunction
    {
        protected override IDtmFunctionControl CreateControl()
        {
            // Reads the IsModal value declared on this class's own attribute (true here) into
            // isModal before handing out a new control.
            var attribute = (DtmUserInterfaceFunctionControlAttribute)Attribute.GetCustomAttribute(typeof(WpfLoopTestRCCT3Output1Function), typeof(DtmUserInterfaceFunctionControlAttribute));
            if (attribute != null)
            {
                isModal = attribute.IsModal;
            }

            return new WpfLoopTestFunctionRCCT3Output1Control();
        }
    }
    #endregion
}
