/*
 * Hosts a loop-test view in a WPF function control. OnDtmFunctionInit calls UiInit, which creates
 * the device on a background task and, only if that succeeds, starts another task. That task reads
 * device information, sends CommunicationDevice(0, …) and adds a LoopTestView to LoopTestMainGrid
 * through DispatchCall. OnDtmFunctionClose closes that view, then waits for every pending message
 * handle in the shared handles list.
 */
using System;
using System.Windows;
using Welbetor.Dtm.QualeNor;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Welbetor.Dtm.QualeNor.Service;

namespace DeviceDtm.Gui
{
    public partial class WpfLoopTestFunctionControl : YWpfFunction
    {
        /// <summary>
        /// Null until the CommunicationDevice callback builds the view; OnDtmFunctionClose skips
        /// closing it while it is null.
        /// </summary>
        private LoopTestView loopTest;

        public WpfLoopTestFunctionControl()
        {
            this.InitializeComponent();

        }

        /// <summary>
        /// UIを初期化する
        /// </summary>
        public void UiInit()
        {
            // The task's bool gates the rest: if CreateDevice throws, the result is false and the
            // continuation returns without building the view.
            System.Threading.Tasks.Task<bool>.Factory.StartNew(() =>
            {
                try
                {
                    WpfFunction_Loaded();
                    return true;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }).ContinueWith((result) =>
            {
                if (!result.Result)
                {
                    return;
                }

                try
                {
                    // MainArea_Loaded runs in its own task; exceptions it throws stay in that task
                    // and do not reach the catch below.
                    System.Threading.Tasks.Task.Factory.StartNew(() => MainArea_Loaded());
                }
                catch (System.Exception e)
                {
                    throw e;
                }
            });
        }

        /// <summary>
        /// use this, if start create UI before read device information.
        /// </summary>
        private void WpfFunction_Loaded()
        {
            CreateDevice();
        }
        
        /// <summary>
        /// メイン部分のViewが読み込まれた時
        /// </summary>
        private void MainArea_Loaded()
        {
            #region read device common values

            string model = "EJX HART7";
            string devTypeCode = "";
            string devTypeId = "0x3751";
            string devRev = "0x000a";
            string softVersion = "";
            string hardVersion = "";
            this.ReadDeviceInformation(out model, out devTypeCode, out devTypeId, out devRev, out softVersion, out hardVersion);

            #endregion

            IWpfEddlCommunicateFunction mainWindow = this;
            mainWindow.CommunicationDevice(0, null, (response, responseCode, deviceStatus, commError) =>
            {
                if (!commError.IsCommunicationError)
                {
                    // Only a reply without communication error replaces devRev: the value at index
                    // 7 becomes two lowercase hex digits, e.g. 10 gives "0a". Otherwise devRev
                    // keeps what ReadDeviceInformation gave, and the view is built anyway.
                    uint iRev = Convert.ToUInt32(response[7]);
                    devRev = iRev.ToString("x2");
                }
                this.DispatchCall(() =>
                {
                    // The last argument, 5, equals the number given to DtmUserInterfaceFunction on
                    // WpfLoopTestFunction, which creates this control.
                    loopTest = new LoopTestView(ref mainWindow, model, devTypeId, devRev, 5);
                    LoopTestMainGrid.Children.Add(loopTest);
                }, true);
            });
        }

        /// <summary>
        /// please overried, make you control  forcibly closed
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="asyncState"></param>
        public override void OnDtmFunctionClose(Fdt.ProgressCallback progress, object asyncState)
        {
            try
            {
                if (this.loopTest != null)
                {
                    // Waits three seconds, then closes the view; any exception here is swallowed
                    // so the handle wait below still runs.
                    System.Threading.Thread.Sleep(3000);
                    this.loopTest.FunctionClose();
                }
            }
            catch (System.Exception)
            {
            }

            try
            {

                // Copies the handle list under its lock so the wait below does not hold the lock.
                System.Collections.Generic.List<System.IAsyncResult> messageHandles; lock (this.handles) { messageHandles = new System.Collections.Generic.List<System.IAsyncResult>(this.handles); }
                //メッセージキューの処理完了待ち
                this.DispatchCall(() =>
                {
                    foreach (var messageHandle in messageHandles)
                    {
                        try
                        {
                            //ハンドルが完了していなかったら待機
                            if (!messageHandle.IsCompleted)
                            {
                                // Waits in 2000 ms slices with no overall limit, so closing blocks
                                // until each message completes; an exception on one handle is
                                // swallowed and the remaining handles are still awaited.
                                do
                                {

                                } while (!messageHandle.AsyncWaitHandle.WaitOne(2000));
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }

                    messageHandles.Clear();
                    lock (this.handles) { this.handles.Clear(); }
                }, true);
            }
            catch (System.Exception)
            {
            }
        }

        public override void OnDtmFunctionInit()
        {
            base.OnDtmFunctionInit();
            try
            {
                UiInit();
            }
            catch (Exception)
            {
            }
        }

    }
}
