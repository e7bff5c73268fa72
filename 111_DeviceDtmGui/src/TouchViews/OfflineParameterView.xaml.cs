/*
 * Hosts an offline parameter editor for a device. On init it asks the device model for custom
 * info, lets the user pick a device revision when required, builds the root menu view for item
 * 1003 and loads that view's model in the background. The root view model is held both in
 * blockViewModel and as the DataContext of stackpanel, and upload, download, import, export and
 * reload all work through it. Each request to the device model wraps a DtmUiMessaging Begin/End
 * pair in a DtmOperation lambda, keeps the pending IAsyncResult in handles until the reply
 * arrives, and hands results back to the UI thread through DispatchCall. Parameters can be saved
 * to a Shift-JIS CSV and read back from it or from a migration file, and a keyword search marks
 * matching items and fetches their current values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.DataTypes;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.Infrastructure.UserInterface;
using static Fdt.UserInfo;
using Fdt.Dtm.Ui;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl;
using Welbetor.Dtm.EddlViewControl.Views;
using DeviceDtm.Dtm.Messages;
using DeviceDtm.Gui.Properties;
using DeviceDtm.Gui.OptionDialog;

namespace DeviceDtm.Gui.TouchViews
{
    using Welbetor.Dtm.EddlViewControl.ViewsTouch;
    using Welbetor.Dtm.EddlViewControl.ViewModelTouch;

    public partial class OfflineParameterView : YWpfFunction, IWpfUiBaseFunction, IEddlBaseItem, IOfflineCommunicateFunction
    {
        #region Private Fields

        /// <summary>
        /// Result cache for the search driven by FindKeyWords and FindKeyWord(string). A new search
        /// runs only when the keyword differs from the one stored here.
        /// </summary>
        private KeyWordResults keyWordResults = new KeyWordResults();
        /// <summary>
        /// Result cache for the step-by-step search in FindKeyWord(bool, string). It holds the
        /// current position that GetNext and GetPrevious move.
        /// </summary>
        private KeyWordResult keyWordResult = new KeyWordResult();
        /// <summary>
        /// Same text as the format version literal that button4_Click writes into the first CSV
        /// header line.
        /// </summary>
        private const string FileFormatVersion = "2.0";
        /// <summary>
        /// Function id passed with item-value, copy and item-information requests so the device
        /// model knows which function the request belongs to.
        /// </summary>
        private const int OFFLINE_DRAGONX_REF_FUNCTION_ID = 3002;
        /// <summary>
        /// Only disposed in OnDtmFunctionClose.
        /// </summary>
        private BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Holds the pending async result of the current item-value request. It is cleared once the
        /// reply has been handled.
        /// </summary>
        private IAsyncResult getItemValueAsyncResult;
        /// <summary>
        /// Created once by CreateViewCommandsControl. Being non-null is what stops a second copy
        /// from being added to the header grid on a later Loaded event.
        /// </summary>
        private Welbetor.Dtm.EddlViewControl.Views.ViewCommandsControl commandsControl;
        /// <summary>
        /// A new event is created on each GetKeyWordItemValue call. The calling thread waits on it
        /// until the request lambda signals that the reply has been handled.
        /// </summary>
        private ManualResetEvent resetEvent;

        #region Const

        /// <summary>
        /// These prefixes match the header lines button4_Click writes before the data rows. Readers
        /// skip those lines because they do not start with a quote.
        /// </summary>
        private const string CSV_PREFIX_FORMATVERSION = "# WelbetorDeviceDTMPersistentDataFormatVersion";
        private const string CSV_PREFIX_MANUFACID = "# ManufuctureID";
        private const string CSV_PERFIX_DEVTYPE = "# DeviceType";
        private const string CSV_PREFIX_DEVREV = "# DeviceRevision";
        private const string CSV_PREFIX_DEVTAG = "# DeviceTag";
        private const string CSV_PREFIX_DEVID = "# DeviceID";

        #endregion

        /// <summary>
        /// The root offline block view model set in CreateRootMenu. It is the same object as
        /// stackpanel.DataContext, used by reload and refresh events, and set to null in
        /// OnDtmFunctionClose.
        /// </summary>
        private EddlOfflineBlockViewModel blockViewModel;

        #endregion

        #region Constructors

        public OfflineParameterView()
        {
            // The handlers wired below connect the search, edit and flyout panels to this view.
            // They must be hooked before any panel can raise them.
            InitializeComponent();

            // NOTE: Panelの開閉状態を更新する
            editPanel.IsOpenChanged += editPanel_IsOpenChanged;

            // NOTE: 検索パネルに検索時の処理を登録する
            searchView.Initialize(FindKeyWord, BringKeywordIntoView, CloseSearchPanel);

            // NOTE: 右ペインに編集時の処理を登録する
            editView.Initialize(CloseEditPanel);

            // NOTE: 検索ボックスの文字数制限
            findText.TextChanged += FindText_TextChanged;

            // NOTE: フライアウトの開くイベント
            FlyoutManager.OpenFlyoutEvent += FlyoutManager_OpenFlyoutEvent;
            EddlVariableEditViewManager.EddlVariableEditViewClickEvent += OpenEditPanel;
        }

        #endregion

        #region Root Commands

        /// <summary>
        /// The commandsControl null check makes the control get added only on the first load, even
        /// if the grid is loaded again.
        /// </summary>
        private void devInfoHeaderGrid_Loaded(object sender, RoutedEventArgs e)
        {
            if (commandsControl == null)
            {
                devInfoHeaderGrid.Children.Add(CreateViewCommandsControl());
            }
        }

        private void devInfoHeaderGrid_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Builds the header command strip on first call and returns the same instance afterwards.
        /// It holds a single close button that collapses the header grid, laid out horizontally at
        /// the top right.
        /// </summary>
        private ViewCommandsControl CreateViewCommandsControl()
        {
            if (commandsControl == null)
            {
                // Create commands control.
                commandsControl = new Welbetor.Dtm.EddlViewControl.Views.ViewCommandsControl(devInfoHeaderGrid);

                // WPFのHeaderGridは、上限右に表示
                commandsControl.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                commandsControl.VerticalAlignment = System.Windows.VerticalAlignment.Top;

                // Add close button.
                commandsControl.AddCommandControl(new HideViewContorl(devInfoHeaderGrid));

                // Set close command。
                HideViewContorl.SetViewVisible(devInfoHeaderGrid, ViewVisibleTypes.Collapsed);

                // Set orientation.
                ViewCommandsControl.SetCommandsOrientation(commandsControl, Orientation.Horizontal);
            }

            return commandsControl;
        }

        #endregion

        #region IUserInterface メンバー

        /// <summary>
        /// Registers Rename and Help as standard actions, both passed false, then sets up the UI
        /// and builds the menu. CreateRootMenu runs Initialize first, so any device revision choice
        /// is made before the tree is built.
        /// </summary>
        public override void OnDtmFunctionInit()
        {
            FdtList<StandardActionItem> fdtList = new FdtList<StandardActionItem>();
            fdtList.Add(new StandardActionItem(false, StandardActionId.Rename));
            fdtList.Add(new StandardActionItem(false, StandardActionId.Help));

            Function.SetStandardActions(fdtList);
            SetUIGeoId();

            CreateRootMenu();
        }

        /// <summary>
        /// Sets the download and upload buttons from CanEnableControl, then fetches custom info
        /// from the device model. If a revision switch is needed it asks the user for a revision
        /// and, when switching is enabled, sends the updated info back. Any exception ends the
        /// method silently, leaving the default state.
        /// </summary>
        private void Initialize()
        {
            // initialize communication status with parent.
            DispatchCall(new Action(() =>
            {
                this.btnDownload.IsEnabled = this.CanEnableControl(this.btnDownload);
                this.btnUpload.IsEnabled = this.CanEnableControl(this.btnUpload);
            }), true);

            // A single GetCustomInfo request. Its reply carries the revision switch settings used
            // below.
            FdtList<DtmRequestMessage> requests =
                new FdtList<DtmRequestMessage>() { new GetCustomInfoRequestMessage() };

            DtmOperation<IEnumerable<DtmResponseMessage>> operation =
                new DtmOperation<IEnumerable<DtmResponseMessage>>(
                    "DeviceModel.ProcessUiMessages",
                    (context, cancelToken) =>
                    {
                        // If cancellation was requested before the send, the lambda returns null,
                        // so GetResult yields null and the foreach below throws into the outer
                        // catch.
                        if (token.IsCancellationRequested)
                        {
                            return null;
                        }

                        IAsyncResult ar = DtmUiMessaging.BeginSendMessages(requests);
                        FdtList<DtmResponseMessage> responses = null;
                        // The async result is kept in handles only while the call is outstanding
                        // and removed once EndSendMessages returns or throws.
                        this.handles.Add(ar);
                        try
                        {
                            responses = DtmUiMessaging.EndSendMessages(ar);
                        }
                        catch(Exception)
                        {
                            // do nothing
                        }
                        this.handles.Remove(ar);
                        return responses;
                    }
                );

            DtmOperation.Start("UiMessage", operation, DtmOperationExecutionType.Serial);

            IEnumerable<DtmResponseMessage> results = new List<DtmResponseMessage>();
            try
            {
                // if cancel button is pressed...
                if (operation.IsCancelled)
                {
                    // abort processing
                    return;
                }

                // GetResult supplies the lambda's return value, which is the list of response
                // messages, or null on cancellation.
                results = operation.GetResult();
                CustomInfo customInfo = null;
                foreach (DtmResponseMessage resp in results)
                {
                    if (resp is GetCustomInfoResponseMessage)
                    {
                        GetCustomInfoResponseMessage getCustomInfoResp = (GetCustomInfoResponseMessage)resp;
                        customInfo = getCustomInfoResp.CustomInfo;

                        // NeedSwitch decides whether the user is asked to choose a revision.
                        // Enabled, checked further down, decides whether the choice is sent back.
                        if (customInfo.DevRevSwitch.NeedSwitch)
                        {
                            #region Correction for EJX115A DR10-DR11
                            if(customInfo.DevRevSwitch.DevType == "0x3754")
                            {
                                // With more than one selectable revision, the raw "a" and "b"
                                // entries are replaced in the list by the two display labels, the
                                // first label becomes the default, and the dialog picks between
                                // them.
                                if(customInfo.DevRevSwitch.SelectDevRevList.Count() > 1)
                                {
                                    String dr10_12 = "10 (With Flow Configuration Wizard R1)";
                                    String dr11_12 = "11 (With Flow Configuration Wizard R2)";
                                    String dr10_hsh = "a";
                                    String dr11_hsh = "b";

                                    // IndexOf returns -1 when an entry is absent, so only the
                                    // entries actually present are relabelled.
                                    Int32 rep0 = customInfo.DevRevSwitch.SelectDevRevList.IndexOf(dr10_hsh);
                                    if(rep0 >= 0) { customInfo.DevRevSwitch.SelectDevRevList[rep0] = dr10_12; }

                                    Int32 rep1 = customInfo.DevRevSwitch.SelectDevRevList.IndexOf(dr11_hsh);
                                    if(rep1 >= 0) { customInfo.DevRevSwitch.SelectDevRevList[rep1] = dr11_12; }

                                    customInfo.DevRevSwitch.DefaultDevRev = dr10_12;
                                    DeviceRevisionSelectionWindow dlg = new DeviceRevisionSelectionWindow(customInfo.DevRevSwitch.DefaultDevRev, customInfo.DevRevSwitch.SelectDevRevList);
                                    // Closing the dialog without confirming falls back to the raw
                                    // "a" entry, matching the default label set just above.
                                    if(dlg.ShowDialog() != true)
                                    {
                                        customInfo.DevRevSwitch.SelectedDevRev = dr10_hsh;
                                    }
                                    else
                                    {
                                        // The combo box text is mapped back to a raw entry. Only
                                        // the exact second label gives "b", and any other text
                                        // gives "a".
                                        bool is10OrLater = dlg.combobox1.Text == dr11_12;
                                        if(is10OrLater)
                                        {
                                            customInfo.DevRevSwitch.SelectedDevRev = dr11_hsh;
                                        }
                                        else
                                        {
                                            customInfo.DevRevSwitch.SelectedDevRev = dr10_hsh;
                                        }
                                    }
                                }
                                else
                                {
                                    customInfo.DevRevSwitch.SelectedDevRev = customInfo.DevRevSwitch.DefaultDevRev;
                                }
                            }
                            else
                            {
                                // For other device types, each selectable entry is parsed as
                                // hexadecimal and shown as decimal. For example "1F" becomes "31".
                                // A malformed entry or a repeated entry makes Convert or Add
                                // throw, which ends the method through the outer catch.
                                Dictionary<String, String> decrev = new Dictionary<string, string>();
                                foreach(var str in customInfo.DevRevSwitch.SelectDevRevList)
                                {
                                    int v = Convert.ToInt32(str, 16);
                                    decrev.Add(str, v.ToString());
                                }

                                // The default must be one of the selectable entries. Otherwise the
                                // dictionary lookup throws and no dialog is shown.
                                String hwrev = decrev[customInfo.DevRevSwitch.DefaultDevRev];
                                DeviceRevisionSelectionWindow dlg = new DeviceRevisionSelectionWindow(hwrev, decrev.Values.ToList());
                                if(dlg.ShowDialog() != true)
                                {
                                    customInfo.DevRevSwitch.SelectedDevRev = customInfo.DevRevSwitch.DefaultDevRev;
                                }
                                else
                                {
                                    // Maps the chosen decimal label back to its hex key. If two
                                    // keys produced the same decimal text, First returns the
                                    // earlier one.
                                    customInfo.DevRevSwitch.SelectedDevRev = decrev.First(d => d.Value == dlg.combobox1.Text).Key;
                                }
                            }
                            #endregion
                        }

                        // The chosen revision is sent back only when switching is enabled.
                        // Otherwise the selection stays local to customInfo.
                        if (customInfo.DevRevSwitch.Enabled)
                        {
                            // Reuses the operation variable for the SetCustomInfo request, so the
                            // later cancellation check and GetResult refer to this second call.
                            operation = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                                "DeviceModel.ProcessUiMessages",
                                (context, cancelToken) =>
                                {
                                    if (token.IsCancellationRequested)
                                    {
                                        return null;
                                    }

                                    IAsyncResult ar
                                        = DtmUiMessaging.BeginSendMessages(
                                            new FdtList<DtmRequestMessage>(
                                                new SetCustomInfoRequestMessage(customInfo)));
                                    FdtList<DtmResponseMessage> responses = null;
                                    this.handles.Add(ar);
                                    try
                                    {
                                        responses = DtmUiMessaging.EndSendMessages(ar);
                                    }
                                    catch (Exception)
                                    {
                                        // do nothing
                                    }
                                    this.handles.Remove(ar);
                                    return responses;
                                }
                            );

                            DtmOperation.Start("UiMessage", operation, DtmOperationExecutionType.Serial);
                            if (operation.IsCancelled)
                            {
                                // abort processing
                                return;
                            }

                            results = operation.GetResult();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        /// <summary>
        /// メニューツリーの作成
        /// </summary>
        private void CreateRootMenu()
        {
            // Initialize must run before the tree is built because it may switch the device
            // revision the item information depends on.
            Initialize();

            CreateDevice();
            uint symId = 1003; // Config
            Welbetor.Dds.Hart.IItemBaseInformation baseInfo = null;
            // baseInfo stays null when the item cannot be read. In that case no menu, header or
            // loading state change happens.
            ReadEddlItemInformation(symId, out baseInfo);

            if (baseInfo == null)
            {
                return;
            }

            // Overrides the label read from the item information, so the root always shows this
            // text.
            baseInfo.label = "Upload Parameters";

            var mainWindow = (IWpfEddlCommunicateFunction)this;
            var rootNode = new MenuTreeViewModel(baseInfo, mainWindow);
            var factory = ClassFactoryEddlOfflineView.CreateClassFactoryOfflineEddlView();
            var baseView = factory.CreateInstance(ref mainWindow, baseInfo, null, QualifierType.NONE);

            // The factory's view carries an EddlOfflineBlockViewModel as DataContext. It is stored
            // here and also given to the stack panel, so both refer to the same object.
            blockViewModel = baseView.DataContext as EddlOfflineBlockViewModel;

            // Rootとなる View を StackPanel に登録する。
            MenuAreaWindow.Children.Add(baseView);
            // MenuAreaWindow returns stackpanel, so this line is what makes stackpanel.DataContext
            // the root block view model that Upload, Download and import cast.
            MenuAreaWindow.DataContext = baseView.DataContext;

            // Load メソッドを非同期で実行。
            Task.Factory.StartNew(() => blockViewModel.Load()).ContinueWith((result) =>
            {
                this.LoadingDummy.Visibility = Visibility.Collapsed;
            }, TaskScheduler.FromCurrentSynchronizationContext());

            // Header creation runs on a pool thread and is skipped when the device type check
            // reported a mismatch.
            Task.Factory.StartNew(() =>
            {
                if (this.deviceTypeChkResult == DeviceTypeCheckResult.Mismatch)
                {
                    return;
                }

                // Create the Title View.
                this.headerView.Create(ref mainWindow);
            });
        }

        public void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Search Area

        /// <summary>
        /// 検索画面の表示する
        /// プルダウンメニュー経由で呼び出す
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void findButton_Click(object sender, RoutedEventArgs e)
        {
            // NOTE: 表示済みであれば消す
            if (this.searchGrid1.Visibility == Visibility.Visible)
            {
                this.searchGrid1.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Collapses every panel first, so the dropdown search panel is shown alone.
                ShowMainWindow();

                this.searchGrid1.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 検索画面を表示する。
        /// ツールバーのボタンから呼び出す
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleFindButton_Click(object sender, RoutedEventArgs e)
        {
            // NOTE: 表示済みであれば消す
            if (this.searchGrid.Visibility == Visibility.Visible)
            {
                this.searchGrid.Visibility = Visibility.Collapsed;
            }
            else
            {
                ShowMainWindow();

                this.searchGrid.Visibility = Visibility.Visible;
            }
        }

        private void findKeyButton_Click(object sender, RoutedEventArgs e)
        {
            // Only this button trims trailing blanks. Next and Previous pass the raw text, so "abc
            // " and "abc" count as different keywords and the cached results are rebuilt.
            FindKeyWord(true, this.findText.Text.TrimEnd());
        }

        /// <summary>
        /// 次へを押下した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FindNext_Click(object sender, RoutedEventArgs e)
        {
            // Next and Previous reuse the cached results when the keyword is unchanged and only
            // move the position.
            FindKeyWord(true, this.findText.Text);
        }

        /// <summary>
        /// 前へを押下した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FindPrevious_Click(object sender, RoutedEventArgs e)
        {
            FindKeyWord(false, this.findText.Text);
        }

        /// <summary>
        /// 検索画面を閉じる操作時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseFind_Click(object sender, RoutedEventArgs e)
        {
            this.searchGrid.Visibility = Visibility.Collapsed;
        }

        private void CloseSearchPanel()
        {
            this.searchGrid1.Visibility = Visibility.Collapsed;
        }

        #endregion

        #region Edit Area

        private void CloseEditPanel()
        {
            this.editGrid1.Visibility = Visibility.Collapsed;
        }

        #endregion

        #region flyout

        /// <summary>
        /// 編集領域を開くイベント処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenEditPanel(object sender, EditTypeEventArgs e)
        {
            if (e.EditType == EditType.Offline)
            {
                ShowMainWindow();

                // 編集領域を表示する
                this.editGrid1.Visibility = Visibility.Visible;
                this.editGrid1.DataContext = (sender as FrameworkElement).DataContext;

                // 検索領域が表示されていれば、非表示にする
                this.searchGrid1.Visibility = Visibility.Collapsed;
            }
        }

        private void FlyoutManager_OpenFlyoutEvent(object sender, FlyoutLoadEventArgs e)
        {
            this.editGrid1.Visibility = Visibility.Visible;
            this.editGrid1.DataContext = (sender as FrameworkElement).DataContext;

            this.searchGrid1.Visibility = Visibility.Collapsed;
        }

        #endregion

        #region Find Text

        /// <summary>
        /// キーワードを検索する
        /// </summary>
        /// <param name="nextKeyWord">検索キーワード（省略した時はFindWordから取得する）</param>
        private void FindKeyWords(bool bNext, string KeyWord = null)
        {
            // An empty argument falls back to the visible search box. A blank keyword there ends
            // the search without touching the cache.
            if (string.IsNullOrEmpty(KeyWord))
            {
                KeyWord = GetKeyWord();

                // Null ガード
                if (string.IsNullOrWhiteSpace(KeyWord))
                {
                    return;
                }
            }

            // Cache Check
            if (KeyWord != this.keyWordResults.KeyWord)
            {
                // NOTE: 画面構成が変わっていない場合は、キャッシュを使う
                FindKeyWordNew(KeyWord, 1003, out this.keyWordResults);
            }
        }

        /// <summary>
        /// キーワードを検索する
        /// </summary>
        /// <param name="nextKeyWord">検索キーワード（省略した時はFindWordから取得する）</param>
        private void FindKeyWord(bool bNext, string KeyWord = null)
        {
            // Same keyword fallback as FindKeyWords, except that a blank keyword also clears the
            // position counter.
            if (string.IsNullOrEmpty(KeyWord))
            {
                KeyWord = GetKeyWord();

                // Null ガード
                if (string.IsNullOrWhiteSpace(KeyWord))
                {
                    this.finTextOrder.Text = "";
                    return;
                }
            }

            // Cache Check
            if (KeyWord != this.keyWordResult.KeyWord)
            {
                // NOTE: if there is no screen change, use cache
                FindKeyWord(KeyWord, 1003, out this.keyWordResult);
            }

            // GetNext or GetPrevious moves the cached cursor. The resulting item drives both the
            // counter and the scroll target.
            KeyWordResultItem nextResultItem = null;
            if (bNext)
            {
                nextResultItem = this.keyWordResult.GetNext();
            }
            else
            {
                nextResultItem = this.keyWordResult.GetPrevious();
            }
            // IndexOf gives -1 when no item is returned, so the counter shows "0/N". For example,
            // with five hits and the third one current it shows "3/5".
            int itemCnt = this.keyWordResult.Items.IndexOf(nextResultItem);

            // Only items with a non-empty menu path are scrolled to, although the counter is
            // updated in every case.
            this.finTextOrder.Text = string.Format("{0}/{1}", (itemCnt + 1).ToString(), this.keyWordResult.Items.Count.ToString());

            if (nextResultItem != null && nextResultItem.MenuPath.Count > 0)
            {
                BringKeywordIntoView(
                    nextResultItem.MenuPath, nextResultItem.BaseItem
                     );
            }
        }

        /// <summary>
        /// キーワードを検索し、検索結果の現在値を取得する
        /// </summary>
        /// <param name="keyword"></param>
        private KeyWordResults FindKeyWord(string keyword)
        {
            // Refreshes the cached results when the keyword changed. Values are fetched only when
            // there are hits and communication is allowed, so the returned results may carry no
            // values.
            FindKeyWords(true, keyword);

            if (this.keyWordResults != null && this.keyWordResults.Items != null
                && this.keyWordResults.Items.Count > 0
                && base.IsCommunicationAllowed)
            {
                GetKeyWordItemValue();   
            }

            return this.keyWordResults;
        }

        /// <summary>
        /// キーワード検索結果ワードの現在値を取得する
        /// </summary>
        private void GetKeyWordItemValue()
        {
            try
            {
                // Waits for the device model's reply on a fresh event, then builds a touch view
                // model for each result, uploads the fetched bytes into it and copies its display
                // text into the result's Value.
                this.resetEvent = new ManualResetEvent(false);
                var responseValues = new Dictionary<string, byte[]>();

                // On a device type mismatch no request is sent and result values are left as they
                // were.
                if (this.deviceTypeChkResult == DeviceTypeCheckResult.Mismatch)
                {
                    return;
                }

                // Distinct avoids asking twice for a symbol that appears in several results.
                DeviceDtm.Dtm.Messages.GetItemValueRequestMessage request
                    = new DeviceDtm.Dtm.Messages.GetItemValueRequestMessage(
                        OFFLINE_DRAGONX_REF_FUNCTION_ID,
                        keyWordResults.Items.Select(t => t.SysName).Distinct().ToList(),
                        false);

                DtmOperation operation = new DtmOperation(
                    "DeviceModel.ProcessUiMessage",
                    (context, cancelToken) =>
                    {
                        if (token.IsCancellationRequested)
                        {
                            resetEvent.Set();
                            return;
                        }

                        // The async result is stored in the shared field and in handles until
                        // EndSendMessages returns or throws.
                        getItemValueAsyncResult = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                        FdtList<DtmResponseMessage> results = null;

                        this.handles.Add(getItemValueAsyncResult);

                        // When Fdt.Dtm.Infrastructure.DtmMessages.DtmCommunicationErrorException
                        // is thrown from SimpleIoServiceProxy,
                        // this FDT framework catches it and generate this DtmExecption.
                        // We have to catch this exception and handled as the deviceCommError.
                        try
                        {
                            results = DtmUiMessaging.EndSendMessages(getItemValueAsyncResult);
                            if(results == null)
                            {
                                // The event is set before returning, as on cancellation above.
                                resetEvent.Set();
                                return;
                            }
                        }
                        catch (Exception)
                        {
                            // do not do anything with exception from the communication
                            //   even though we will loss the whole responses of the requests.
                        }

                        this.handles.Remove(getItemValueAsyncResult);
                        getItemValueAsyncResult = null;

                        Dictionary<string, byte[]> responseItems = new Dictionary<string,byte[]>();
                        Dictionary<string, byte> responseCodeItems = new Dictionary<string, byte>();
                        Dictionary<string, byte> deviceStatusItems = new Dictionary<string, byte>();
                        bool isCommError = false;
                        // A failed call leaves results null, and the ?? gives an empty loop, so
                        // responseValues stays empty and no view model gets a value.
                        foreach (DtmResponseMessage resp in results ?? new FdtList<DtmResponseMessage>())
                        {
                            if (resp is GetItemValueResponseMessage)
                            {
                                GetItemValueResponseMessage getItemValueResp
                                    = (GetItemValueResponseMessage)resp;
                                responseItems = getItemValueResp.Results;
                                responseCodeItems = getItemValueResp.ResponseCodes;
                                deviceStatusItems = getItemValueResp.DeviceStatuses;
                                isCommError |=
                                    getItemValueResp.CommunicationError.IsCommunicationError;
                            }
                        }

                        responseValues = responseItems;

                        resetEvent.Set();
                    }
                );

                DtmOperation.Start("UiMessage",
                    operation,
                    DtmOperationExecutionType.Serial);
                // Blocks this thread until the lambda signals on cancellation, on a null reply or
                // after collecting the reply.
                resetEvent.WaitOne();

                ClassFactoryEddlTouchViewModel factoryForTouch
                    = ClassFactoryEddlTouchViewModel.CreateClassFactoryEddlViewModel();

                // Results without item information are skipped, and only variable view models can
                // take a value. Other item kinds get no Value.
                foreach(var t in keyWordResults.Items)
                {
                    if(t.BaseItem == null)
                    {
                        continue;
                    }

                    IEddlBaseItem viewModel = factoryForTouch.CreateInstance(t.BaseItem);
                    ContentControl view = null;
                    IWpfEddlCommunicateFunction mainWnd = this;
                    viewModel.Create(ref mainWnd, ref view);

                    if(!(viewModel is EddlVariableViewModelBase))
                    {
                        continue;
                    }

                    EddlVariableViewModelBase viewModelBase = viewModel as EddlVariableViewModelBase;
                    // Symbols missing from the reply keep their view model's default value, but
                    // the display text is still copied into the result.
                    if(responseValues.ContainsKey(viewModelBase.SymName))
                    {
                        viewModelBase.ItemValue = responseValues[viewModelBase.SymName];
                        viewModelBase.Upload(true);
                    }

                    // Find Resultの値表示を２００文字以内で通常表示にする
                    t.Value = viewModelBase.OrgValueEditPanelDisplay;
                }
            }
            catch (Exception)
            {
                // do not do anything with exception from the communication
                //   even though we will loss the whole responses of the requests.
            }
        }

        /// <summary>
        /// キーワード検索結果を表示する
        /// 他メニューであった場合は、画面遷移が行われる
        /// </summary>
        /// <param name="path">MenuPathを指定する</param>
        /// <param name="param">BaseInfomationを指定する</param>
        /// <returns></returns>
        private bool BringKeywordIntoView(List<IItemBaseInformation> path, IItemBaseInformation param)
        {
            // Only the first child of stackpanel is searched, and it must be an
            // EddlOfflineBlockView. SetFindMaker runs on every child item, so each non-matching
            // item has its marker cleared and only matches stay marked.
            var panel = this.stackpanel.Children[0] as EddlOfflineBlockView;
            var variables = panel.chilidViewItems;

            foreach(var obj in variables)
            {
                var variable = obj.DataContext as EddlVariableViewModelBase;
                if(SetFindMaker(variable, param))
                {
                    obj.BringIntoView();
                }
            }

            return true;
        }

        /// <summary>
        /// キーワード検索結果を表示、問題があればMainWindowのステータスバーに表示
        /// 該当IEddlBaseItemであったら、該当箇所までスクロールする
        /// </summary>
        /// <param name="nextResultItem"></param>
        private bool SetFindMaker(IFindEddlItem variable, IItemBaseInformation param)
        {
            // When a match is found, the marker text is the current keyword taken from whichever
            // search box is active.
            if(variable.BaseItem != null)
            {
                // Labels are compared by value. The match also
                // requires the same item type and id when item information is present.
                if(object.Equals(variable.HightLightLabel.Content, param.label)
                   && variable.BaseItem.type == param.type
                   && variable.BaseItem.id == param.id)
                {
                    variable.SetFindMarker(this.GetKeyWord());
                    variable.FoundMarkEnabled = Visibility.Visible;

                    return true;
                }
                else
                {
                    variable.SetFindMarker("");
                    variable.FoundMarkEnabled = Visibility.Collapsed;

                    return false;
                }
            }
            else
            {
                if(object.Equals(variable.HightLightLabel.Content, param.label))
                {
                    variable.SetFindMarker(this.GetKeyWord());
                    variable.FoundMarkEnabled = Visibility.Visible;

                    return true;
                }
                else
                {
                    variable.SetFindMarker("");
                    variable.FoundMarkEnabled = Visibility.Collapsed;

                    return false;
                }
            }
        }

        /// <summary>
        /// Offline communication to DTM.
        /// </summary>
        /// <returns></returns>
        public bool Download()
        {
            try
            {
                // The cast needs stackpanel.DataContext to be the offline block view model set in
                // CreateRootMenu. Any exception, including a failed cast, is reported as false.
                EddlOfflineBlockViewModel eddlOfficeBlock = (EddlOfflineBlockViewModel)this.stackpanel.DataContext;
                eddlOfficeBlock.Download();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Not Implemented.
        /// </summary>
        public Dictionary<string, byte[]> DownloadItem
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Not Implemented.
        /// </summary>
        /// <returns></returns>
        public bool Load()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not Implemented.
        /// </summary>
        /// <returns></returns>
        public bool Refresh()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Uploads all parameters of the offline block.
        /// </summary>
        /// <param name="all_parameter"></param>
        /// <returns></returns>
        public bool Upload(bool all_parameter = true)
        {
            try
            {
                EddlOfflineBlockViewModel eddlOfficeBlock = (EddlOfflineBlockViewModel)this.stackpanel.DataContext;
                // The view model's upload is always called with true, whatever all_parameter
                // holds.
                eddlOfficeBlock.Upload(true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 全情報コピー処理の実行中か
        /// </summary>
        public bool IsCopyAllProsessing
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool IsUnderRefresh
        {
            get;
            set;
        }

        public bool IsUnderReload
        {
            get;
            set;
        }

        /// <summary>
        /// A common method that are used in both of DTMs: offline and online.
        /// </summary>
        public void ClearStoredItems()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A common method that are used in both of DTMs: offline and online.
        /// "CurrentEddlItem" is also in use for the offline version.
        /// </summary>
        public IEddlBaseItem CurrentEddlItem
        {
            get;
            set;
        }

        /// <summary>
        /// キーワード取得処理
        /// </summary>
        /// <returns></returns>
        public string GetKeyWord()
        {
            // NOTE: 上のエリアを使っていれば
            if (this.searchGrid.Visibility == Visibility.Visible)
            {
                return this.findText.Text;
            }
            else
            {
                return this.searchView.GetKeyword();
            }
        }

        public void LocatedKeyWordParameter(bool isRelocated = false)
        {
        }

        /// <summary>
        /// TabページのUI領域
        /// </summary>
        public System.Windows.Controls.TabControl MenuAreaTabWindow
        {
            get { return null; }
        }

        /// <summary>
        /// ツリー表示
        /// </summary>
        public System.Windows.Controls.StackPanel MenuAreaWindow
        {
            get { return this.stackpanel; }
        }

        /// <summary>
        /// as of 20110309 an unused element
        /// </summary>
        public System.Windows.Controls.Grid MenuTreeAreaWindow
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// 選択しているタブのインデックスを取得
        /// 選択しているタブのインデックスを設定
        /// </summary>
        public int SelectedTabControlIndex
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// as of 20110309 an unused element
        /// </summary>
        public List<IEddlBaseItem> StoredItems
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        private void EddlVariableEditView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue)
            {
                this.editPanel.IsOpen = false;
                this.editView.Visibility = Visibility.Visible;
            }

            this.searchGrid.Visibility = Visibility.Collapsed;
        }

        private void editPanel_IsOpenChanged(object sender, EventArgs e)
        {
            this.editView.Visibility = Visibility.Visible;

            this.searchGrid.Visibility = Visibility.Collapsed;

            this.editView.OnRefresh();
        }

        /// <summary>
        /// キーワードが示すものがツリーメニューに存在するか
        /// </summary>
        /// <returns></returns>
        public bool ExistCurrentEddlItemOnMenuTree()
        {
            throw new NotImplementedException();
        }

        public bool IsMenuTreeAreaWindowOperated
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 指定位置に戻る
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void totopButton_Click(object sender, RoutedEventArgs e)
        {
            // Brings a 1x1 rectangle at the panel's origin into view, which scrolls the menu area
            // back to its top.
            this.MenuAreaWindow.BringIntoView(new Rect(new Point(0, 0), new Point(1, 1)));
        }
        #endregion

        /// <summary>
        /// From a csv file, fill parameter textboxes.
        /// </summary>
        /// <param name="fileName"></param>
        private void CsvFileReader(string fileName)
        {
            try
            {
                // Reads the CSV as Shift-JIS lines, checks the header, parses the quoted data rows
                // and hands them to the block view model. A read or parse exception ends the
                // import silently.
                String[] filedata = this.ReadCsvFile(fileName);
                if(filedata == null)
                {
                    return;
                }

                // A header that fails the check shows a message and nothing is loaded.
                if (DataMigrationUtility.CheckFileHeader(filedata) == false)
                {
                    System.Windows.Forms.MessageBox.Show("Failed to read file.");
                    return;
                }

                Dictionary<string, PersistentData> persistentData = this.ReadPersistentData(filedata);
                if (persistentData == null)
                {
                    return;
                }

                this.StorePersistentDataToViewModels(persistentData);          
            }
            catch (Exception)
            {
                // do not do anything with exception from the communication
                //   even though we will loss the whole responses of the requests.
            }
        }

        /// <summary>
        /// From a mig file, fill parameter textboxes.
        /// </summary>
        /// <param name="fileName"></param>
        private void MigFileReader(string fileName)
        {
            try
            {
                // Same pipeline as CsvFileReader, except that lines come from the data extracted
                // out of the migration file's raw bytes and the failure message comes from
                // resources.
                String[] filedataOriginal = this.ReadMigFile(fileName);
                if (filedataOriginal == null)
                {
                    return;
                }

                if (DataMigrationUtility.CheckFileHeader(filedataOriginal) == false)
                {
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.IDS_ERROR_FILEREAD);
                    return;
                }

                Dictionary<string, PersistentData> persistentData = this.ReadPersistentData(filedataOriginal);
                if (persistentData == null)
                {
                    return;
                }

                this.StorePersistentDataToViewModels(persistentData);
            }
            catch (Exception)
            {
                // do not do anything with exception from the communication
                //   even though we will loss the whole responses of the requests.
            }
            
        }

        private String[] ReadMigFile(String fileName)
        {
            Byte[] rawdata = this.OpenMigFile(fileName);
            if (rawdata == null)
            {
                return null;
            }
            
            // ExtractDtmData turns the raw file bytes into the lines that CheckFileHeader and
            // ReadPersistentData expect.
            String[] filedata = DataMigrationUtility.ExtractDtmData(rawdata);
            return filedata;
        }

        private Byte[] OpenMigFile(String fileName)
        {
            try
            {
                // Any open or read failure returns null, and MigFileReader then stops without a
                // message.
                FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                Byte[] buffer = new Byte[fileStream.Length];
                fileStream.Read(buffer, 0, buffer.Length);

                fileStream.Close();
                return buffer;
            }
            catch(Exception)
            {
                // do not do anything with exception from the communication
                //   even though we will loss the whole responses of the requests.
                return null;
            }
        }

        private String[] ReadCsvFile(String fileName)
        {
            String[] filelines = null;

            // Uses the same Shift-JIS encoding that button4_Click writes with, so labels and
            // values survive a save and load round trip.
            System.IO.StreamReader sr = new System.IO.StreamReader(fileName, System.Text.Encoding.GetEncoding("Shift-JIS"));
            String filedata = sr.ReadToEnd();
            sr.Close();

            // Splits on CRLF only, which is the line end WriteLine produces on Windows. A trailing
            // line break yields a final empty element, which the parser skips.
            filelines = filedata.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            return filelines;
        }

        private Dictionary<string, PersistentData> ReadPersistentData(String[] filedata)
        {
            if (filedata == null)
            {
                return null;
            }

            // A row is accepted only with exactly eight fields, in the order button4_Click writes:
            // block, parent, symbol, element id, label, device value, unit, user value.
            Int32 datacount = 8;
            Dictionary<string, PersistentData> persistentData = new Dictionary<string, PersistentData>();

            foreach (String line in filedata)
            {
                // Header lines start with '#' and blank lines are empty, so only quoted data rows
                // are parsed.
                if (line.Length > 0 && line.First() == '"')
                {
                    // Regex.Split keeps the captured quoted field, so splitting "A","B","C" gives
                    // "", "\"A\"", "", "\"B\"", "\"C\"". The last field, which has no trailing
                    // comma, is the remainder. Dropping the empty pieces and removing the quotes
                    // leaves A, B, C.
                    String pattern = @"(""[^""]*(?:""""[^""]*)*""),";
                    string[] stripedRow = Regex.Split(line, pattern);
                    ArrayList datas = new ArrayList();

                    foreach (String str in stripedRow)
                    {
                        // The empty check runs before the quotes are removed. A field written as
                        // "" is therefore kept as an empty value and does not shift the field
                        // count.
                        if (str != "")
                        {
                            datas.Add(str.Replace("\"", ""));
                        }
                    }
                    string[] data = new string[datas.Count];
                    datas.CopyTo(data);

                    // Rows with any other field count, for example one with a comma outside
                    // quotes, are skipped without a message.
                    if (data.Length == datacount)
                    {
                        string blockSymbol = data[0];
                        string parentSymbol = data[1];
                        string symbol = data[2];
                        string elementId = data[3];
                        string label = data[4];
                        string devValue = data[5];
                        string unit = data[6];
                        string usrValue = "";

                        if (data[7] != null)
                        {
                            usrValue = data[7];
                        }
                        // "-/-" in the device value column is read as an empty value.
                        if (devValue.Equals("-/-"))
                        {
                            devValue = "";
                        }
                        // Rows are keyed by symbol. A second row with the same symbol makes Add
                        // throw, and the caller's catch then abandons the whole import.
                        persistentData.Add(symbol, new PersistentData(blockSymbol, parentSymbol, symbol, elementId, label, devValue, unit, usrValue));
                    }
                }
            }

            return persistentData;
        }

        private void StorePersistentDataToViewModels(Dictionary<string, PersistentData> persistentData)
        {
            // Expects the first stack panel child to be the offline block view, whose view model
            // loads the parsed rows.
            EddlOfflineBlockView eddlOfficeBlock = this.stackpanel.Children[0] as EddlOfflineBlockView;
            EddlOfflineBlockViewModel viewModel = (EddlOfflineBlockViewModel)eddlOfficeBlock.DataContext;

            viewModel.LoadPersistentData(persistentData);
        }

        /// <summary>
        /// Download metho called from the window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            this.CloseSearchPanel();
            // The invoker text tells this path apart from the one triggered by a
            // DownloadToDeviceEventMessage.
            DownloadToDevice("DownloadFromUI");
        }

        /// <summary>
        /// Upload recall button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            this.CloseSearchPanel();
            UploadFromDevice();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void UploadFromDevice()
        {
            // Sends the upload-from-device request on an asynchronous operation. Whether or not
            // the send fails, the local upload is then dispatched to the UI thread so the view
            // reflects whatever is now stored.
            DtmOperation operation =
                new DtmOperation(
                    "UiUpload",
                    (context, cancelToken) =>
                    {
                        IAsyncResult ar
                            = DtmUiMessaging.BeginSendMessages(
                                new FdtList<DtmRequestMessage>(
                                    new UploadFromDeviceRequestMessage()));
                        try
                        {
                            DtmUiMessaging.EndSendMessages(ar);
                        }
                        catch (Exception)
                        {
                            // do not do anything with exception from the communication
                            //   even though we will loss the whole responses of the requests.
                        }

                        DispatchCall(new Action(() =>
                        {
                            this.Upload(true);
                        }), false);
                    },
                    (state) =>
                    {
                    },
                    null
                );

            DtmOperation.Start("UiUpload",
                operation,
                DtmOperationExecutionType.Asynchronous);
        }

        /// <summary>
        /// From a file of csv or mig, fill parameter textboxes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            this.CloseSearchPanel();
            if (this.ContinueImportFromFile() == false)
            {
                return;
            }

            // NOTE: When both MigrationMode and DDMigrationMode is true, check if compatible Mig file exits.
            HeaderView view = this.devInfoHeaderGrid.Children[0] as HeaderView;
            // Expects the header grid's first child to be the HeaderView with a HeaderViewModel.
            // Its device type selects compatible migration files.
            HeaderViewModel viewModel = view.DataContext as HeaderViewModel;
            string devType = viewModel.DeviceTypeID;

            // The plain CSV dialog is used unless special migration mode is on and at least one
            // compatible migration file exists. In that case a selection window lets the user pick
            // either kind of file.
            if (MigrationFileAccess.IsSpecialMigrationMode() == false
                || MigrationFileAccess.GetCompatibileMigrationFiles(devType).Count() == 0)
            {
                // NOTE: If no compatible Mig file exits, return back to the previous file selection window.
                System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
                ofd.Filter = "CSV File(*.csv)|*.csv|All Files(*.*)|*.*";

                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.CsvFileReader(ofd.FileName);
                }
            }
            else
            {
                ImportFileSelectionWindow window = new ImportFileSelectionWindow(devType);
                window.ShowDialog();
                if (window.DialogResult == true)
                {
                    if (window.IsCsvFile == true)
                    {
                        this.CsvFileReader(window.FileName);
                    }
                    else
                    {
                        this.MigFileReader(window.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Save current values naively into a csv.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button4_Click(object sender, RoutedEventArgs e)
        {
            this.CloseSearchPanel();
            // Writes six "# key=value" header lines, a blank line, then one quoted eight-column
            // row per parameter collected from the block view model. ReadPersistentData reads back
            // the same layout.
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.Filter = "CSV File(*.csv)|*.csv|All Files(*.*)|*.*";
            sfd.RestoreDirectory = true;
            sfd.OverwritePrompt = true;
            sfd.AddExtension = true;
            sfd.ValidateNames = true;

            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                HeaderView devInfoHeader = this.headerView;
                HeaderViewModel dataContext = ((System.Windows.Controls.Control)devInfoHeader).DataContext as HeaderViewModel;
                string manufuctureID = dataContext.VendorId;
                string deviceType = dataContext.DeviceTypeID;
                string deviceRevision = "";

                // The revision is parsed as decimal and written as hex with a 0x prefix. For
                // example "10" becomes "0xA". An empty revision is written as an empty string.
                if (dataContext.DeviceRevision != "")
                {
                    deviceRevision = "0x" + Convert.ToInt32(dataContext.DeviceRevision).ToString("X");
                }

                string deviceTag = dataContext.DeviceTag;
                string deviceID = dataContext.DeviceID;
                StreamWriter streamWriter = null;

                try
                {
                    streamWriter = new StreamWriter(sfd.FileName, false, Encoding.GetEncoding("Shift-JIS"));
                    // The format version literal here matches FileFormatVersion.
                    streamWriter.WriteLine("# WelbetorDeviceDTMPersistentDataFormatVersion=\"{0}\"", "2.0");
                    streamWriter.WriteLine("# ManufuctureID=\"{0}\"", manufuctureID);
                    streamWriter.WriteLine("# DeviceType=\"{0}\"", deviceType);
                    streamWriter.WriteLine("# DeviceRevision=\"{0}\"", deviceRevision);
                    streamWriter.WriteLine("# DeviceTag=\"{0}\"", deviceTag);
                    streamWriter.WriteLine("# DeviceID=\"{0}\"", deviceID);
                    streamWriter.WriteLine("");
                    // SavePersistentData fills this dictionary, and rows are written in the order
                    // the dictionary enumerates.
                    Dictionary<string, PersistentData> linkedHashMap = new Dictionary<string, PersistentData>();
                    EddlOfflineBlockViewModel panelViewModel = (EddlOfflineBlockViewModel)this.stackpanel.DataContext;
                    panelViewModel.SavePersistentData(linkedHashMap);
                    // Values are written between quotes without escaping embedded quotes, and the
                    // reader removes every quote in a field.
                    foreach (KeyValuePair<string, PersistentData> keyValuePair in linkedHashMap)
                        streamWriter.WriteLine("\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\",\"{6}\",\"{7}\"", keyValuePair.Value.BlockIdentity, keyValuePair.Value.ParentSymbol, keyValuePair.Value.SymName, keyValuePair.Value.ElementId, keyValuePair.Value.Label, keyValuePair.Value.DeviceValue, keyValuePair.Value.Unit, keyValuePair.Value.UserInputValue);
                }
                catch (IOException ex)
                {
                    // Only IOException is reported to the user. The finally block closes the
                    // writer in every case.
                    ShowMessageBox(ex.Message, (string)null, MessageBoxButton.OK, MessageBoxImage.None, null);
                }
                finally
                {
                    if (streamWriter != null)
                        streamWriter.Close();
                }
            }
        }

        private void BtnZoomOut_Click(object sender, RoutedEventArgs e)
        {
        }

        private void BtnZoomIn_Click(object sender, RoutedEventArgs e)
        {
        }

        private void DownloadToDevice()
        {
            if (IsCommunicationAllowed == false)
            {
                return;
            }

            // Reads the write_protect flag first and dispatches Download only when the flag reads
            // false.
            bool writeLock = false;
            List<string> variableList = new List<string>() { "write_protect" };
            this.GetItemValue(variableList, (response, responseCodes, deviceStatuses, commError) =>
            {
                // The callback acts only when exactly one value came back. Otherwise nothing is
                // shown and no download happens.
                if (variableList.Count == response.Count)
                {
                    try
                    {
                        // ToBoolean takes byte 0, so any non-zero byte means locked. A missing key
                        // or an empty array is caught and treated as unlocked.
                        writeLock = BitConverter.ToBoolean(response["write_protect"], 0);
                    }
                    catch (Exception)
                    {
                        writeLock = false;
                    }

                    if (writeLock)
                    {
                        String caption = Properties.Resources.IDS_ERROR_WRITEPROTECT_MODE;
                        this.ShowMessageBox(caption);
                        return;
                    }
                    else
                    {
                        DispatchCall(new Action(() =>
                        {
                            Download();
                        }), true);
                    }
                }
            }, true);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void DownloadToDevice(string invoker)
        {
            #region Parameter Changed Check
            // Store the invoking button name into invoker property.
            this.Invoker = invoker;

            // Whether or not the viewModel is the same as the block view(xamlFileName).
            EddlOfflineBlockViewModel eddlOfficeBlockViewModel = stackpanel.DataContext as EddlOfflineBlockViewModel;

            // Each early exit stops the progress bar, because the bar may already be running from
            // the invoking side.
            if (eddlOfficeBlockViewModel == null)
            {
                this.StopProgressbar();
                return;
            }
            // Invalid user input blocks the download and shows the view model's download error
            // message.
            if (eddlOfficeBlockViewModel.DataChangesDetected(ParametersSummaryState.Invalid))
            {
                this.ShowMessageBox(eddlOfficeBlockViewModel.GetDownloadErrorMessage(),
                    Properties.Resources.CNFM_DTM_TITLE,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);

                this.StopProgressbar();
                return;
            }

            // Nothing is sent when communication is not allowed or no item is pending download.
            if (IsCommunicationAllowed == false
                || eddlOfficeBlockViewModel.DownloadItem.Count == 0)
            {
                this.StopProgressbar();
                return;
            }

            // NOTE: Value apply
            this.Apply(true, false, false);

            #endregion

            // Starts the progress bar, reads write_protect, and downloads only when it reads
            // false.
            this.StartProgressbar();
            List<string> variableList = new List<string>() { "write_protect" };
            this.GetItemValue(variableList, (response, responseCodes, deviceStatuses, commError) =>
            {
                // A reply with a different number of values than requested is treated as a failed
                // read.
                if (variableList.Count != response.Count)
                {
                    this.StopProgressbar();
                    return;
                }

                if ((IsWriteLocked(response) == true))
                {
                    this.StopProgressbar();
                    this.ShowMessageBox(Properties.Resources.IDS_ERROR_WRITEPROTECT_MODE);
                    return;
                }
                else
                {
                    DispatchCall(new Action(() =>
                    {
                        Download();
                    }), false);
                }
            }, true);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private bool IsWriteLocked(Dictionary<String, byte[]> variables)
        {
            try
            {
                // Byte 0 non-zero means locked. A missing key or an empty array throws and counts
                // as not locked.
                return BitConverter.ToBoolean(variables["write_protect"], 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void UploadDragonXData(Boolean toWait)
        {
            try
            {
                EddlOfflineBlockViewModel vm = stackpanel.DataContext as EddlOfflineBlockViewModel;
                if (vm != null)
                {
                    // Pushes every variable of the block view model into the dataset. Exceptions
                    // are swallowed, so a failure leaves the dataset partly updated.
                    Dictionary<string, byte[]> variables = vm.GetVariables();

                    SetDatasetValueAll(variables, toWait);
                }
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void UploadRefDragonXData(Boolean toWait)
        {
            try
            {
                EddlOfflineBlockViewModel vm = stackpanel.DataContext as EddlOfflineBlockViewModel;
                if (vm != null)
                {
                    // Same as UploadDragonXData but for the reference variables and the reference
                    // dataset call.
                    Dictionary<string, byte[]> variables_ref = vm.GetRefVariables();

                    SetDatasetRefValueAll(variables_ref, toWait);
                }
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        // 編集中を確定させ、編集前の値を更新する(元に戻す行為で編集前に戻るように)
        private void SetCurrentEditValue()
        {
            // rootから、画面全部のユーザー入力の更新
            EddlOfflineBlockViewModel vm = stackpanel.DataContext as EddlOfflineBlockViewModel;
            if (vm != null)
            {
                // Makes the current edits the new baseline that an undo returns to.
                vm.SetCurrentEditValue();
            }
        }

        // doing things when user not get their work done entirely.
        private bool ContinueImportFromFile()
        {
            EddlOfflineBlockViewModel vm = stackpanel.DataContext as EddlOfflineBlockViewModel;
            if (vm != null)
            {
                // Returns true to go on when there is no view model, when nothing is modified, or
                // when the user answers Yes.
                bool isChanged = vm.DataChangesDetected(inputDataStates.Modified);
                if (isChanged)
                {
                    var result = MessageBox.Show(Properties.Resources.CNFM_IMPORT_PARAMCHANGE,
                        Properties.Resources.CNFM_DTM_TITLE,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Exclamation);
                    if (result == MessageBoxResult.Yes)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #region IOfflineCommunicateFunction メンバー

        /// <summary>
        /// 全変数を取得
        /// </summary>
        public override bool GetItemValue(List<string> symNames, Action<Dictionary<string, byte[]>, Dictionary<string, byte>, Dictionary<string, byte>, CommunicationErrorData> callbackAction = null, bool useDragonX = false)
        {
            // Sends one request for the given symbols and delivers values, response codes, device
            // statuses and a communication-error flag to the callback on the UI thread. The return
            // value reports only whether a request was made or skipped, never the outcome of the
            // read.
            if (this.deviceTypeChkResult == DeviceTypeCheckResult.Mismatch)
            {
                return false;
            }

            // An empty list returns true without sending anything and without calling the
            // callback.
            if (symNames.Count() == 0)
            {
                return true;
            }

            // useDragonX is passed straight through in the request.
            GetItemValueRequestMessage request
                = new GetItemValueRequestMessage(OFFLINE_DRAGONX_REF_FUNCTION_ID, symNames, useDragonX);

            DtmOperation operation = new DtmOperation(
                "DeviceModel.ProcessUiMessage",
                (context, cancelToken) =>
                {
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    // The pending result is kept in the shared field and in handles while the
                    // reply is awaited.
                    this.getItemValueAsyncResult = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                    FdtList<DtmResponseMessage> results = null;

                    this.handles.Add(this.getItemValueAsyncResult);

                    // When Fdt.Dtm.Infrastructure.DtmMessages.DtmCommunicationErrorException
                    // is thrown from SimpleIoServiceProxy,
                    // this FDT framework catches it and generate this DtmExecption.
                    // We have to catch this exception and handled as the deviceCommError.
                    try
                    {
                        results = DtmUiMessaging.EndSendMessages(this.getItemValueAsyncResult);
                        if (results == null)
                        {
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        // do not do anything with exception from the communication
                        //   even though we will loss the whole responses of the requests.
                    }

                    this.handles.Remove(this.getItemValueAsyncResult);
                    this.getItemValueAsyncResult = null;

                    Dictionary<string, byte[]> responseItems = new Dictionary<string, byte[]>();
                    Dictionary<string, byte> responseCodeItems = new Dictionary<string, byte>();
                    Dictionary<string, byte> deviceStatusItems = new Dictionary<string, byte>();
                    // A null result, which happens when EndSendMessages throws, counts as a
                    // communication error, and the callback receives empty dictionaries.
                    bool isCommError = results == null;
                    foreach (DtmResponseMessage resp in results ?? new FdtList<DtmResponseMessage>())
                    {
                        if (resp is GetItemValueResponseMessage)
                        {
                            GetItemValueResponseMessage getItemValueResp
                                = (GetItemValueResponseMessage)resp;
                            responseItems = getItemValueResp.Results;
                            responseCodeItems = getItemValueResp.ResponseCodes;
                            deviceStatusItems = getItemValueResp.DeviceStatuses;
                            isCommError |=
                                getItemValueResp.CommunicationError.IsCommunicationError;
                        }
                    }

                    // Without a callback, the reply is read but the error icon is not updated.
                    if (callbackAction == null)
                    {
                        return;
                    }

                    // The communication-error icon is updated before the callback, so the callback
                    // sees the current status from HasCommunicationError.
                    DispatchCall(new Action(() =>
                    {
                        // NOTE: アイコン表示の更新
                        IWpfEddlCommunicateFunction mainWindow = this;
                        mainWindow.SetCommunicationErrorStatus(isCommError);

                        callbackAction(
                            responseItems,
                            responseCodeItems,
                            deviceStatusItems,
                            new CommunicationErrorData(isCommError, ""));
                    }), false);
                }
            );

            DtmOperation.Start("UiMessage", operation, DtmOperationExecutionType.Serial);

            return true;
        }

        public override bool ExecuteMethod(string[] symName, Action callbackAction = null, bool needsUpdate = true, bool needsDisplayDisable = true)
        {
            // Returns true without doing anything, so callers never see a failure here.
            return true;
        }

        public override void OnUseOfOnlineFunctionAllowedChanged(bool allowed, string errorMessage, DeviceTypeCheckResult devTypeChkResult)
        {
            // The base class always gets Match, whatever device type result is passed in, and the
            // button states are then recomputed.
            base.OnUseOfOnlineFunctionAllowedChanged(allowed, errorMessage, DeviceTypeCheckResult.Match);

            DispatchCall(new Action(() =>
            {
                this.btnDownload.IsEnabled = this.CanEnableControl(this.btnDownload);
                this.btnUpload.IsEnabled = this.CanEnableControl(this.btnUpload);
            }), true);
        }

        /// <summary>
        /// ddsにコピー
        /// </summary>
        /// <param name="symId"></param>
        /// <returns></returns>
        public override bool Copy2DdsData(uint symId)
        {
            if (this.deviceTypeChkResult == DeviceTypeCheckResult.Mismatch)
            {
                return false;
            }

            // Copies the item identified by symId, together with the reference and current
            // function ids. The method returns true once the operation has been started, whatever
            // the reply says.
            Copy2DdsDataRequestMessage request
                = new Copy2DdsDataRequestMessage(symId, OFFLINE_DRAGONX_REF_FUNCTION_ID, Function.FunctionId);

            DtmOperation operation = new DtmOperation(
                "DeviceModel.ProcessUiMessage",
                (context, cancelToken) =>
                {
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    IAsyncResult ar = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                    FdtList<DtmResponseMessage> results = null;

                    this.handles.Add(ar);

                    // When Fdt.Dtm.Infrastructure.DtmMessages.DtmCommunicationErrorException
                    // is thrown from SimpleIoServiceProxy,
                    // this FDT framework catches it and generate this DtmExecption.
                    // We have to catch this exception and handled as the deviceCommError.
                    try
                    {
                        results = DtmUiMessaging.EndSendMessages(ar);
                        if(results == null)
                        {
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        // do not do anything with exception from the communication
                        //   even though we will loss the whole responses of the requests.
                    }

                    this.handles.Remove(ar);
                    this.getItemValueAsyncResult = null;

                    Boolean updateResult = true;
                    foreach (DtmResponseMessage resp in results)
                    {
                        if (resp is Copy2DdsDataResponseMessage)
                        {
                            Copy2DdsDataResponseMessage copy2DdsDataResp
                                = (Copy2DdsDataResponseMessage)resp;
                            updateResult = copy2DdsDataResp.result;
                        }
                    }
                }
             );

            DtmOperation.Start("UiMessage", operation, DtmOperationExecutionType.Serial);

            return true;
        }

        #region Not Implemented

        public override void InvokeStandardAction(StandardActionId action)
        {
        }

        #endregion

        private void Apply(bool IsUploadDragonXData, bool IsUploadRefDragonXData, bool toWait)
        {
            // DragonX->PV Settingsの処理追加
            if (IsUploadDragonXData)
            {
                DispatchCall(new Action(() =>
                {
                    // The standard action update is queued on the UI thread, while the dataset
                    // upload below runs at once on the calling thread.
                    SetStandardAction(false, true, false);
                }), false);

                // Order matters here: values go to the dataset first, then the edits become the
                // new baseline, then the summary state is reset to Default.
                this.UploadDragonXData(toWait);

                this.SetCurrentEditValue();

                base.GuiComponent.Function.SetParametersSummaryState(ParametersSummaryState.Default);
            }

            if (IsUploadRefDragonXData)
            {
                // Reference values are pushed independently of the main upload, on their own flag.
                this.UploadRefDragonXData(toWait);
            }
        }

        public override void OnDtmFunctionClose(ProgressCallback progress, object asyncState)
        {
            try
            {
                // NOTE: 非同期処理の停止
                if (this.worker != null)
                {
                    // Each cleanup step sits in its own try, so a failure in one still lets the
                    // later steps run.
                    this.worker.Dispose();
                }
            }
            catch (Exception)
            {
                // do nothing
            }

            try
            {
                // NOTE: Dispose can't handle null, If you've created the object and you aren't going to destroy it,
                // you should at least call its Dispose manually.
                foreach (var obj in
                    this.devInfoHeaderGrid.Children)
                {
                    var objIDisposable = obj as IDisposable;
                    if (objIDisposable != null)
                    {
                        objIDisposable.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                // do nothing
            }

            // After this, stackpanel is null, so any handler that reads stackpanel later throws
            // and falls into its own catch.
            try
            {
                // クリアして、null代入
                blockViewModel = null;
                this.stackpanel.DataContext = null;
                this.stackpanel = null;
            }
            catch (Exception)
            {
                // do nothing
            }

            // Communication is cancelled last, after the views and the view model have been
            // released.
            try
            {
                // call existing implementation to deal with communication cancel.
                CancelCommunication();
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        public override void SetCommunicationErrorStatus(bool isError)
        {
            if (isError)
            {
                // The visibility of this overlay is the stored error state, and
                // HasCommunicationError reads it back on the UI thread.
                this.DispatchCall(new Action(() =>
                    {
                        this.CommunicationErrorDummy.Visibility = Visibility.Visible;
                    }), false);
            }
            else
            {
                this.DispatchCall(new Action(() =>
                {
                    this.CommunicationErrorDummy.Visibility = Visibility.Collapsed;
                }), false);
            }
        }

        public override void OnDtmSpecificEventOccurred(DtmEventMessage message)
        {
            // Each message type is checked on its own, so one message can trigger only the
            // branches whose type it matches. The first two reload or reset on a pool thread and
            // then hide the loading overlay on the UI thread.
            if (message is UploadFromDeviceRefreshUIEventMessage)
            {
                Task.Factory.StartNew(() =>
                    {
                        this.blockViewModel.Reload(false);
                    }
                ).ContinueWith((result) =>
                {
                    this.LoadingDummy.Visibility = Visibility.Collapsed;
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }

            if (message is UploadSetControlLoadingUIEventMessage)
            {
                Task.Factory.StartNew(() =>
                {
                    this.blockViewModel.ResetValues();
                }
                ).ContinueWith((result) =>
                {
                    this.LoadingDummy.Visibility = Visibility.Collapsed;
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }

            // Starts the same validated download path as the UI button, recorded with a different
            // invoker.
            if (message is DownloadToDeviceEventMessage)
            {
                this.DownloadToDevice("DownloadFromBL");
            }

            // A refresh reloads with true and then makes the reloaded values the edit baseline. It
            // does not touch the loading overlay.
            if(message is RefreshRequestMessage)
            {
                Task.Factory.StartNew(() =>
                    {
                        if(blockViewModel != null)
                        {
                            blockViewModel.Reload(true);
                            blockViewModel.SetCurrentEditValue();
                        }
                    }
                 );
            }
        }

        public override bool CanEnableControl(System.Windows.Controls.Control control)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            // Observers can never use the control, and other users can use it only while
            // communication is allowed.
            UserLevel level = GuiComponent.GetUserInfo().Level;

            return level != UserLevel.Observer &&
                (base.IsCommunicationAllowed == true);
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override void EditValueChangedCallback()
        {
            try
            {
                // ユーザー入力による変更があるか
                EddlOfflineBlockViewModel vm = stackpanel.DataContext as EddlOfflineBlockViewModel;
                if (vm != null)
                {
                    // Save is enabled only when something is modified and nothing is invalid. The
                    // summary state ranks Invalid above Modified above Default, so modified plus
                    // invalid gives Invalid with Save disabled.
                    bool hasModifiedChanged = vm.DataChangesDetected(ParametersSummaryState.Modified);
                    bool hasInvalidData = vm.DataChangesDetected(ParametersSummaryState.Invalid);
                    DispatchCall(new Action(() =>
                    {
                        SetStandardAction(hasModifiedChanged && !hasInvalidData, true, false);
                    }), true);

                    if (hasInvalidData)
                    {
                        base.GuiComponent.Function.SetParametersSummaryState(ParametersSummaryState.Invalid);
                    }
                    else
                    {
                        base.GuiComponent.Function.SetParametersSummaryState(
                                hasModifiedChanged ? ParametersSummaryState.Modified : ParametersSummaryState.Default);
                    }
                }
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        public override bool HasCommunicationError()
        {
            bool isError = false;
            // The check runs on the UI thread through DispatchCall, reading the overlay that
            // SetCommunicationErrorStatus sets.
            this.DispatchCall(new Action(() =>
            {
                if (this.CommunicationErrorDummy.Visibility == Visibility.Visible)
                {
                    isError = true;
                }
            }), true);
            return isError;
        }

        public void ReadEddlItemInformationOffline(uint[] itemIds, Action<IItemBaseInformation[], IItemBaseInformation[]> callbackAction = null)
        {
            // On cancellation, on a device type mismatch or with no ids, the method returns
            // without calling the callback.
            if (this.token.IsCancellationRequested)
            {
                return;
            }

            if (this.deviceTypeChkResult == DeviceTypeCheckResult.Mismatch)
            {
                return;
            }

            if (itemIds.Count() == 0)
            {
                return;
            }

            // Asks for the items under both the reference function id and this function's id. The
            // two arrays in the reply come back as BaseItem1 and BaseItem2.
            var funcIds = new int[] { OFFLINE_DRAGONX_REF_FUNCTION_ID, Function.FunctionId };
            ReadEddlItemInformationOfflineRequestMessage request
                = new ReadEddlItemInformationOfflineRequestMessage(funcIds, itemIds);

            DtmOperation operation = new DtmOperation(
                "DeviceModel.ProcessUiMessage",
                (context, cancelToken) =>
                {
                    // No try surrounds this call, so a failed send ends the lambda and the
                    // callback is not called.
                    IAsyncResult ar = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                    FdtList<DtmResponseMessage> results = null;
                    results = DtmUiMessaging.EndSendMessages(ar);

                    IItemBaseInformation[] outBaseItem1 = null;
                    IItemBaseInformation[] outBaseItem2 = null;

                    foreach (DtmResponseMessage resp in results)
                    {
                        if (resp is DeviceDtm.Dtm.Messages.ReadEddlItemInformationOfflineResponseMessage)
                        {
                            DeviceDtm.Dtm.Messages.ReadEddlItemInformationOfflineResponseMessage readEddlItemInformationOfflineResponseMessage = (DeviceDtm.Dtm.Messages.ReadEddlItemInformationOfflineResponseMessage)resp;
                            outBaseItem1 = readEddlItemInformationOfflineResponseMessage.BaseItem1;
                            outBaseItem2 = readEddlItemInformationOfflineResponseMessage.BaseItem2;
                        }
                    }

                    if (callbackAction == null)
                    {
                        return;
                    }

                    // The callback runs on the UI thread with whatever arrays the reply held,
                    // which are null when no matching response came back.
                    DispatchCall(new Action(() =>
                    {
                        callbackAction(
                            outBaseItem1,
                            outBaseItem2);
                    }), false);
                }
            );

            DtmOperation.Start("UiMessage", operation, DtmOperationExecutionType.Asynchronous);
        }

        public void ReadEddlItemInformationOffline(uint[] itemIds, Action<IItemBaseInformation[], IItemBaseInformation[], CustomInfo> callbackAction = null)
        {
            if (this.token.IsCancellationRequested)
            {
                return;
            }

            if (this.deviceTypeChkResult == DeviceTypeCheckResult.Mismatch)
            {
                return;
            }

            if (itemIds.Count() == 0)
            {
                return;
            }

            var funcIds = new int[] { 
                OFFLINE_DRAGONX_REF_FUNCTION_ID, 
                Function.FunctionId 
            };
            // Sends the item information request and a custom info request in one batch, so the
            // callback receives both results together.
            FdtList<DtmRequestMessage>
                messages
                    = new FdtList<DtmRequestMessage>()
                        {
                              new ReadEddlItemInformationOfflineRequestMessage(funcIds, itemIds)
                            , new GetCustomInfoRequestMessage()
                        };

            DtmOperation operation = new DtmOperation(
                "DeviceModel.ProcessUiMessage",
                (context, cancelToken) =>
                {
                    IAsyncResult ar = DtmUiMessaging.BeginSendMessages(messages);
                    FdtList<DtmResponseMessage> results = null;
                    try
                    {
                        results = DtmUiMessaging.EndSendMessages(ar);
                        if (results == null)
                        {
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        // do nothing
                    }

                    IItemBaseInformation[] outBaseItem1 = null;
                    IItemBaseInformation[] outBaseItem2 = null;
                    CustomInfo outCustomInfo = null;
                    foreach (DtmResponseMessage resp in results)
                    {
                        if (resp is ReadEddlItemInformationOfflineResponseMessage)
                        {
                            var itemOffline = (ReadEddlItemInformationOfflineResponseMessage)resp;
                            outBaseItem1 = itemOffline.BaseItem1;
                            outBaseItem2 = itemOffline.BaseItem2;
                        }
                        else if(resp is GetCustomInfoResponseMessage)
                        {
                            var outCustom = (GetCustomInfoResponseMessage)resp;
                            outCustomInfo = outCustom.CustomInfo;
                        }
                    }

                    if (callbackAction == null)
                    {
                        return;
                    }

                    DispatchCall(new Action(() =>
                    {
                        callbackAction(
                            outBaseItem1,
                            outBaseItem2,
                            outCustomInfo);
                    }), false);
                }
            );

            // Started as asynchronous but then waited on, so this overload returns only after the
            // request lambda has finished.
            DtmOperation.Start("UiMessage", operation, DtmOperationExecutionType.Asynchronous);
            operation.Wait();
        }

        public void RefreshEditBaseItem()
        {
            // Does nothing before CreateRootMenu has set the view model or after close has cleared
            // it.
            if (blockViewModel == null)
            {
                return;
            }
            blockViewModel.RefreshOffline();
        }

        public Boolean SyncDataSet { get; set; }

        /// <summary>
        /// Sends one reference dataset value, or clears it when isValueClear is set. Returns true
        /// without looking at the reply.
        /// </summary>
        public bool SetDatasetRefValue(string symName, byte[] value, bool isValueClear = false)
        {
            SetDatasetRefValueRequestMessage request
                = new SetDatasetRefValueRequestMessage(symName, value, isValueClear);

            DtmOperation<IEnumerable<DtmResponseMessage>> operation =
                new DtmOperation<IEnumerable<DtmResponseMessage>>(
                    "DeviceModel.ProcessUiMessages",
                    (context, cancelToken) =>
                    {
                        if (token.IsCancellationRequested)
                        {
                            return null;
                        }

                        IAsyncResult ar = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                        FdtList<DtmResponseMessage> results = null;
                        this.handles.Add(ar);
                        try
                        {
                            results = DtmUiMessaging.EndSendMessages(ar);
                        }
                        catch (Exception)
                        {
                            // do nothing
                        }
                        this.handles.Remove(ar);
                        return results;
                    }
                );

            DtmOperation.Start("UiMessage", operation, DtmOperationExecutionType.Serial);

            return true;
        }
        #endregion

        #region UI Event Handler

        private void FindText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // テキストボックスが空になったら、「x of x」のテキスト表示を消す。
            if (string.IsNullOrEmpty((sender as WatermarkTextBox).Text))
            {
                this.finTextOrder.Text = string.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Collapses the edit panel and both search panels, so the caller can then open exactly one
        /// of them.
        /// </summary>
        private void ShowMainWindow()
        {
            // NOTE: SearchPanel()と同時に開いた場合は、SearchPanelを消す。
            this.editGrid1.Visibility = Visibility.Collapsed;

            // NOTE: Flyout()と同時に開いた場合は、Flyoutを消す。
            this.searchGrid1.Visibility = Visibility.Collapsed;

            // NOTE: 検索MODE2と同時に開いた場合は、検索MODE2を消す。
            this.searchGrid.Visibility = Visibility.Collapsed;
        }
    }
}
