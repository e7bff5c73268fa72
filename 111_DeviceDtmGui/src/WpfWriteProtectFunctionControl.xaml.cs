/*
 * Hosts a device function's write-protect screen and also implements IWpfUiBaseFunction with
 * mostly empty members. UiInit creates the device on a pool thread and, on success, starts the
 * header and main areas as independent tasks. The main area reads the device information and sends
 * a device request. It builds WriteProtectView on the UI thread inside the reply callback, taking
 * the revision from the reply when communication succeeded. The nested WpfWriteProtectFunction
 * registers the function and creates this control. Closing shuts down the view and then waits on
 * pending message handles.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using YUi = Welbetor.Dtm.QualeNor;
using YEDDL = Welbetor.Dtm.EddlViewControl;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Welbetor.Dtm.QualeNor.WriteProtect;
using System.Windows.Controls;
using Fdt.Deployment;

namespace DeviceDtm.Gui
{
    /// <summary>
    /// WpfWriteProtectFunctionControl.xaml の相互作用ロジック
    /// </summary>
    public partial class WpfWriteProtectFunctionControl : YWpfFunction, IWpfUiBaseFunction
    {
        /// <summary>
        /// Assigned only inside the reply callback of MainArea_Loaded, so it stays null until the
        /// device request has completed.
        /// </summary>
        private WriteProtectView writeProtect;

        #region Constructor
        public WpfWriteProtectFunctionControl()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region GUI initializing Method
        public void UiInit()
        {
            // CreateDevice runs on a pool thread, and the header and main areas are started only
            // if it did not throw.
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
                // Unlike the main area, the header is built without reading device information;
                // this control passes itself through its IWpfEddlCommunicateFunction interface.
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
            // WriteProtectView
            string manufacturerId = "EJX HART7";
            string modelId = "";
            string devTypeId = "0x3751";
            string devRev = "0x000a";
            string typeName = "";
            string profileName = "";
            IWpfEddlCommunicateFunction mainWindow = this;
            // Supplies manufacturerId and devTypeId for the view; the callback below may overwrite
            // devRev.
            ReadDeviceInformation(out manufacturerId, out modelId, out devTypeId, out devRev, out typeName, out profileName);
            // The view is created only inside this callback, so the main grid stays empty until
            // CommunicationDevice reports either a reply or a communication error.
            mainWindow.CommunicationDevice(0, null, (response, responseCode, deviceStatus, commError) =>
            {
                // On a communication error, devRev keeps the value that ReadDeviceInformation gave
                // it.
                if (!commError.IsCommunicationError)
                {
                    // The byte at index 7 of the reply becomes the revision, formatted as two
                    // lowercase hex digits: 10 gives "0a" and 5 gives "05".
                    uint deviceRevNum = System.Convert.ToUInt32(response[7]);
                    devRev = deviceRevNum.ToString("x2");
                }

                // DispatchCall
                this.DispatchCall(() =>
                {
                    // The view receives this control as its communication interface, plus the
                    // identifiers gathered above.
                    this.writeProtect = new WriteProtectView(ref mainWindow, manufacturerId, devTypeId, devRev);
                    this.WriteProtectMainGrid.Children.Add(this.writeProtect);
                }, true);
            });
        }
        #region WriteProtect
        /// <summary>
        /// WriteProtect
        /// </summary>
        [DtmUserInterfaceFunctionAttribute(6)]
        [DtmUserInterfaceFunctionControlAttribute(Fdt.Deployment.UiControlType.Wpf, IsModal = false)]
        public class WpfWriteProtectFunction : GuiFunction
        {
            protected override IDtmFunctionControl CreateControl()
            {
                // Reads the DtmUserInterfaceFunctionControlAttribute declared on this class, so
                // isModal takes the IsModal = false given there; without the attribute, isModal
                // would keep its value.
                DtmUserInterfaceFunctionControlAttribute attribute = System.Attribute.GetCustomAttribute(typeof(WpfWriteProtectFunction),
                typeof(DtmUserInterfaceFunctionControlAttribute)) as DtmUserInterfaceFunctionControlAttribute;

                if (attribute != null)
                {
                    this.isModal = attribute.IsModal;
                }

                return new WpfWriteProtectFunctionControl();
            }
        }
        #endregion WriteProtect
        #endregion MainArea

        #region Functionend Method
        public override void OnDtmFunctionClose(ProgressCallback progress, object asyncState)
        {
            // Function end of WriteProtect
            try
            {
                // If the view was never built, the resulting exception is caught and closing goes
                // on to the handle wait.
                this.writeProtect.FunctionClose();
            }
            catch (Exception)
            {
            }

            // Waiting-time confirmation
            try
            {
                // The snapshot is taken under the lock. The wait then runs through DispatchCall
                // and blocks until each unfinished handle signals, checking every 2 seconds.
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
        }
        #endregion Functionend Method

        #region WpfFunction
        /// <summary>
        /// Initialization that executed being generated right after function
        /// Put in a display of UI, and necessary processings at a display time.
        /// </summary>
        public override void OnDtmFunctionInit()
        {
            // Base initialization runs before UiInit, and the catch sees only errors raised while
            // the first task is being queued.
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

        #region IWpfUiBaseFunction メンバ
        /// <summary>
        /// The menu area members return null or false because this screen has no menu, tab or tree
        /// area.
        /// </summary>
        public StackPanel MenuAreaWindow
        {
            get { return null; }
        }

        public TabControl MenuAreaTabWindow
        {
            get { return null; }
        }

        public System.Windows.Controls.Grid MenuTreeAreaWindow
        {
            get { return null; }
        }

        /// <summary>
        /// Plain auto-properties; this class neither reads nor sets them.
        /// </summary>
        public IEddlBaseItem CurrentEddlItem
        {
            get;
            set;
        }

        public int SelectedTabControlIndex
        {
            get;
            set;
        }

        /// <summary>
        /// This screen has no keyword search, stored items or menu tree.
        /// </summary>
        public void LocatedKeyWordParameter(bool isReLocated = false)
        {
        }

        /// <summary>
        /// StoredItems returns this same list instance, so items that callers add stay in it until
        /// ClearStoredItems empties it.
        /// </summary>
        private readonly System.Collections.Generic.List<IEddlBaseItem> storedItems = new System.Collections.Generic.List<IEddlBaseItem>();

        public void ClearStoredItems()
        {
            storedItems.Clear();
        }

        public System.Collections.Generic.List<IEddlBaseItem> StoredItems
        {
            get { return storedItems; }
        }

        public bool IsMenuTreeAreaWindowOperated
        {
            get { return false; }
        }
        #endregion
        #endregion WpfFunction
    }
}
