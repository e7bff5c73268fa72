/*
 * Builds and runs an online parameter screen for one device. On init it shows a loading overlay
 * and, on a background task, creates the device and reads the root EDDL menu. It rebuilds that
 * menu into four fixed entries, fills the hotkey list from FunctionInfo.xml, and builds the menu
 * tree and status dashboard in parallel before hiding the overlay. Upload reloads every tab's
 * values and starts a 30-second timer that repeats the reload. The download button and
 * ExecuteMethod pause or bracket that timer around writes and device methods. Every build and
 * refresh path first checks deviceTypeChkResult, which only OnUseOfOnlineFunctionAllowedChanged
 * sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.IO;
using System.Windows.Threading;
using System.Threading.Tasks;
using System.Xml;

using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.Infrastructure.UserInterface;
using CommonComponent = Fdt.Dtm.CommonComponent;

using Welbetor.Dtm.EddlViewControl;
using Welbetor.Dtm.QualeNor;

using DeviceDtm.Dtm.Messages;
using DeviceDtm.Gui.Properties;
using System.ComponentModel;
using Welbetor.Dds.Hart;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace DeviceDtm.Gui
{
    /// <summary>UCのクラスを定義します。</summary>
    public partial class OnlineParameterMainViewControl : YWpfFunction, IWpfUiBaseFunction, IEddlBaseItem
    {
        //DevStatus表示
        private DispatcherTimer periodicUpdateTimer;
        /// <summary>
        /// Created on the UI thread inside worker_DoWork's tree task and added to MenuTreeArea;
        /// Refresh finds it again by walking MenuTreeArea's children rather than through this
        /// field.
        /// </summary>
        private MenuTreeView menuTreeView;
        /// <summary>
        /// Its handlers are attached in the constructor and it is disposed in OnDtmFunctionClose;
        /// OnDtmFunctionInit calls worker_DoWork directly on a Task with null arguments, so that
        /// handler must not touch sender or e.
        /// </summary>
        private BackgroundWorker worker = new BackgroundWorker();
        
        /// <summary>
        /// The timer created here has no Tick handler and no interval; Upload replaces it with a
        /// wired 30-second timer, so periodic reloads begin only after the first Upload.
        /// </summary>
        public OnlineParameterMainViewControl()
        {
            InitializeComponent();
            //DevStatus表示
            periodicUpdateTimer = new DispatcherTimer();

            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

        }

        /// <summary>
        /// Runs off the UI thread, so every change to visual elements goes through DispatchCall.
        /// The order matters: CreateDevice blocks until its device-creation operation finishes, and
        /// only then is the root menu read. Any exception from any step is caught and dropped here,
        /// so a failed build still lets OnDtmFunctionInit's continuation hide the loading overlay.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                //Unsuportedのときは、Unsuported画面を表示しない
                if (deviceTypeChkResult == DeviceTypeCheckResult.Unsupported)
                {
                    return;
                }

                // Blocks for up to 600 attempts spaced 100 ms apart, roughly 60 seconds plus
                // message time, until a CreateDeviceResponseMessage reports success.
                CreateDevice();
                IItemBaseInformation rootMenu = null;
                // The root menu is read by the fixed id 1000; a missing result or one that is not
                // an IMenu shows an initialization error and stops the build, so no tree,
                // dashboard or hotkeys appear.
                uint rootMenuId = 1000;
                ReadEddlItemInformation(rootMenuId, out rootMenu);
                if (rootMenu == null || !(rootMenu is IMenu))
                {
                    var message = DeviceDtm.Dtm.Properties.Resources.ERROR_INITIALIZE + "\n";
                    ShowMessageBox(message, "", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // The label read from the EDDL is replaced by a resource string, so the tree root
                // always shows the same caption.
                rootMenu.label = Properties.Resources.MenuRootLabel;

                // The menu's own item list is discarded and replaced by exactly four slots, which
                // the CreateEnhancedMenuItem calls fill at indices 0 to 3. Adding an entry means
                // enlarging this array as well, or the extra index throws
                // IndexOutOfRangeException.
                if (rootMenu is IMenu)
                {
                    ((IMenu)rootMenu).items = new MENU_ITEM[4];

                    // This runs synchronously before the tree and dashboard tasks start, and it
                    // fills hotkeyList rather than the root menu's items. Its hexadecimal parsing
                    // or XML loading can throw, which ends the whole build through this method's
                    // catch.
                    CreateHotkeyItem(ref rootMenu, 0);
                    // Each call stores a MENU item with the given id and an empty user_string; the
                    // ids are used as they stand.
                    CreateEnhancedMenuItem(1020u, ref rootMenu, 0);
                    CreateEnhancedMenuItem(1018u, ref rootMenu, 1);
                    CreateEnhancedMenuItem(1019u, ref rootMenu, 2);
                    CreateEnhancedMenuItem(1026u, ref rootMenu, 3);

                    // The tree and the dashboard are built concurrently. WaitAll keeps this method
                    // from returning until both finish, which holds back the overlay hiding and
                    // CreateDragonX in OnDtmFunctionInit's continuation.
                    List<System.Threading.Tasks.Task> tasks = new List<System.Threading.Tasks.Task>();
                    System.Threading.Tasks.Task taskMenuTree = System.Threading.Tasks.Task.Factory.StartNew(new System.Action(() =>
                    {
                        //Unsuportedのときは、Unsuported画面を表示しない
                        if (deviceTypeChkResult == DeviceTypeCheckResult.Unsupported)
                        {
                            return;
                        }

                        IWpfEddlCommunicateFunction mainWindow = this;

                        // The view model is built on the task thread, and only the view's creation
                        // and insertion run on the dispatcher. It starts expanded and selected, so
                        // the root is open and highlighted on first display.
                        MenuTreeViewModel menuTreeViewModel = new MenuTreeViewModel(
                            rootMenu
                            , mainWindow
                       );
                        menuTreeViewModel.IsExpanded = true;
                        menuTreeViewModel.IsSelected = true;

                        DispatchCall(new Action(() =>
                        {
                            // rootMenu and mainWindow are captured locals passed by ref because
                            // MenuTreeView's constructor takes ref parameters.
                            menuTreeView = new MenuTreeView(ref rootMenu, ref mainWindow);
                            menuTreeView.DataContext = menuTreeViewModel;
                            MenuTreeArea.Children.Add(menuTreeView);
                        })
                       , true);
                    }
                  ));
                    tasks.Add(taskMenuTree);

                    System.Threading.Tasks.Task taskDashboard = System.Threading.Tasks.Task.Factory.StartNew(new System.Action(() =>
                    {
                        //Unsuportedのときは、Unsuported画面を表示しない
                        if (deviceTypeChkResult == DeviceTypeCheckResult.Unsupported)
                        {
                            return;
                        }

                        CreateDashBoard();
                    }));
                    tasks.Add(taskDashboard);


                    // If either task faulted, WaitAll throws an AggregateException, which the
                    // surrounding catch drops.
                    System.Threading.Tasks.Task.WaitAll(tasks.ToArray());
                }
            }
            catch (Exception err)
            {
            }
        }

        /// <summary>
        /// FMでの画面生成用のCreateDashBoard
        /// マルチスレッドから呼ばれることがあるのでDispatchCallを使用して実行する
        /// </summary>
        /// <returns>結果</returns>
        public bool CreateDashBoard()
        {
            // Reads the device information on the calling thread and builds the DeviceStatusView
            // on the dispatcher. It returns false when the device type is Unsupported or when
            // reading or model creation throws, and true otherwise.
            try
            {
                //Unsuportedのときは、Unsuported画面を表示しない
                if (deviceTypeChkResult == DeviceTypeCheckResult.Unsupported)
                {
                    return false;
                }

                IWpfEddlCommunicateFunction mainWindow = this;

                string _model = "";
                string _strVen = "";
                string _devTypeId = "";
                string _devRev = "";
                string _strSWR = "";
                string _strHWR = "";


                // Of these six values, the model, device type id and device revision are passed to
                // the DeviceStatusView below.
                mainWindow.ReadDeviceInformation(
                   out _model
                   , out _strVen
                   , out _devTypeId
                   , out _devRev
                   , out _strSWR
                   , out _strHWR
                );

                // Becomes the DataContext of the MenuAreaTab tab control.
                MenuAreaViewModel menuAreaViewModel = new MenuAreaViewModel(ref mainWindow);

                DispatchCall(new Action(() =>
                {
                    //DeviceStatus DashBoardの描画と更新
                    DeviceStatusView dashBoard = new DeviceStatusView(ref mainWindow
                         , _model, _devTypeId, _devRev);
                    // The dashboard is told not to use DragonX; the PC interface status screen is
                    // requested separately by CreateDragonX after the build finishes.
                    dashBoard.UseDragonX = false;
                    MenuAreaTab.DataContext = menuAreaViewModel;
                    MenuArea.Children.Add(dashBoard);

                }), false);
            }
            catch (Exception err)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works in three steps: it reads the device information, asks the master for the device
        /// configuration folder through a UI message operation, and loads FunctionInfo.xml from
        /// that folder. Each child of every HotkeyFunctions element then becomes one HotkeyItemView
        /// added to hotkeyList on the dispatcher.
        /// </summary>
        private void CreateHotkeyItem(ref IItemBaseInformation target, int index)
        {
            string modelString;
            string vendorString;
            string devTypeString;
            string softVersionString;
            string hardVersionString;
            // Position matters: the fourth out value, named softVersionString here, is the same
            // position CreateDashBoard names _devRev, and it becomes the hotkey's DevRev.
            string deviceIdString;

            IWpfEddlCommunicateFunction mainWindow = this;

            mainWindow.ReadDeviceInformation(
                out modelString
                , out vendorString
                , out devTypeString
                , out softVersionString
                , out hardVersionString
                , out deviceIdString
            );

            // Both strings are parsed as hexadecimal, so "1A" gives 26. A string that is not
            // hexadecimal throws FormatException, which is not caught in this method.
            var devid = Convert.ToInt32(deviceIdString, 16);
            // devType is later formatted as four uppercase hexadecimal digits, so "1A" becomes 26
            // and then "001A".
            int devType = Convert.ToInt32(devTypeString, 16);

            //設定ファイルのパスをMasterDTMから通知仕様
            string configFolderByMaster = string.Empty;
            // A single request that asks the master for the folder holding the device
            // configuration files.
            FdtList<DtmRequestMessage> requestsGetPath = new FdtList<DtmRequestMessage>();
            requestsGetPath.Add(new ReadDeviceConfigFolderRequestMessage(Function.FunctionId));

            // While EndSendMessages waits, the async handle sits in the shared handles collection
            // under a lock. It is removed afterwards even when EndSendMessages threw, in which
            // case the operation returns null.
            var dtmOperationForProccess = new Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation<IEnumerable<DtmResponseMessage>>("DeviceModel.ProcessUiMessages",
               (context, cancelToken) =>
               {
                   var enumMessages = DtmUiMessaging.BeginSendMessages(requestsGetPath, null, null, null);
                   FdtList<DtmResponseMessage> endRet = null;
                   lock (this.handles) { this.handles.Add(enumMessages); }
                   try
                   {
                       endRet = DtmUiMessaging.EndSendMessages(enumMessages);
                   }
                   catch (Exception err)
                   {
                   }
                   lock (handles) { handles.Remove(enumMessages); }
                   return endRet;

               });

            // Runs with RunOncePerContextAndName under the name "UiMessage"; the result is then
            // read from the operation object below.
            DtmOperation.Start("UiMessage", dtmOperationForProccess, CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.RunOncePerContextAndName);

            IEnumerable<DtmResponseMessage> result = new List<DtmResponseMessage>();
            try
            {
                if (dtmOperationForProccess.IsCancelled)
                {
                    return;
                }

                // If no ReadDeviceConfigFolderResponseMessage arrives, the folder keeps its
                // initial value; if several arrive, the last one wins. A null result makes the
                // foreach throw, and that is caught below.
                result = dtmOperationForProccess.GetResult();

                foreach (var r in result)
                {
                    if (r is ReadDeviceConfigFolderResponseMessage)
                    {
                        var rr = (ReadDeviceConfigFolderResponseMessage)r;
                        configFolderByMaster = rr.FolderPath;
                    }
                }
            }
            catch (Exception err)
            {
            }

            // With XmlResolver set to null, no external DTDs or entities are fetched during Load.
            // A missing or malformed file throws out of this method.
            var functionInfo = new XmlDocument();
            functionInfo.XmlResolver = null;
            functionInfo.Load(configFolderByMaster + "\\FunctionInfo.xml");
            // Every HotkeyFunctions element is processed, and each child node of it counts as one
            // hotkey.
            XmlNodeList hotkeyFunctionsList = functionInfo.GetElementsByTagName("HotkeyFunctions");

            foreach (XmlNode hotkeyFunctions in hotkeyFunctionsList)
            {
                foreach (XmlNode hotkeyFunction in hotkeyFunctions)
                {
                    int functionId;
                    string displayName;
                    bool modal;
                    try
                    {
                        // A child is skipped when it lacks id, name or modal, when its id is not
                        // an integer, or when it is a node without attributes such as a comment.
                        // modal is true only for the exact, case-sensitive text "true".
                        functionId = int.Parse(hotkeyFunction.Attributes.GetNamedItem("id").Value);
                        displayName = hotkeyFunction.Attributes.GetNamedItem("name").Value;
                        modal = hotkeyFunction.Attributes.GetNamedItem("modal").Value == "true";
                    }
                    catch
                    {
                        continue;
                    }

                    // The view model is made on this thread and the view on the dispatcher.
                    // displayName is declared inside the loop, so each queued action logs its own
                    // name.
                    var hotKey = new HotkeyItemViewModel(functionId, displayName, modal);
                    hotKey.Model = modelString;
                    hotKey.DevType = devType.ToString("X4");
                    hotKey.DevRev = softVersionString;
                    DispatchCall(new Action(() =>
                    {
                        HotkeyItemView view = new HotkeyItemView();
                        view.MainWindow = mainWindow;
                        view.DataContext = hotKey;
                        hotkeyList.Items.Add(view);
                        GuiComponent.Logger.LogInfo(this, "Hotkey:" + displayName + " is Created.");

                    }), true);
                }
            }
        }

        /// <summary>
        /// Writes into the caller's items array at index. target must be an IMenu, or an
        /// InvalidCastException is thrown, and its array must already be large enough, or an
        /// IndexOutOfRangeException is thrown.
        /// </summary>
        private void CreateEnhancedMenuItem(uint id, ref IItemBaseInformation target, int index)
        {
            MENU_ITEM enhanced_menu = new MENU_ITEM();
            enhanced_menu.id = id;
            enhanced_menu.type = ItemType.MENU;
            enhanced_menu.user_string = "";
            ((IMenu)target).items[index] = enhanced_menu;
        }

        /// <summary>
        /// Hides the loading overlay; OnDtmFunctionInit's continuation does the same after its
        /// direct call to worker_DoWork.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //Tree描画完了時にDummyDispを解除
            LoadingDummy.Visibility = Visibility.Collapsed;

        }

        /// <summary>FDT DTMのライフサイクル処理です。ここでダッシュボードを初期化します。</summary>
        public override void OnDtmFunctionInit()
        {
            // Shows the overlay, then starts the build on a task. Its ContinueWith runs whether
            // the build succeeded or faulted: it hides the overlay through the dispatcher and then
            // calls CreateDragonX on the continuation's thread. The header is built on a separate,
            // concurrent task. Exceptions raised inside these tasks do not reach this method's
            // catch.
            try
            {
                //Unsuportedのときは、Unsuported画面を表示しない
                if (deviceTypeChkResult == DeviceTypeCheckResult.Unsupported)
                {
                    return;
                }

                SetUIGeoId();

                LoadingDummy.Visibility = Visibility.Visible;
                Task.Factory.StartNew(new Action(
                    () =>
                    {
                        //Configバー
                        worker_DoWork(null, null);

                    }

                   )).ContinueWith(
                        result =>
                        {
                            DispatchCall(new Action(
                               () =>
                               {
                                   //Tree描画完了時にDummyDispを解除
                                   LoadingDummy.Visibility = Visibility.Collapsed;
                               }

                              ), true);

                            //PC Interface Status
                            CreateDragonX();

                        }
                    );

                // The header view is created here and added to HeaderArea at once, before its
                // Create task has necessarily run, so the header fills in whenever Create
                // finishes.
                HeaderView headerView = new HeaderView();
                IWpfEddlCommunicateFunction mainWindow = this;
                Task.Factory.StartNew(new Action(
                    () =>
                    {
                        //Unsuportedのときは、Unsuported画面を表示しない
                        if (deviceTypeChkResult == DeviceTypeCheckResult.Unsupported)
                        {
                            return;
                        }

                        headerView.Create(ref mainWindow);
                    }
                   ));
                HeaderArea.Children.Add(headerView);

            }
            catch (Exception err)
            {
            }

        }

        /// <summary>データ収集タブのstatusbarの内容を更新します。</summary>
        private void periodicUpdateTimer_Tick(object sender, EventArgs e)
        {
            // DispatcherTimer raises Tick on the UI thread, so the reload moves to a task. The
            // timer is stopped first, so no further tick fires while UploadLocal(false) is in
            // progress. The continuation starts it again afterwards, giving at least 30 seconds
            // between reloads.
            System.Threading.Tasks.Task.Factory.StartNew(
                     new Action(() =>
                                 {
                                    //Unsuportedのときは、Unsuported画面を表示しない
                                    if (deviceTypeChkResult == DeviceTypeCheckResult.Unsupported)
                                    {
                                        return;
                                    }

                                     // OnDtmFunctionClose sets the timer to null, and this check
                                     // then skips the reload.
                                     if (periodicUpdateTimer != null)
                                     {
                                         periodicUpdateTimer.Stop();
                                         UploadLocal(false);
                                     }
                                 }
                         )
                         ).ContinueWith(
                            (System.Threading.Tasks.Task result) =>
                            {
                                //Unsuportedのときは、Unsuported画面を表示しない
                                if (deviceTypeChkResult == DeviceTypeCheckResult.Unsupported)
                                {
                                    return;
                                }

                                periodicUpdateTimer.Start();
                            }
                        );
        }

        /// <summary>statusbarのDownloadを押下した際に、データ収集タブ内のアイテム値をデバイスへダウンロードします。</summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Shows the overlay and reads write_protect. If the device is write-protected, it
            // shows a message and hides the overlay. Otherwise, on the dispatcher, it runs each
            // MenuAreaView tab's pre-write action and writes that tab's DownloadItem. The write's
            // completion refreshes the tree, runs the post-write action and hides the overlay.
            bool ret = false;
            LoadingDummy.Visibility = Visibility.Visible;
            try
            {
                List<string> variableList = new List<string> { "write_protect" };
                GetItemValue(variableList, (Dictionary<string, byte[]> response, Dictionary<string, byte> responseCodes, Dictionary<string, byte> deviceStatuses, CommunicationErrorData commError) =>
                {
                    bool writeLock = false;

                    // write_protect is checked only when the response has exactly one entry per
                    // requested name. BitConverter.ToBoolean reads byte 0, so [0x01] gives true. A
                    // missing key or an empty array throws and is treated as not protected.
                    if (variableList.Count == response.Count)
                    {
                        try
                        {
                            writeLock = BitConverter.ToBoolean(response["write_protect"], 0);
                        }
                        catch
                        {
                            writeLock = false;
                        }
                    }

                    if (writeLock)
                    {
                        string msg = DeviceDtm.Gui.Properties.Resources.IDS_ERROR_WRITEPROTECT_MODE;
                        ShowMessageBox(msg, null, MessageBoxButton.OK);

                        DispatchCall(new Action(
                                   () =>
                                   {
                                       LoadingDummy.Visibility = Visibility.Collapsed;
                                   }
                                  ), false);

                    }
                    else
                    {
                        DispatchCall(new Action(
                                   () =>
                                   {
                                       //Unsuportedのときは、Unsuported画面を表示しない
                                       if (deviceTypeChkResult == DeviceTypeCheckResult.Unsupported)
                                       {
                                           return;
                                       }

                                       // With no tabs there is nothing to write, so the overlay is
                                       // hidden and the handler stops.
                                       if (!MenuAreaTabWindow.HasItems)
                                       {
                                           LoadingDummy.Visibility = Visibility.Collapsed;
                                           return;
                                       }
                                       foreach (var item in (System.Windows.Controls.ItemCollection)(MenuAreaTabWindow.Items))
                                       {
                                           if (item is MenuAreaView)
                                           {
                                               MenuAreaView target = item as MenuAreaView;
                                               MenuAreaViewModel vm = (MenuAreaViewModel)target.DataContext;
                                               // ExecutePreWriteAction runs before DownloadItem is
                                               // read, and ExecutePostWriteAction runs only in the
                                               // SetItemValue completion, so each tab's pre- and
                                               // post-write actions bracket its own write.
                                               vm.ExecutePreWriteAction();

                                               // A tab with nothing to download hides the overlay
                                               // without calling SetItemValue or its post-write
                                               // action.
                                               if (vm.DownloadItem.Count() == 0)
                                               {

                                                   DispatchCall(new Action(
                                                              () =>
                                                              {
                                                                  LoadingDummy.Visibility = Visibility.Collapsed;

                                                              }
                                                             ), false);

                                               }
                                               else
                                               {
                                                   // SetItemValue's return is stored in ret, and the
                                                   // completion checks ret before refreshing the tree.
                                                   ret = SetItemValue(vm.DownloadItem, () =>
                                                   {
                                                       if (ret)
                                                       {
                                                           Refresh();
                                                       }
                                                       vm.ExecutePostWriteAction();

                                                       DispatchCall(new Action(
                                                              () =>
                                                              {
                                                                  LoadingDummy.Visibility = Visibility.Collapsed;

                                                              }
                                                             ), false);

                                                   });
                                               }


                                           }
                                       }
                                   }
                                  )
                                  , true);

                    }
                });
            }
            catch (Exception err)
            {
                // An exception while starting the read hides the overlay and returns before the
                // final Upload.
                DispatchCall(new Action(
                                   () =>
                                   {
                                       LoadingDummy.Visibility = Visibility.Collapsed;
                                   }
                                  ), false);
                return;
            }

            if (ret)
            {
                Upload();
            }
        }

        /// <summary>statusbarのアップロードボタンを押下したときに、外部ファイルやデバイスからデータを作成します。</summary>
        /// <remarks>メニューのタブを対象とする</remarks>
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            // On the dispatcher, the tree is refreshed first. Upload then reloads every tab and
            // replaces the periodic timer with a new 30-second one.
            DispatchCall(new Action(
                    () =>
                    {
                        Refresh();
                        Upload();
                    }
                   )
                   , false);
        }


        /// <summary>
        /// HOT-KEYからの起動要求処理
        /// </summary>
        /// <param name="symName">起動するコマンド ex. Cal Adjust、Ch5 zero</param>
        public override bool ExecuteMethod(string[] symName, Action callbackAction = null, bool needsUpdate = true)
        {

            // Works in two steps: it asks whether a method may start, then sends
            // StartMethodRequestMessage with symName. Only when the first response is an
            // EnableStartMethodResponseMessage with EnableStartMethod true does it show
            // MethodDummy, pause the timer and start the method. The method always returns true
            // immediately, before either response arrives.
            var enableRequest = new EnableStartMethodRequestMessage(Function.InvokeId);
            //通信エラーなどで送信できないときは後続処理をしない
            DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(enableRequest), null,
                (asyncMessages) =>
                {
                    FdtList<DtmResponseMessage> responceList = new FdtList<DtmResponseMessage>();
                    try
                    {
                        responceList = DtmUiMessaging.EndSendMessages(asyncMessages);
                    }
                    catch (Exception err)
                    {
                    }

                    // An empty response list, for example after EndSendMessages threw, yields
                    // null, so nothing starts and the overlay is never shown.
                    var enableResponse = responceList.Count > 0 ? responceList[0] as EnableStartMethodResponseMessage : null;

                    if (enableResponse == null || !enableResponse.EnableStartMethod)
                    {
                        return;
                    }
                    //１件目をEnableだったら実行、そうでなかったらなにもしない

                    DispatchCall(new Action(
                                    () =>
                                    {
                                        MethodDummy.Visibility = Visibility.Visible;

                                    }
                                   )
                               , true);

                    var request = new StartMethodRequestMessage(Function.InvokeId, symName);

                    var restart = false;

                    // restart records whether the timer was running, so a timer that was off is
                    // not started when the method ends.
                    if (periodicUpdateTimer.IsEnabled)
                    {
                        periodicUpdateTimer.Stop();
                        restart = true;
                    }

                    DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request), null,
                        asyncSendMessages =>
                        {
                            FdtList<DtmResponseMessage> responce_send = new FdtList<DtmResponseMessage>();
                            try
                            {
                                responce_send = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                            }
                            catch (Exception err)
                            {
                            }

                            // callbackAction runs on the messaging callback thread before the
                            // dispatcher update, even when the start request failed.
                            if ((null != callbackAction))
                            {
                                callbackAction();
                            }

                            DispatchCall(new Action(
                                  () =>
                                    {
                                        // With needsUpdate false, both the stored-list clearing
                                        // and the tree Refresh are skipped; the overlay and timer
                                        // are still handled.
                                        if (needsUpdate)
                                        {
                                            ClearStoredList(null);
                                            Refresh();
                                        }
                                        MethodDummy.Visibility = Visibility.Collapsed;

                                        if (restart)
                                        {
                                            periodicUpdateTimer.Start();
                                        }


                                    }
                                   ), false);
                        },
                        null);

                }
              , null);


            return true;
        }

        /// <summary>画面を閉じる際の処理です。リソースなどの解放を行います。</summary>
        public override void OnDtmFunctionClose(Fdt.ProgressCallback progress, object asyncState)
        {
            // ダッシュボード定期更新終了
            try
            {
                // Teardown follows a fixed order: stop and detach the timer, dispose the worker,
                // cancel communication and wait, then dispose child views. Each step has its own
                // try, so a failure in one does not skip the rest. Setting the timer to null also
                // makes a pending Tick skip its reload.
                if (periodicUpdateTimer != null)
                {
                    this.periodicUpdateTimer.Stop();
                    this.periodicUpdateTimer.Tick -= this.periodicUpdateTimer_Tick;
                    periodicUpdateTimer = null;
                }
            }
            catch (Exception err)
            {

            }
            // BgWorker終了
            try
            {
                if (worker != null)
                {
                    worker.Dispose();
                }
            }
            catch (Exception err)
            {
            }
            // The one-second Sleep blocks the calling thread after CancelCommunication returns.
            try
            {
                // 全プロセス終了
                CancelCommunication();
                // 遅延処理が終了するまでスリープ
                System.Threading.Thread.Sleep(1000);
            }
            catch (Exception err)
            {
            }
            try
            {
                foreach (var areaElement in HeaderArea.Children)
                {
                    IDisposable d = areaElement as IDisposable;
                    if (d != null)
                    {
                        d.Dispose();
                    }
                }

            }
            catch (Exception err)
            {
            }

            try
            {
                foreach (var areaElement in MenuAreaWindow.Children)
                {
                    IDisposable d = areaElement as IDisposable;

                    if (d != null)
                    {
                        d.Dispose();
                    }
                }

            }
            catch (Exception err)
            {

            }

            // For tabs, only each MenuAreaView's ChildView is disposed, when it implements
            // IDisposable; the tab views themselves are not.
            try
            {
                foreach (var areaElement in MenuAreaTabWindow.Items)
                {

                    MenuAreaView view = areaElement as MenuAreaView;

                    if (view != null)
                    {

                        IDisposable d = view.ChildView as IDisposable;

                        if (d != null)
                        {
                            d.Dispose();
                        }
                    }
                }
            }
            catch (Exception err)
            {

            }

        }

        /// <summary>FDT DTMのライフサイクル処理です。Lock機能用デバイス対応チェック結果に応じた処理。</summary>
        public override void OnUseOfOnlineFunctionAllowedChanged(bool allowed, string errorMessage, DeviceTypeCheckResult devTypeChkResult)
        {
            // 基底処理
            base.OnUseOfOnlineFunctionAllowedChanged(allowed, errorMessage, DeviceTypeCheckResult.Available);
            // The base class always receives Available, whatever the real check returned. The real
            // result is kept in deviceTypeChkResult, which every build, upload and refresh path
            // checks before doing any work.
            deviceTypeChkResult = devTypeChkResult;
            // When use is not allowed, MethodDummy is shown, the same overlay ExecuteMethod shows
            // while a method runs.
            if (allowed)
            {
                //Lock機能用デバイスに対応する場合（DDバージョン情報で判断）→ EDDL情報取得処理へ進む
                MethodDummy.Visibility = Visibility.Collapsed;
            }
            else
            {
                //影入れ
                MethodDummy.Visibility = Visibility.Visible;
            }
        }

        /// <summary>FDT DTMのライフサイクル処理です。DTM画面の終了を処理します。</summary>
        public override void InvokeStandardAction(StandardActionId action)
        {
            // Only Close is handled; every other StandardActionId is ignored.
            switch (action)
            {
                // DTM終了処理
                case StandardActionId.Close:
                    // 画面CloseのRequest Messageを送る。
                    this.Function.SendCloseRequest();
                    break;
            }
        }

        public override void SetCommunicationErrorStatus(bool isError)
        {
            // Both branches go through DispatchCall, so this can be called from a non-UI thread.
            if (isError)
            {
                DispatchCall(new Action(() => CommunicationErrorDummy.Visibility = Visibility.Visible), false);
            }
            else
            {
                DispatchCall(new Action(() => CommunicationErrorDummy.Visibility = Visibility.Collapsed), false);
            }
        }

        /// <summary>
        /// メニュー部分のSTACK PANELに
        /// 
        /// </summary>
        public StackPanel MenuAreaWindow
        {
            // Exposes the XAML MenuArea panel; OnDtmFunctionClose disposes its IDisposable
            // children through this property.
            get
            {
                return MenuArea;
            }
        }

        public TabControl MenuAreaTabWindow
        {
            get
            {
                // Upload, UploadLocal, button1_Click and OnDtmFunctionClose walk this tab
                // control's items and act only on those that are MenuAreaView instances.
                return MenuAreaTab;
            }
        }

        public Grid MenuTreeAreaWindow
        {
            get
            {
                return MenuTreeArea;
            }
        }

        public IEddlBaseItem CurrentEddlItem
        {
            get;
            set;
        }

        //Menuタブ切り替えイベント
        public int SelectedTabControlIndex
        {
            get;
            set;
        }

        /// <summary>
        /// This screen has no keyword search, so there is nothing to bring into view.
        /// </summary>
        public void LocatedKeyWordParameter(bool isReLocated = false)
        {
        }

        /// <summary>
        /// Items kept from the last read of the menu area; the tabs here read their values again
        /// on every upload, so the list stays empty.
        /// </summary>
        private readonly List<IEddlBaseItem> storedItems = new List<IEddlBaseItem>();

        public void ClearStoredItems()
        {
            storedItems.Clear();
        }

        public List<IEddlBaseItem> StoredItems
        {
            get { return storedItems; }
        }

        /// <summary>
        /// True while the user works in the menu tree area.
        /// </summary>
        public bool IsMenuTreeAreaWindowOperated { get; set; }

        /// <summary>
        /// Download, Create, Load and DownloadItem all throw NotSupportedException, so callers
        /// using this control through IEddlBaseItem must not invoke them.
        /// </summary>
        public bool Download()
        {
            throw new NotSupportedException();
        }

        public void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref System.Windows.Controls.ContentControl _view)
        {
            throw new NotSupportedException();
        }

        public bool Load()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// With no tabs, it returns true without starting the timer. Otherwise it starts
        /// UploadLocal on a task and replaces the timer with a new one that ticks every 30 seconds,
        /// given by TimeSpan(0, 0, 30). After OnDtmFunctionClose has set the timer to null, Stop
        /// throws and the method returns false.
        /// </summary>
        public bool Upload(bool all_parameter = true)
        {

            if (!MenuAreaTabWindow.HasItems)
            {
                return true;
            }

            System.Threading.Tasks.Task.Factory.StartNew(new Action(
                        () =>
                        {
                            //Unsuportedのときは、Unsuported画面を表示しない
                            if (deviceTypeChkResult == DeviceTypeCheckResult.Unsupported)
                            {
                                return;
                            }

                            UploadLocal(all_parameter);
                        }
                        )
                   );
            try
            {
                periodicUpdateTimer.Stop();
                periodicUpdateTimer = new DispatcherTimer();
                periodicUpdateTimer.Interval = new TimeSpan(0, 0, 30);
                periodicUpdateTimer.Tick += new EventHandler(periodicUpdateTimer_Tick);
                periodicUpdateTimer.Start();
            }
            catch (Exception err)
            {
                return false;
            }

            return true;
        }

        public bool Refresh()
        {
            // For each UserControl in the tree area, the tree's display setting is stored before
            // its DataContext's Refresh runs; the method always returns true.
            foreach (var element in MenuTreeArea.Children)
            {
                if (element is UserControl)
                {
                    UserControl target = element as UserControl;
                    IEddlBaseItem vm = target.DataContext as IEddlBaseItem;
                    var menutree = target as MenuTreeView;
                    menutree.StoreTreeDispSetting();

                    vm.Refresh();
                }
            }

            return true;
        }

        public Dictionary<string, byte[]> DownloadItem
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// 通信感ラグ吸収用のCreateDevice
        /// </summary>
        private void CreateDevice()
        {
            // The loop stops at the first CreateDeviceResponseMessage whose result is true.
            // Otherwise it makes 600 attempts with 100 ms pauses, about 60 seconds in total, and
            // then gives up silently.
            var request = new CreateDeviceRequestMessage(Function.FunctionId);
            CommonComponent.Infrastructure.DtmOperations.DtmOperation dtmOperation = new CommonComponent.Infrastructure.DtmOperations.DtmOperation(
                "DeviceModel.ProcessUiMessages",
                context =>
                {

                    for (int i = 0; i < 600; i++)
                    {
                        var ret = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request), null, null, null);

                        FdtList<DtmResponseMessage> result = null;
                        try
                        {
                            result = DtmUiMessaging.EndSendMessages(ret);
                        }
                        catch (Exception err)
                        {
                        }

                        // If EndSendMessages throws or the response is empty or of another type,
                        // the attempt counts as failed and the loop retries after the pause.
                        var response = result != null ? result.FirstOrDefault() as CreateDeviceResponseMessage : null;
                        if (response != null && response.result)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                }
            );

            // Unless the operation is already cancelled, the caller waits for the retry loop to
            // finish; exceptions from Wait are dropped.
            DtmOperation.Start(dtmOperation
                , CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.RunOncePerContextAndName);
            try
            {
                if (!dtmOperation.IsCancelled)
                {
                    dtmOperation.Wait();
                }
            }
            catch (Exception err)
            {
            }

        }

        /// <summary>
        /// PCIF Status画面を呼び出す
        /// </summary>
        private void CreateDragonX()
        {
            // Sends one CreateDragonXRequestMessage, ignores the response and waits for the
            // operation unless it was cancelled.
            var request = new CreateDragonXRequestMessage(Function.FunctionId);
            CommonComponent.Infrastructure.DtmOperations.DtmOperation dtmOperation = new CommonComponent.Infrastructure.DtmOperations.DtmOperation("DeviceModel.ProcessUiMessages",
            context =>
            {
                var ret = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request), null, null, null);
                try
                {
                    var endRet = DtmUiMessaging.EndSendMessages(ret);
                }
                catch (Exception err)
                {
                }

            });

            DtmOperation.Start(dtmOperation
                , CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.RunOncePerContextAndName);
            try
            {
                if (!dtmOperation.IsCancelled)
                {
                    dtmOperation.Wait();
                }
            }
            catch (Exception err)
            {
            }
        }

        private void UploadLocal(bool all_parameter = true)
        {
            try
            {
                // The action calls Upload(all_parameter) on the view model of every MenuAreaView
                // tab. It is handed to ClearStoredList rather than run here, and the tab
                // collection is read only when the action runs.
                Action act = new Action(
                        () =>
                        {
                                foreach (var item in ((System.Windows.Controls.ItemCollection)(MenuAreaTabWindow.Items)))
                                {
                                    if (item is MenuAreaView)
                                    {
                                        MenuAreaView target = item as MenuAreaView;
                                        MenuAreaViewModel vm = (MenuAreaViewModel)target.DataContext;
                                        vm.Upload(all_parameter);
                                    }
                                }
                        }
                    );

                ClearStoredList(act);
            }
            catch (Exception e)
            {
            }
        }

        //縮小ボタンの動作
        private void BtnZoomOut_Click(object sender, RoutedEventArgs e)
        {
            // Steps by SmallChange; the slider clamps Value to its Minimum and Maximum, so
            // repeated clicks stop at the range ends.
            this.ScaleSlider.Value -= this.ScaleSlider.SmallChange;
        }

        //拡大ボタンの動作
        private void BtnZoomIn_Click(object sender, RoutedEventArgs e)
        {
            this.ScaleSlider.Value += this.ScaleSlider.SmallChange;
        }
    }
}
