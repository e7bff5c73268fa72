/*
 * Builds and tears down the device status screen. Initialization goes from OnDtmFunctionInit to
 * UiInit, which creates the device on a background task. Only if that succeeds does it fill the
 * header and main areas on two further parallel tasks, each creating its WPF elements through
 * DispatchCall. Closing waits for the child-item flag, disposes the header, closes the status
 * view, waits for pending message boxes and cancels communication. Each of these steps has its own
 * try block, so one failure does not stop the rest. The communication error overlay is shown or
 * collapsed on request.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dtm.QualeNor;
using Welbetor.Dtm.EddlViewControl;
using System.Windows.Threading;

namespace DeviceDtm.Gui
{
    /// <summary>
    /// WpfDeviceStatusFunctionControl の相互作用ロジック
    /// </summary>
    public partial class WpfDeviceStatusFunctionControl : YWpfFunction
    {
        /// <summary>
        /// Set on the dispatcher in MainArea_Loaded and used in OnDtmFunctionClose to call
        /// FunctionClose.
        /// </summary>
        private DeviceStatusView deviceStatus;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WpfDeviceStatusFunctionControl()
            : base()
        {
            InitializeComponent();
            //初期化完了フラグOFF
            IsInitializedChildItem = false;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <returns></returns>
        public void UiInit()
        {
            // Device creation runs off the calling thread, and any exception becomes a false
            // result instead of being thrown.
            var task = System.Threading.Tasks.Task<bool>.Factory.StartNew(() =>
            {
                try
                {
                    this.WpfFunction_Loaded();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            });

            task.ContinueWith((result) =>
            {
                // When device creation failed, neither area is loaded.
                if (result.Result == false)
                {
                    return;
                }
                try
                {
                    // Header and main area start as independent tasks, so the order in which they
                    // finish is not fixed.
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        this.HeaderArea_Loaded();
                    });
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        this.MainArea_Loaded();
                    });
                }
                catch (Exception e)
                {
                    throw e;
                }
            });
        }

        /// <summary>
        /// 画面上部部品描画時処理
        /// </summary>
        private void HeaderArea_Loaded()
        {
            DispatchCall(() =>
            {
                // The view is built inside DispatchCall because WPF elements are tied to the UI
                // thread that owns this control.
                HeaderView headerView = new HeaderView();
                IWpfEddlCommunicateFunction parent = this;
                headerView.Create(ref parent);
                HeaderArea.Children.Add(headerView);
            }, true);
        }


        /// <summary>
        /// 読込時処理
        /// </summary>
        private void WpfFunction_Loaded()
        {
            base.CreateDevice();
        }

        /// <summary>
        /// 詳細部描画時処理
        /// </summary>
        private void MainArea_Loaded()
        {
            string model;
            string tag;
            string serial;
            string devTypeId;
            string devRev;
            string deviceId;

            model = "EJX HART7";
            tag = "";
            devTypeId = "0x3751";
            devRev = "0x000a";
            serial = "";
            deviceId = "";

            IWpfEddlCommunicateFunction mainWindow = this;

            // The out parameters overwrite the values assigned above, so the view receives what
            // this call returns.
            ReadDeviceInformation(out model, out tag, out devTypeId, out devRev, out serial, out deviceId);
            // With no revision string, the revision byte is read and formatted as two lowercase
            // hex digits, so 10 becomes "0a".
            if (string.IsNullOrEmpty(devRev))
            {
                byte rev;
                GetDeviceRevision(out rev, true);
                devRev = rev.ToString("x2");
            }

            DispatchCall(() => {

                this.deviceStatus = new DeviceStatusView(ref mainWindow, model, devTypeId, devRev);
                this.deviceStatus.UseDragonX = true;
                this.DeviceStatusMainGrid.Children.Add(this.deviceStatus);
            }, true);

        }

        /// <summary>
        /// DTM機能停止処理
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="asyncState"></param>
        public override void OnDtmFunctionClose(Fdt.ProgressCallback progress, object asyncState)
        {
            //初期化完了待ち
            try
            {
                // Polls the flag up to 300 times at 100 ms, about 30 seconds, with the wait cursor
                // shown, then continues whether or not it became true.
                int waitCount = 300;
                Cursor backupCursod = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
                while (waitCount > 0)
                {
                    if (IsInitializedChildItem)
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(100);
                    waitCount--;
                }

                Mouse.OverrideCursor = backupCursod;
            }
            catch (Exception)
            { }


            //ControlのDispose生成
            try
            {
                //格納されているUserControlを取り出す
                HeaderView headerView = (this.HeaderArea.Children[0] as HeaderView);
                if (headerView != null)
                {
                    //格納されているUserControlのDispose()を呼ぶ
                    headerView.Dispose();
                }
            }
            catch (Exception)
            { }

            //WPFのFunctionClose()を呼ぶ
            try
            {
                this.deviceStatus.FunctionClose();
            }
            catch (Exception)
            { }

            //残っている(オープンしっぱなしの)メッセージボックスを強制的に閉じる
            try
            {
                // The handle list is copied under its lock so that the waiting below does not hold
                // the lock.
                List<IAsyncResult> messageHandles; lock (this.handles) { messageHandles = new List<IAsyncResult>(this.handles); }
                DispatchCall(() =>
                {
                    foreach (var handle in messageHandles)
                    {
                        if (!handle.IsCompleted)
                        {
                            // Each unfinished handle is waited on in 2-second rounds until it
                            // completes, so closing blocks for as long as any message box stays
                            // open.
                            while (!handle.AsyncWaitHandle.WaitOne(1000 * 2))
                            {
                            }
                        }
                    }

                    messageHandles.Clear();
                    // The copy and the shared list are both emptied once every handle has
                    // completed.
                    lock (this.handles) { this.handles.Clear(); }
                }, true);
            }
            catch (Exception)
            { }

            //通信中断処理
            try
            {
                // Communication is cancelled last, after the views have been closed.
                CancelCommunication();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// DTM機能開始
        /// </summary>
        public override void OnDtmFunctionInit()
        {
            SetUIGeoId();
            base.OnDtmFunctionInit();

            // 画面講違処理
            try
            {
                // UiInit returns once its tasks are started, so failures inside them do not reach
                // this catch.
                this.UiInit();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 標準ボタン呼び出し
        /// </summary>
        /// <param name="action"></param>
        public override void InvokeStandardAction(Fdt.Dtm.Functions.StandardActionId action)
        {
            switch (action)
            {
                // Only Close is handled, and every other action is ignored.
                case Fdt.Dtm.Functions.StandardActionId.Close:
                    base.Function.SendCloseRequest();
                    break;
            }
        }

        /// <summary>
        /// 通信エラー発生時の表示指示
        /// </summary>
        /// <param name="isError"></param>
        public override void SetCommunicationErrorStatus(bool isError)
        {
            // True shows CommunicationErrorDummy and false collapses it, both through DispatchCall
            // with false as the second argument, unlike the view-creation calls.
            if (isError)
            {
                DispatchCall(() =>
                    {
                        CommunicationErrorDummy.Visibility = Visibility.Visible;
                        return;
                    }
                    ,false
                );
            }
            else
            {
                DispatchCall(() =>
                    {
                        CommunicationErrorDummy.Visibility = Visibility.Collapsed;
                        return;
                    }
                    ,false
                );
            }
        }
    }
}
