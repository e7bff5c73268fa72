/*
 * Builds a device function's service screen in stages. UiInit creates the device on a pool thread
 * and, only if that succeeds, fills the header and main areas as two independent tasks that do
 * their UI work through DispatchCall. Both areas read the device information and drop their normal
 * content for two model IDs; for those models the main area shows an explanatory text instead. The
 * main area also requires ServiceSecurity.ValidateUser to pass before it builds Service2View. On
 * close the control waits on every pending message handle in handles, and communication errors
 * show or hide an overlay.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure.UserInterface;
using YUi = Welbetor.Dtm.QualeNor;
using YEDDL = Welbetor.Dtm.EddlViewControl;
using Fdt.Dtm.Infrastructure.DtmMessages;
using System.Windows;
using Welbetor.Dtm.QualeNor.Service;
using ServicePasswordControl;

namespace DeviceDtm.Gui
{
    /// <summary>
    /// WpfService2FunctionControl.xaml の相互作用ロジック
    /// </summary>
    public partial class WpfService2FunctionControl : YWpfFunction
    {
        /// <summary>
        /// Set only by MainArea_Loaded; it stays null when the model is one of the two excluded IDs
        /// or when user validation fails.
        /// </summary>
        private Service2View service2;

        #region Constructor
        public WpfService2FunctionControl()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region GUI initializing Method
        public void UiInit()
        {
            // Device creation runs off the calling thread, so UiInit returns at once; the bool
            // result records whether CreateDevice threw.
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
                    // When device creation failed, neither area is built and the header and main
                    // grids stay empty.
                    return;
                }

                // Header and main area are started as separate tasks with no ordering between
                // them, so either may reach the UI first.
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
                string manufacturerId = "EJX HART7";
                string modelId = "";
                string devTypeId = "0x3751";
                string devRev = "0x000a";
                string typeName = "";
                string profileName = "";
                // The out arguments receive the device identity; this method checks only modelId.
                ReadDeviceInformation(out manufacturerId, out modelId, out devTypeId, out devRev, out typeName, out profileName);

                // No header is built for these two model IDs; MainArea_Loaded shows a notice for
                // them instead.
                if (modelId == "EJX910" || modelId == "EJX910_EXP")
                {
                    return;
                }

                // The view of Header is created.
                YEDDL.HeaderView headerView = new YEDDL.HeaderView();
                // The text color of ObjectBox is changed.
                headerView.ChangeHeaderTextColor(System.Windows.Media.Brushes.Gainsboro,
                    System.Windows.Media.Brushes.White);
                // The control of header area is set.
                IWpfEddlCommunicateFunction wpfFunction = this;
                // Create receives this control through its IWpfEddlCommunicateFunction interface,
                // passed by ref as the method signature requires.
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
            // DispatchCall
            DispatchCall(() =>
            {
                string manufacturerId = "EJX HART7";
                string modelId = "";
                string devTypeId = "0x3751";
                string devRev = "0x000a";
                string typeName = "";
                string profileName = "";
                // The information is read again here because this task runs independently of
                // HeaderArea_Loaded and shares no values with it.
                ReadDeviceInformation(out manufacturerId, out modelId, out devTypeId, out devRev, out typeName, out profileName);

                // Same model check as the header: these models get a text notice instead of
                // Service2View.
                if (modelId == "EJX910" || modelId == "EJX910_EXP")
                {
                    // The function is not available for this model.
                    if (devRev == "01")
                    {
                        // devRev is matched as an exact string such as "01", "02" or "0a", so a
                        // value like "0x01" or "0A" reaches the generic text in the last branch.
                        this.NotImplemented.Text = "This function is under development." + Environment.NewLine
                            + "Please close this DTM, and select 'EJX910 V1.1'." + Environment.NewLine
                            + "So, you can use Service 2.";
                    }
                    else if (devRev == "02")
                    {
                        this.NotImplemented.Text = "This function is under development." + Environment.NewLine
                            + "Please close this DTM, and select 'EJX910 V2.1'." + Environment.NewLine
                            + "So, you can use Service 2.";
                    }
                    else if (devRev == "0a")
                    {
                        this.NotImplemented.Text = "This function is under development." + Environment.NewLine
                            + "Please close this DTM, and select 'EJX910 V2.1'." + Environment.NewLine
                            + "So, you can use Service 2 as a limited function of 'EJX910 V2.1'.";
                    }
                    else
                    {
                        this.NotImplemented.Text = "This function is under development.";
                    }

                    // Shows the notice panel. The return that follows skips the user check and
                    // Service2View for these models.
                    this.NotImplementedDummy.Visibility = Visibility.Visible;
                    return;
                }

                // Process of an authentication agreement is performed.
                ServiceSecurity serviceSecurity = new ServiceSecurity();
                // If validation fails, the main grid stays empty and service2 stays null; nothing
                // is displayed from here.
                if (!serviceSecurity.ValidateUser())
                {
                    return;
                }

                // The control of main top screen area is set.
                IWpfEddlCommunicateFunction wpfFunction = this;
                // Service2View
                string model;
                // The model passed to Service2View is the manufacturer ID cut at the first dash,
                // otherwise at the first space, otherwise taken whole: "AB12-X" gives "AB12",
                // "AB12 X" gives "AB12", and "AB12" stays "AB12".
                int dashIdx = manufacturerId.IndexOf("-");
                if (dashIdx != -1)
                {
                    // Remove(dashIdx) drops the dash and everything after it, so an ID that starts
                    // with a dash yields an empty model.
                    model = manufacturerId.Remove(dashIdx);
                }
                else
                {
                    // If the ID has neither "-" nor a space, the whole ID is the model.
                    int spaceIdx = manufacturerId.IndexOf(" ");
                    model = spaceIdx != -1 ? manufacturerId.Remove(spaceIdx) : manufacturerId;
                }
                // Created on the dispatcher inside DispatchCall, then added as the only content
                // this method puts into Service2MainGrid.
                service2 = new Service2View(ref wpfFunction , model);
                this.Service2MainGrid.Children.Add(service2);
            }, false);
        }
        #endregion MainArea

        #region Functionend Method
        /// <summary>
        /// Copies handles under its lock so the list can be walked on the UI thread without holding
        /// the lock. It then blocks until every unfinished handle signals, and any exception is
        /// swallowed.
        /// </summary>
        public override void OnDtmFunctionClose(ProgressCallback progress, object asyncState)
        {
            // Waiting-time confirmation
            try
            {
                System.Collections.Generic.List<IAsyncResult> messageHandles; lock (handles) { messageHandles = new System.Collections.Generic.List<IAsyncResult>(handles); }
                this.DispatchCall(() =>
                {
                    // waiting until to all message handle in List to close
                    foreach (IAsyncResult e in messageHandles)
                    {
                        // Finished handles are skipped. Each of the others is waited on in
                        // 2-second slices that repeat until it is signaled, with no overall limit.
                        if (e.IsCompleted)
                        {
                            continue;
                        }

                        while (!e.AsyncWaitHandle.WaitOne(2000)) ;
                    }

                    messageHandles.Clear();
                    // Clears the shared list under the same lock that was used for the snapshot.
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
            // Culture setting
            this.SetUIGeoId();
            // SetUIGeoId runs before base initialization, and UI building starts only after both.
            base.OnDtmFunctionInit();
            // UI initialization
            try
            {
                // UiInit returns as soon as its task is queued, so this catch covers only failures
                // while starting it; errors raised later stay inside the tasks.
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
                // Only ApplyAndClose is handled here; any other action, including Close, does
                // nothing in this method.
                this.Function.SendCloseRequest();
            }
        }
        #endregion StandardAction

        #region CommunicationErrorDummy
        /// <summary>
        /// Both branches change the overlay's Visibility through DispatchCall: true makes it
        /// visible and false collapses it.
        /// </summary>
        public override void SetCommunicationErrorStatus(bool isError)
        {
            if (isError)
            {
                DispatchCall(() =>
                {
                    // InvalidData area visible 
                    this.CommunicationErrorDummy.Visibility = Visibility.Visible;
                }, false);
            }
            else
            {
                DispatchCall(() =>
                {
                    // CommunicationError area collapsed
                    this.CommunicationErrorDummy.Visibility = Visibility.Collapsed;
                }, false);
            }
        }
        #endregion CommunicationErrorDummy
    }
}
