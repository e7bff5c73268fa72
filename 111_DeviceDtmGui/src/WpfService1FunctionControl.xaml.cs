using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure.DtmMessages;
using CondensedStatus.Infrastructure;
using Welbetor.Dtm.QualeNor.Service;
using Welbetor.Dtm.EddlViewControl;
using ServicePasswordControl;
namespace DeviceDtm.Gui
{
    /// <summary>
    /// WpfService1Function.xaml の相互作用ロジック
    /// </summary>
    public partial class WpfService1FunctionControl : YWpfFunction
    {
        Service1View service1 = null;

        public WpfService1FunctionControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// UIを初期化する
        /// </summary>
        public void UiInit()
        {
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
                    //スレッド生成ここから
                    System.Threading.Tasks.Task.Factory.StartNew(() => HeaderArea_Loaded());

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
        /// ヘッダ部作成処理
        /// </summary>
        private void HeaderArea_Loaded()
        {
            string model = "EJX HART7";
            string devTypeCode = "";
            string devTypeId = "0x3751";
            string devRev = "0x000a";
            string softVersion = "";
            string hardVersion = "";
            this.ReadDeviceInformation(out model, out devTypeCode, out devTypeId, out devRev, out softVersion, out hardVersion);

            if (devTypeCode == "EJX910" || devTypeCode == "EJX910_EXP")
            {
                return;
            }
            this.DispatchCall(() =>
            {
                HeaderView headerView = new HeaderView();
                headerView.ChangeHeaderTextColor(Brushes.Gainsboro, Brushes.White);
                IWpfEddlCommunicateFunction mainWindow = this;
                headerView.Create(ref mainWindow);
                this.HeaderArea.Children.Add(headerView);
            }, true);

        }


        /// <summary>
        /// メイン部分のViewが読み込まれた時
        /// </summary>
        private void MainArea_Loaded()
        {
            this.DispatchCall(() =>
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

                if (devTypeCode == "EJX910" || devTypeCode == "EJX910_EXP")
                {
                    if (devRev == "01")
                    {
                        NotImplemented.Text = "This function is under development." + Environment.NewLine
                                   + "Please close this DTM, and select 'EJX910 V1.1'." + Environment.NewLine
                                   + "So, you can use Service 1.";
                    }
                    else if (devRev == "02")
                    {
                        NotImplemented.Text = "This function is under development." + Environment.NewLine
                                   + "Please close this DTM, and select 'EJX910 V2.1'." + Environment.NewLine
                                   + "So, you can use Service 1.";
                    }
                    else if (devRev == "0a")
                    {
                        NotImplemented.Text = "This function is under development." + Environment.NewLine
                                   + "Please close this DTM, and select 'EJX910 V2.1'." + Environment.NewLine
                                   + "So, you can use Service 1 as a limited function of 'EJX910 V2.1'.";
                    }
                    else
                    {
                        NotImplemented.Text = "This function is under development.";
                    }
                    this.NotImplementedDummy.Visibility = Visibility.Visible;
                    return;
                }

                ServiceSecurity pasSecurity = new ServiceSecurity();
                if (!pasSecurity.ValidateUser())
                {
                    return;
                }

                IWpfEddlCommunicateFunction mainWindow = this;

                string productName;
                int idx = model.IndexOf("-");
                if (idx != -1)
                {
                    productName = model.Remove(idx);//"EJX920";
                }
                else
                {
                    int spaceIdx = model.IndexOf(" ");
                    productName = spaceIdx != -1 ? model.Remove(spaceIdx) : model;//"EJX920";
                }


                this.service1 = new Service1View(ref mainWindow, productName);
                
                Service1MainGrid.Children.Add(service1);
            }, false);
        }

        public override void InvokeStandardAction(StandardActionId action)
        {
            if (action == StandardActionId.Close)
            {
                this.Function.SendCloseRequest();
                return;
            }
        }

        /// <summary>
        /// Invalid control
        /// </summary>
        /// <param name="isError"></param>
        public override void SetCommunicationErrorStatus(bool isError)
        {
            if (isError)
            {
                this.DispatchCall(() => { this.CommunicationErrorDummy.Visibility = System.Windows.Visibility.Visible; }, false);
            }
            else
            {
                this.DispatchCall(() => { this.CommunicationErrorDummy.Visibility = System.Windows.Visibility.Collapsed; }, false);
            }
        }

        public override void OnDtmFunctionInit()
        {
           SetUIGeoId();

            base.OnDtmFunctionInit();
            try
            {
#if !ENG_MODE
                UiInit();
#endif
            }
            catch (Exception)
            {
            }            
        }

        /// <summary>
        /// セッション終了時
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="asyncState"></param>
        public override void OnDtmFunctionClose(Fdt.ProgressCallback progress, object asyncState)
        {
            try
            {
                System.Collections.Generic.List<System.IAsyncResult> messageHandles; lock (this.handles) { messageHandles = new System.Collections.Generic.List<System.IAsyncResult>(this.handles); }
                //メッセージキューの処理完了待ち
                this.DispatchCall(() =>
                {
                    foreach (System.IAsyncResult messageHandle in messageHandles)
                    {
                        if (!messageHandle.IsCompleted)
                        {
                            do
                            {
                                //wait until all asynchronously sent messages are handled by the DTM
                            } while (!messageHandle.AsyncWaitHandle.WaitOne(2000));
                        }
                    }
                    messageHandles.Clear();
                    lock (this.handles) { this.handles.Clear(); }
                }, true);
            }
            catch (System.Exception) { }
        }
    }
}
