/*
 * Hosts a TORSADEX view with a header in a WPF function control. OnDtmFunctionInit calls UiInit,
 * which creates the device on a background task and, only if that succeeds, starts two independent
 * tasks. One adds a HeaderView to HeaderArea; the other reads device information, sends
 * CommunicationDevice(0, …) and adds a TORSADEXView to TORSADEXMainGrid. All changes to the
 * control go through DispatchCall.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Welbetor.Dtm.QualeNor;
using Welbetor.Dtm.EddlViewControl;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Welbetor.Dtm.QualeNor.TORSADEX;

namespace DeviceDtm.Gui
{
    public partial class WpfTORSADEXFunctionControl : YWpfFunction
    {
        /// <summary>
        /// Null until the CommunicationDevice callback builds the view.
        /// </summary>
        private TORSADEXView torsadex;

        public WpfTORSADEXFunctionControl()
        {
            this.InitializeComponent();

        }

        /// <summary>
        /// UIを初期化する
        /// </summary>
        public void UiInit()
        {
            // The task's bool gates the rest: if CreateDevice throws, the result is false and the
            // continuation returns with neither area loaded.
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
                    // Header and main area load in parallel tasks with no order between them;
                    // exceptions inside either task do not reach the catch below.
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
        /// ヘッダ部作成処理
        /// </summary>
        private void HeaderArea_Loaded()
        {

            // The header is built and added in one DispatchCall, with no dependence on the main
            // area's device query.
            this.DispatchCall(() =>
            {
                HeaderView headerView = new HeaderView();
                IWpfEddlCommunicateFunction mainWindow = this;
                headerView.Create(ref mainWindow);
                this.HeaderArea.Children.Add(headerView);
            }, true);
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
                    // Only a reply without communication error replaces devRev, formatting the
                    // value at index 7 as two lowercase hex digits, e.g. 10 gives "0a"; otherwise
                    // devRev keeps what ReadDeviceInformation gave.
                    uint iRev = Convert.ToUInt32(response[7]);
                    devRev = iRev.ToString("x2");

                    
                }
                this.DispatchCall(() =>
                {
                    // The TORSADEX view depends on model, type id and revision, so it can only be
                    // created after command 0 has answered.
                    this.torsadex = new TORSADEXView(ref mainWindow, model, devTypeId, devRev);

                    TORSADEXMainGrid.Children.Add(torsadex);
                }, true);
            });
        }

        public override void OnDtmFunctionInit()
        {
            // Base initialisation runs before UiInit; UiInit returns at once because its work runs
            // in tasks, so nothing here waits for the views.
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
