/*
 * Hosts a signal characterizer view with a header inside a DTM function window. OnDtmFunctionInit
 * starts UiInit, which runs CreateDevice on a worker task. Only when that completes without an
 * exception does it start HeaderArea_Loaded and MainArea_Loaded as two concurrent tasks, so the
 * order in which header and main view appear is not fixed. Each builds its view and adds it to a
 * grid through DispatchCall. OnDtmFunctionClose closes the main view, then waits for pending
 * message handles in the shared handles list and clears it, and WpfSignalCharacterizerFunction
 * registers the control as a non-modal signal characterizer function.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Fdt;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dtm.QualeNor.SignalCharacterizer;
using Welbetor.Dtm.EddlViewControl;
using System.Threading.Tasks;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Deployment;

namespace DeviceDtm.Gui
{
    /// <summary>
    /// WpfSignalCharacterizerFunction.xaml の相互作用ロジック
    /// </summary>
    public partial class WpfSignalCharacterizerFunctionContorol : YWpfFunction
    {
        /// <summary>
        /// Assigned only inside the communication callback of MainArea_Loaded; it stays null if
        /// CreateDevice failed or the callback has not yet run.
        /// </summary>
        SignalCharacterizerView signalCharacterizer;

        /// <summary>
        /// constructor
        /// </summary>
        public WpfSignalCharacterizerFunctionContorol()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ユーザーインターフェース初期化。
        /// </summary>
        public void UiInit()
        {
            // Exceptions from CreateDevice become a false result, so UiInit returns at once and
            // does not throw from this work.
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
                // On false neither the header nor the main view is built.
                if (result.Result == false)
                {
                    return;
                }

                try
                {
                    // Header and main area load independently; neither waits for the other.
                    Task.Factory.StartNew(() => HeaderArea_Loaded());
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

        private void HeaderArea_Loaded()
        {
            DispatchCall(() =>
            {
                // The header receives this control as its communication interface through Create
                // before it is added to HeaderArea.
                var header = new HeaderView();

                IWpfEddlCommunicateFunction wpfFunction = this;
                header.Create(ref wpfFunction);

                HeaderArea.Children.Add(header);
            }, true);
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

            // Model, device type and revision come from ReadDeviceInformation and are handed to
            // the view.
            ReadDeviceInformation(out model, out manufacturerId, out devTypeId, out devRev, out udIdentDevRev, out udIdentSwRev);

            // The view is created in this callback even after a communication error; only devRev
            // depends on success.
            mainWindow.CommunicationDevice(0, null, (response, responseCode, deviceStatus, commError) =>
            {
                if (false == commError.IsCommunicationError)
                {
                    // Takes byte 7 of the response and formats it as lowercase hex with at least
                    // two digits, so 10 becomes "0a".
                    UInt32 devRevdec = Convert.ToUInt32(response[7]);
                    devRev = devRevdec.ToString("x2");
                }

                // This runs on a worker task, so the view is constructed and attached to the grid
                // through DispatchCall.
                DispatchCall(() =>
                {
                    signalCharacterizer = new SignalCharacterizerView(ref mainWindow, model, devTypeId, devRev);
                    SignalCharacterizerMainGrid.Children.Add(signalCharacterizer);
                }, true);
            });
        }

        public override void OnDtmFunctionClose(ProgressCallback progress, object asyncState)
        {
            try
            {
                // If the view was never created this call throws, and the empty catch lets the
                // handle cleanup below still run.
                signalCharacterizer.FunctionClose();
            }
            catch (Exception)
            {
            }

            try
            {
                // The snapshot is taken under the lock so waiting happens without blocking other
                // users of handles.
                List<IAsyncResult> messageHandles; lock (handles) { messageHandles = new List<IAsyncResult>(handles); }
                // Unfinished handles are waited on in two-second steps until each completes, then
                // the snapshot and the shared list are cleared; failures are ignored so close
                // finishes.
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
            // Base initialization precedes starting the background UI work.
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

    [DtmUserInterfaceFunction((UInt32)UiFunctionTypeEnumeration.SIGNAL_CHARACTERIZER)]
    [DtmUserInterfaceFunctionControl((Fdt.Deployment.UiControlType)(UiControlTypeEnumeration.YWPFFUNCTIONCONTROL), IsModal = false)]
    public class WpfSignalCharacterizerFunction : GuiFunction
    {
        protected override IDtmFunctionControl CreateControl()
        {
            // Returns a new control without reading the attribute's IsModal value into isModal.
            return new WpfSignalCharacterizerFunctionContorol();
        }
    }
}
