using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure.UserInterface;
using YUi = Welbetor.Dtm.QualeNor;
using YEDDL = Welbetor.Dtm.EddlViewControl;
using Fdt.Dtm.Infrastructure.DtmMessages;
using System.Windows;
using Welbetor.Dtm.QualeNor.TCUserTable;

namespace DeviceDtm.Gui
{
    /// <summary>
    /// WpfTCUserTableFunctionControl.xaml の相互作用ロジック
    /// </summary>
    public partial class WpfTCUserTableFunctionControl : YWpfFunction
    {
        private TCUserTableView tcUserTable;

        /// <summary>
        /// Function is requested, and a Control is set up, and it constructs.
        /// </summary>
        public WpfTCUserTableFunctionControl()
        {
            InitializeComponent();
            this.IsInitializedChildItem = false;
        }

        #region GUI initializing Method
        public void UiInit()
        {
            // The header and main area load only if device creation succeeds.
            System.Threading.Tasks.Task<bool>.Factory.StartNew(() =>
            {
                try
                {
                    // Device create
                    WpfFunction_Loaded();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }).ContinueWith(result =>
            {
                // Do nothing in case of error in Device create.
                if (!result.Result)
                {
                    return;
                }

                try
                {
                    // UI initializer of Header
                    System.Threading.Tasks.Task.Factory.StartNew(() => HeaderArea_Loaded());
                    // UI initializer of Function item
                    System.Threading.Tasks.Task.Factory.StartNew(() => MainArea_Loaded());
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            });
        }
        #endregion GUI initializing Method

        #region ProcedureAfter Device communication establishment
        private void WpfFunction_Loaded()
        {
            // Device create
            CreateDevice();
        }
        #endregion ProcedureAfter Device communication establishment

        #region HeaderArea
        /// <summary>
        /// HeaderArea visible setting
        /// </summary>
        private void HeaderArea_Loaded()
        {
            // DispatchCall
            DispatchCall(() =>
            {
                // The view of Header is created.
                YEDDL.HeaderView headerView = new YEDDL.HeaderView();
                // The control of header area is set.
                IWpfEddlCommunicateFunction wpfFunction = this;
                headerView.Create(ref wpfFunction);
                // The control of header area is set.
                this.HeaderArea.Children.Add(headerView);
            }, true);
        }
        #endregion HeaderArea

        #region MainArea
        /// <summary>
        /// MainArea visible setting
        /// </summary>
        private void MainArea_Loaded()
        {
            // YTCUserTableView
            string manufacturerId = "EJX HART7";
            string modelId = "";
            string devTypeId = "0x3751";
            string devRev = "0x000a";
            string typeName = "";
            string profileName = "";
            IWpfEddlCommunicateFunction mainWindow = this;
            // The device information is read on the calling worker thread. Only the view creation
            // is dispatched to the UI thread.
            ReadDeviceInformation(out manufacturerId, out modelId, out devTypeId, out devRev, out typeName, out profileName);
            DispatchCall(() =>
            {
                // The table view gets the manufacturer ID, device type and revision exactly as
                // read, with no reformatting.
                this.tcUserTable = new TCUserTableView(ref mainWindow, manufacturerId, devTypeId, devRev);
                this.TCUserTableMainGrid.Children.Add(this.tcUserTable);
            }, true);
        }
        #endregion MainArea

        #region Functionend Method
        public override void OnDtmFunctionClose(ProgressCallback progress, object asyncState)
        {
            // Function end of HeaderView
            try
            {
                // This assumes the header view is the first child. Children[0] throws if the
                // header never loaded, and that exception is swallowed here.
                YEDDL.HeaderView headerView = this.HeaderArea.Children[0] as YEDDL.HeaderView;
                if (headerView != null)
                {
                    headerView.Dispose();
                }
            }
            catch (Exception)
            {
            }

            // Function end of YTCUserTable
            try
            {
                // tcUserTable stays null if the main area never loaded. The resulting exception is
                // swallowed so the remaining close steps still run.
                this.tcUserTable.FunctionClose();
            }
            catch (Exception)
            {
            }

            // Waiting-time confirmation
            try
            {
                System.Collections.Generic.List<IAsyncResult> messageHandles; lock (handles) { messageHandles = new System.Collections.Generic.List<IAsyncResult>(handles); }
                this.DispatchCall(() =>
                {
                    // waiting until to all message handle in List to close
                    foreach (IAsyncResult e in messageHandles)
                    {
                        if (e.IsCompleted)
                        {
                            continue;
                        }

                        while (!e.AsyncWaitHandle.WaitOne(2000)) ;
                    }

                    messageHandles.Clear();
                    lock (handles) { handles.Clear(); }
                }, true);
            }
            catch (Exception)
            {
            }

            // Cancel the communication to be performed in parallel with UI.
            try
            {
                // Runs last, after pending messages have been waited on.
                this.CancelCommunication();
            }
            catch (Exception)
            {
            }
        }
        #endregion Functionend Method

        #region WpfFunction
        /// <summary>
        /// Initialization that executed being generated right after function
        /// Put in a display of UI, and necessary processings at a display time.
        /// </summary>
        public override void OnDtmFunctionInit()
        {
            // Culture setting
            this.SetUIGeoId();
            base.OnDtmFunctionInit();
            // UI initialization
            try
            {
                this.UiInit();
            }
            catch (Exception)
            {
                // Do not require process
            }
        }
        #endregion WpfFunction

        #region StandardAction
        /// <summary>
        /// handle action of standard action that valid
        /// </summary>
        /// <param name="action">applied standard action code</param>
        public override void InvokeStandardAction(StandardActionId action)
        {
            // The Close processing is performed.
            if (action == StandardActionId.ApplyAndClose)
            {
                this.Function.SendCloseRequest();
            }
        }
        #endregion StandardAction

        #region CommunicationErrorStatusViewer
        /// <summary>
        /// Set the view of communication state display object.
        /// </summary>
        /// <param name="isError">Communication state</param>
        public override void SetCommunicationErrorStatus(bool isError)
        {
            // Process of the UI thread is performed, for communication from there is performed in thread of an another thread.
            if (isError)
            {
                this.DispatchCall(() =>
                {
                    // CommunicationErrorDummy(When there is an error) collapsed
                    this.CommunicationErrorDummy.Visibility = System.Windows.Visibility.Collapsed;
                }, false);
            }
            else
            {
                this.DispatchCall(() =>
                {
                    // CommunicationErrorDummy(others) collapsed
                    this.CommunicationErrorDummy.Visibility = System.Windows.Visibility.Collapsed;
                }, false);
            }
        }
        #endregion CommunicationErrorStatusViewer
    }
}
