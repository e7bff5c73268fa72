/*
 * Shows a device's offline parameters in a tab and lets the user edit, import, export, download
 * and upload them. OnDtmFunctionInit runs worker_DoWork on its own thread. worker_DoWork runs
 * Initialize, which settles the device revision, then builds the offline block view as the first
 * tab and loads it in a background task, while a HeaderView fills in on its own task. Each
 * device-facing call wraps a DtmUiMessaging send in a DtmOperation started serially under
 * "UiMessage". Every pending async result is recorded in the lock-guarded base handles collection
 * until it completes. Download, Upload, Refresh, import and export act only on the selected tab's
 * EddlOfflineBlockViewModel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Welbetor.Dtm.EddlViewControl;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure;
using Welbetor.Dds.Hart;
using System.ComponentModel;
using System.Windows.Resources;

using Fdt;
using Fdt.Dtm.Infrastructure.DataTypes;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm;
using DeviceDtm.Dtm;
using DeviceDtm.Dtm.Messages;
using DeviceDtm.Gui.OptionDialog;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace DeviceDtm.Gui
{
    /// <summary>
    /// OfflineParameterMainViewControl.xaml の相互作用ロジック
    /// </summary>
    public partial class OfflineParameterMainViewControl : YWpfFunction, IWpfUiBaseFunction, IEddlBaseItem, IOfflineCommunicateFunction
    {
        /// <summary>
        /// Written as the value of the first header line of every exported CSV, for example #
        /// WelbetorDeviceDTMPersistentDataFormatVersion="2.0".
        /// </summary>
        private const string FileFormatVersion = "2.0";
        /// <summary>
        /// Sent as the reference function id in the GetItemValue and Copy2DdsData requests, and as
        /// the first of the two function ids in ReadEddlItemInformationOffline.
        /// </summary>
        private const int OFFLINE_DRAGONX_REF_FUNCTION_ID = 3002;

        /// <summary>
        /// Export header prefixes, each written by button4_Click as prefix="value" on its own line.
        /// Import does not use them; CsvFileReader and MigFileReader leave header validation to
        /// DataMigrationUtility.CheckFileHeader.
        /// </summary>
        private const string CSV_PREFIX_FORMATVERSION = "# WelbetorDeviceDTMPersistentDataFormatVersion";
        private const string CSV_PREFIX_MANUFACID = "# ManufuctureID";
        private const string CSV_PERFIX_DEVTYPE = "# DeviceType";
        private const string CSV_PREFIX_DEVREV = "# DeviceRevision";
        private const string CSV_PREFIX_DEVTAG = "# DeviceTag";
        private const string CSV_PREFIX_DEVID = "# DeviceID";

        /// <summary>
        /// Set by worker_DoWork and cleared by OnDtmFunctionClose; this is the content of the only
        /// tab this control adds.
        /// </summary>
        private EddlOfflineBlockView blockView;
        /// <summary>
        /// Holds the pending send of the latest GetItemValue request while it runs. Both
        /// GetItemValue and Copy2DdsData set it back to null when their sends finish.
        /// </summary>
        private IAsyncResult getItemValueAsyncResult;
        /// <summary>
        /// The DataContext of blockView, kept so RefreshEditBaseItem can reach the view model
        /// without going through the tab control.
        /// </summary>
        private EddlOfflineBlockViewModel blockViewModel;
        /// <summary>
        /// Its DoWork event is wired to worker_DoWork. OnDtmFunctionClose disposes it.
        /// </summary>
        BackgroundWorker worker = new BackgroundWorker();

        public OfflineParameterMainViewControl()
        {
            InitializeComponent();

            // SyncDataSet starts true, so the wait loop for the Create standard action in
            // InvokeStandardAction ends on its first check unless something sets it to false.
            this.IsInitializedChildItem = true;
            this.SyncDataSet = true;
            // OnDtmFunctionInit also calls worker_DoWork directly, passing null for both
            // arguments.
            this.worker.DoWork += new DoWorkEventHandler(worker_DoWork);
        }

        /// <summary>
        /// Sends a GetCustomInfo request. If a response says the device revision must be switched,
        /// asks the user for a revision and sends the result back with SetCustomInfo. Cancellation
        /// returns early, and every exception is swallowed, so startup continues without a switch.
        /// </summary>
        private void Initialize()
        {
            // Get CustomInfo
            FdtList<DtmRequestMessage> messages = new FdtList<DtmRequestMessage>();
            // Only one request goes out, so at most one GetCustomInfoResponseMessage is expected
            // back.
            messages.Add(new GetCustomInfoRequestMessage());
            DtmOperation<IEnumerable<DtmResponseMessage>> operation = new DtmOperation<IEnumerable<DtmResponseMessage>>("DeviceModel.ProcessUiMessages",
                (context, cancelToken) =>
                {
                    // No callback is given, so EndSendMessages on the next lines waits for the
                    // response inside the operation body.
                    IAsyncResult r = base.DtmUiMessaging.BeginSendMessages(messages, null, null, null);
                    FdtList<DtmResponseMessage> p = null;
                    //Disposeと競合しないように、処理中の非同期送信に対してhandlesで管理を行う
                    lock (handles) { handles.Add(r); }
                    try
                    {
                        // A failed send is swallowed and p stays null. GetResult then yields null,
                        // and the foreach below throws; the outer catch absorbs that, so
                        // Initialize ends without any revision switch.
                        p = base.DtmUiMessaging.EndSendMessages(r);
                    }
                    catch (System.Exception)
                    {
                    }
                    // Removal happens whether or not EndSendMessages threw, so a finished send is
                    // never left in handles.
                    lock (handles) { handles.Remove(r); }
                    return p;
                });

            // The result is read right after Start, and the switch logic below depends on that
            // response.
            base.DtmOperation.Start("UiMessage", operation, DtmOperationExecutionType.Serial);
            IEnumerable<DtmResponseMessage> result = new List<DtmResponseMessage>();

            //デバイスリビジョン切替処理
            try
            {
                if (operation.IsCancelled)
                {
                    return;
                }
                // If GetResult throws, the empty list assigned above is simply never used, because
                // the outer catch ends the method.
                result = operation.GetResult();

                CustomInfo customInfo = null;
                foreach (DtmResponseMessage response in result)
                {
                    if (response is GetCustomInfoResponseMessage)
                    {
                        GetCustomInfoResponseMessage responseMessage = (GetCustomInfoResponseMessage)response;
                        customInfo = responseMessage.CustomInfo;
                        // A false NeedSwitch means the current revision is kept. No dialog is
                        // shown and nothing is sent back for this response.
                        if (!customInfo.DevRevSwitch.NeedSwitch)
                        {
                            continue;
                        }

                        // The dialog opens with the default revision and the list of selectable
                        // revisions from the custom info.
                        DeviceRevisionSelectionWindow selectionWindow = new DeviceRevisionSelectionWindow(customInfo.DevRevSwitch.DefaultDevRev, customInfo.DevRevSwitch.SelectDevRevList);
                        if (selectionWindow.ShowDialog() == true)
                        {
                            // A confirmed dialog stores the combo box text as the chosen revision.
                            // Cancelling or closing the dialog falls back to the default, so
                            // SetCustomInfo is always sent once NeedSwitch is true.
                            customInfo.DevRevSwitch.SelectedDevRev = selectionWindow.combobox1.Text;
                        }
                        else
                        {
                            customInfo.DevRevSwitch.SelectedDevRev = customInfo.DevRevSwitch.DefaultDevRev;
                        }

                        // The operation variable is reused for the SetCustomInfo send. The
                        // captured customInfo now carries SelectedDevRev.
                        operation = new DtmOperation<IEnumerable<DtmResponseMessage>>("DeviceModel.ProcessUiMessages",
                            (context, cancelToken) =>
                            {
                                IAsyncResult r = base.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(new SetCustomInfoRequestMessage(customInfo)), null, null, null);
                                FdtList<DtmResponseMessage> p = null;
                                lock (handles) { handles.Add(r); }
                                try
                                {
                                    p = base.DtmUiMessaging.EndSendMessages(r);
                                }
                                catch (System.Exception)
                                {
                                }
                                lock (handles) { handles.Remove(r); }
                                return p;
                            });

                        // Started serially like the first request, so the revision is written
                        // before worker_DoWork goes on to CreateDevice.
                        base.DtmOperation.Start("UiMessage", operation, DtmOperationExecutionType.Serial);
                        if (operation.IsCancelled)
                        {
                            return;
                        }
                        // Reassigning result does not change the running foreach, which keeps
                        // enumerating the first response list.
                        result = operation.GetResult();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Create Eddl View and set BlockView to Tab Control
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // When OnDtmFunctionInit calls this method, sender is null, so this local is null;
                // it is not used below.
                BackgroundWorker worker = (BackgroundWorker)sender;

                // The order matters: the revision chosen in Initialize is sent before the device
                // model is created and before item information is read.
                Initialize();

                CreateDevice();

                IItemBaseInformation baseItem = null;
                // The item id passed to ReadEddlItemInformation to get the root item that the
                // offline block view is built from.
                const uint pResultBaseItemId = 1003;
                ReadEddlItemInformation(pResultBaseItemId, out baseItem);

                IWpfEddlCommunicateFunction eddlCommunicateFunction = this;
                ClassFactoryEddlOfflineView classFactory = ClassFactoryEddlOfflineView.CreateClassFactoryOfflineEddlView();
                // The as cast yields null if the factory returns another view type, and a null
                // view ends the method before a tab is added.
                blockView = classFactory.CreateInstance(ref eddlCommunicateFunction, baseItem, null, QualifierType.NONE) as EddlOfflineBlockView;

                // Create Block View
                blockViewModel = blockView.DataContext as EddlOfflineBlockViewModel;
                if (blockView == null)
                {
                    return;
                }

                // The block view is the only tab content this control creates; every selected-tab
                // loop in this class expects an EddlOfflineBlockViewModel as its DataContext.
                TabItem tabItem = new TabItem();
                tabItem.Header = "Menu(Offline)";
                tabItem.Content = blockView;
                this.OfflineParameterWindow.Items.Add(tabItem);

                // Selecting the first tab matters because Download, Upload, Refresh, DownloadItem,
                // import and export all act only on the selected tab.
                if (this.OfflineParameterWindow.HasItems)
                {
                    var item = this.OfflineParameterWindow.Items[0] as TabItem;
                    item.IsSelected = true;
                }

                // Load runs on a thread-pool thread. The continuation runs on the synchronization
                // context current at this point. When there is none,
                // FromCurrentSynchronizationContext throws InvalidOperationException and the catch
                // below absorbs it.
                Task.Factory.StartNew(() =>
                {
                    blockViewModel.Load();
                }
                ).ContinueWith((result) =>
                {
                    // No continuation options are given, so the loading overlay is hidden whether
                    // Load finished normally or faulted.
                    LoadingDummy.Visibility = Visibility.Hidden;
                }
                , TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (Exception)
            {
            }
        }

        private void WpfModelessFunction_Loaded(object sender, EventArgs e)
        {
        }

        public override void OnDtmFunctionInit()
        {
            try
            {
                // The overlay stays visible until the continuation scheduled in worker_DoWork
                // hides it.
                this.LoadingDummy.Visibility = Visibility.Visible;

                SetUIGeoId();

                // Create header
                HeaderView headerView = new HeaderView();
                IWpfEddlCommunicateFunction eddlCommunicateFunction = this;

                // The whole view build, including the revision dialog and the blocking sends in
                // Initialize, runs on the calling thread before the header is created.
                worker_DoWork(null, null);

                // The header fills in on a thread-pool thread. The view itself is added to
                // HeaderArea right away, so it is visible before Create finishes.
                Task.Factory.StartNew(() =>
                {
                    headerView.Create(ref eddlCommunicateFunction);
                });

                // button3_Click and button4_Click read HeaderArea.Children[0] as the HeaderView,
                // so it must remain the first child.
                HeaderArea.Children.Add(headerView);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Forwards to the selected tab's view model. It returns true even when no tab is selected,
        /// and false when any step throws, for example when the tab's DataContext is not an
        /// EddlOfflineBlockViewModel.
        /// </summary>
        public bool Download()
        {
            try
            {
                foreach (TabItem item in this.OfflineParameterWindow.Items)
                {
                    if (item.IsSelected)
                    {
                        ContentControl tabControl = item.Content as ContentControl;
                        EddlOfflineBlockViewModel viewModel = (EddlOfflineBlockViewModel)tabControl.DataContext;
                        viewModel.Download();
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Like Download, but it calls Upload(true) on the selected tab's view model whatever
        /// all_parameter holds.
        /// </summary>
        public bool Upload(bool all_parameter = true)
        {
            try
            {
                foreach (TabItem item in this.OfflineParameterWindow.Items)
                {
                    if (item.IsSelected)
                    {
                        ContentControl tabControl = item.Content as ContentControl;
                        EddlOfflineBlockViewModel viewModel = (EddlOfflineBlockViewModel)tabControl.DataContext;
                        viewModel.Upload(true);
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Polled by InvokeStandardAction for the Create action, which waits until this is true.
        /// </summary>
        public System.Boolean SyncDataSet
        {
            get;
            set;
        }

        #region IUiBaseFunction
        public System.Windows.Controls.StackPanel MenuAreaWindow
        {
            // MenuArea is the only menu surface this control exposes; the tab and tree properties
            // below return null.
            get { return MenuArea; }
        }

        public System.Windows.Controls.TabControl MenuAreaTabWindow
        {
            get { return null; }
        }

        public System.Windows.Controls.Grid MenuTreeAreaWindow
        {
            get { return null; }
        }

        #endregion /IUiBaseFunction

        #region IEddlBaseItem

        public IEddlBaseItem CurrentEddlItem { get; set; }

        public int SelectedTabControlIndex { get; set; }

        /// <summary>
        /// Neither Create nor Load is supported through IEddlBaseItem here. The view is built by
        /// worker_DoWork instead, so callers get NotSupportedException.
        /// </summary>
        public void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref System.Windows.Controls.ContentControl _view)
        {
            throw new NotSupportedException();
        }

        public bool Load()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The selected tab's block shows its edited and dataset values again.
        /// </summary>
        public bool Refresh()
        {
            try
            {
                foreach (TabItem item in this.OfflineParameterWindow.Items)
                {
                    if (item.IsSelected)
                    {
                        ContentControl tabControl = item.Content as ContentControl;
                        EddlOfflineBlockViewModel viewModel = (EddlOfflineBlockViewModel)tabControl.DataContext;
                        // Like Download, the direct cast means a non-view-model DataContext
                        // throws, and the catch turns that into false.
                        viewModel.RefreshOffline();
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The values edited in the selected tab that a download would write.
        /// </summary>
        public Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                foreach (TabItem item in this.OfflineParameterWindow.Items)
                {
                    if (item.IsSelected)
                    {
                        ContentControl tabControl = item.Content as ContentControl;
                        // Unlike Download, this uses an as cast and returns the first selected
                        // view model's items. An empty dictionary comes back when no tab is
                        // selected or none holds a view model.
                        EddlOfflineBlockViewModel viewModel = tabControl.DataContext as EddlOfflineBlockViewModel;
                        if (viewModel != null)
                        {
                            return viewModel.DownloadItem;
                        }
                    }
                }
                return new Dictionary<string, byte[]>();
            }
        }

        public bool IsUnderRefresh { get; set; }

        public bool IsUnderReload { get; set; }

        /// <summary>
        /// This screen has no keyword search, so there is nothing to bring into view.
        /// </summary>
        public void LocatedKeyWordParameter(bool isReLocated = false)
        {
        }

        /// <summary>
        /// This screen keeps no items read from a menu area; the list stays empty.
        /// </summary>
        private readonly List<IEddlBaseItem> storedItems = new List<IEddlBaseItem>();

        public void ClearStoredItems()
        {
            // Clearing the empty list is harmless; nothing in this control adds to it.
            storedItems.Clear();
        }

        public List<IEddlBaseItem> StoredItems
        {
            get { return storedItems; }
        }

        /// <summary>
        /// This screen has no menu tree area (MenuTreeAreaWindow is null).
        /// </summary>
        public bool IsMenuTreeAreaWindowOperated
        {
            get { return false; }
        }

        #endregion /IEddlBaseItem

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Starts the download path, which first checks that communication is allowed and that
            // the device is not write-protected.
            DownloadToDevice();
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            // Starts the upload path, which is gated only by IsCommunicationAllowed.
            UploadFromDevice();
        }
        
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            // Reads the device type from the header view model, which assumes the HeaderView added
            // in OnDtmFunctionInit is still the first child.
            HeaderView headerView = this.HeaderArea.Children[0] as HeaderView;
            HeaderViewModel headerViewModel = headerView.DataContext as HeaderViewModel;
            String dtmDeviceTypeId = headerViewModel.DeviceTypeID;

            //共通移行対象機種以外はここに入ってこない想定だが、念のため、移行対象のdtmであることを再度判定するようにしておく。
            //移行対象でない機種の場合は従来どおり移行元ファイルの選択だけ行う。
            if ( MigrationFileAccess.IsSpecialMigrationMode()==false
                ||( MigrationFileAccess.IsSpecialMigrationMode()==true
                    && MigrationFileAccess.GetCompatibileMigrationFiles(dtmDeviceTypeId).Count() == 0
                  )
               )
            {
                OpenFileDialog dialog;
                dialog = new OpenFileDialog();
                dialog.Filter = "CSV File(*.csv)|*.csv|All Files(*.*)|*.*";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    CsvFileReader(dialog.FileName);
                }
            }
            else
            {
                ImportFileSelectionWindow importDialog = new ImportFileSelectionWindow(dtmDeviceTypeId);
                importDialog.ShowDialog();

                // Nothing is imported unless the selection window was closed with a true
                // DialogResult.
                if (importDialog.DialogResult == true)
                {
                    //csvファイルが選択された場合
                    if (importDialog.IsCsvFile == true)
                    {
                        // IsCsvFile decides the parser: CSV files go through ReadCsvFile, other
                        // files through the mig extractor. Both then share the same header check
                        // and row parsing.
                        CsvFileReader(importDialog.FileName);
                    }
                    else
                    {
                        MigFileReader(importDialog.FileName);
                    }
                }
            }
        }
        /// <summary>
        /// csvファイルを
        /// </summary>
        /// <param name="fileName"></param>
        private void CsvFileReader(string fileName)
        {
            try
            {
                //ファイル情報取得（公開パターン）
                string[] t_filedata = ReadCsvFile(fileName);
                if (t_filedata == null) return;

                //Verチェック
                if (DataMigrationUtility.CheckFileHeader(t_filedata) == false)
                {
                    // The only user-visible failure here is a header that CheckFileHeader rejects.
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.IDS_ERROR_FILEREAD);
                    return;
                }

                //テーブルデータ取得
                Dictionary<string, PersistentData> t_persistentData = ReadPersistentData(t_filedata);
                if (t_persistentData == null) return;

                //結果取得
                StorePersistentDataToViewModels(t_persistentData);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// migファイルを開き、csvファイルと同様、
        /// </summary>
        /// <param name="fileName"></param>
        private void MigFileReader(string fileName)
        {
            try
            {
                // A null from ReadMigFile means the file could not be opened, and the import ends
                // silently.
                string[] t_filedata = ReadMigFile(fileName);
                if (t_filedata == null) return;

                //Verチェック
                if (DataMigrationUtility.CheckFileHeader(t_filedata) == false)
                {
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.IDS_ERROR_FILEREAD);
                    return;
                }

                //テーブルデータ取得
                Dictionary<string, PersistentData> t_persistentData = ReadPersistentData(t_filedata);
                if (t_persistentData == null) return;

                //結果取得
                StorePersistentDataToViewModels(t_persistentData);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// csvファイルをオープンして、ファイルの行ごとに要素を配列に格納して返却する
        /// </summary>
        /// <returns></returns>
        private string[] ReadCsvFile(string fileName)
        {
            // The file is decoded as Shift-JIS, the same encoding button4_Click writes with.
            StreamReader reader = new StreamReader(fileName, Encoding.GetEncoding("Shift-JIS"));
            string data = null;

            data = reader.ReadToEnd();
            reader.Close();
            // Lines are split on CRLF only, so a file with bare LF line endings comes back as one
            // element. Empty elements are kept here; ReadPersistentData skips them.
            return data.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        }

        /// <summary>
        /// .migファイルをファイルオープンする。
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private byte[] OpenMigFile(string fileName)
        {
            try
            {
                //ファイル情報の読み込み
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // The array is sized to the whole file, and a single Read call fills it.
                byte[] fileBytes = new Byte[fs.Length];

                fs.Read(fileBytes, 0, fileBytes.Length);
                fs.Close();

                return (fileBytes);
            }
            catch (Exception)
            {
                // Any I/O failure yields null, and ReadMigFile passes that null on to
                // MigFileReader.
                return (null);
            }
        }

        /// <summary>
        /// .migファイルを読み込んで、フォーマット変換して、データブロックに含まれるcsv形式データを改行コード単位で分解する。
        /// その後csvファイルと同じようにパースできるように、それらのデータを返却する。
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string[] ReadMigFile(string fileName)
        {
            byte[] migdata = OpenMigFile(fileName);

            if (migdata != null)
            {
                // The extracted lines are handed back in the same shape ReadCsvFile produces, so
                // both formats share the parser.
                return DataMigrationUtility.ExtractDtmData(migdata);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 指定したファイルデータのヘッダ部とデータ部を解析して、PERSISTENTデータのテーブルに格納し、テーブルデータを返却する
        /// </summary>
        /// <returns></returns>
        private Dictionary<String, PersistentData> ReadPersistentData(String[] filedata)
        {
            if (filedata == null)
            {
                return null;
            }

            // Despite its name, this is the exact number of columns a data row must have. Rows
            // with any other count are skipped.
            int HeaderIndexDEVID = 8;

            Dictionary<String, PersistentData> persistentData = new Dictionary<String, PersistentData>();
            foreach (var csvdata in filedata)
            {
                if (csvdata.Length <= 0)
                {
                    continue;
                }

                // 先頭文字が" 以外はスキップ
                if (csvdata.First() != '"')
                {
                    continue;
                }

                // CSVデータ取り出し
                string pattern = "(\"[^\"]*(?:\"\"[^\"]*)*\"),";
                String[] dividedata = System.Text.RegularExpressions.Regex.Split(csvdata, pattern);
                ArrayList readdata = new ArrayList();
                foreach (string cell in dividedata)
                {
                    // The empty check runs before the quotes are stripped. An empty quoted field
                    // such as "" still counts as a column and becomes an empty string.
                    if (cell != "")
                    {
                        // All quote characters are removed, so a doubled quote inside a field
                        // disappears entirely, and "a""b" becomes ab.
                        readdata.Add(cell.Replace("\"", ""));
                    }
                }

                String[] arrayData = new String[readdata.Count];
                readdata.CopyTo(arrayData);

                if (arrayData.Length != HeaderIndexDEVID)
                {
                    continue;
                }

                // 格納
                String BlockIdentity, ParentSymbolName, SymbolName, ElementId, Label, DeviceValue, UserInputValue, Unit = "";
                // The column order matches the export in button4_Click: block, parent symbol,
                // symbol, element id, label, device value, unit, user input value.
                BlockIdentity = arrayData[0];
                ParentSymbolName = arrayData[1];
                SymbolName = arrayData[2];
                ElementId = arrayData[3];
                Label = arrayData[4];
                DeviceValue = arrayData[5];
                Unit = arrayData[6];

                UserInputValue = arrayData[7];
                // -/- in the device value column is read as no device value.
                if (DeviceValue.Equals("-/-"))
                {
                    DeviceValue = "";
                }

                // SymbolName is the key. A repeated symbol name makes Dictionary.Add throw, and
                // the reader's catch drops the whole import.
                persistentData.Add(SymbolName, new PersistentData(BlockIdentity, ParentSymbolName, SymbolName, ElementId, Label, DeviceValue, Unit, UserInputValue));
            }

            return persistentData;
        }

        /// <summary>
        /// 指定したPersistentDataをBlockModelで一致するラベルがあった場合には上書きを行う
        /// </summary>
        /// <param name="persistentData"></param>
        private void StorePersistentDataToViewModels(Dictionary<String, PersistentData> persistentData)
        {
            foreach (TabItem item in this.OfflineParameterWindow.Items)
            {
                if (item.IsSelected)
                {
                    ContentControl tabControl = item.Content as ContentControl;
                    EddlOfflineBlockViewModel viewModel = (EddlOfflineBlockViewModel)tabControl.DataContext;
                    // Only the selected tab receives the table. The view model matches it against
                    // its own items.
                    viewModel.LoadPersistentData(persistentData);
                }
            }
        }

        private void button4_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "CSV File(*.csv)|*.csv|All Files(*.*)|*.*";
            dialog.RestoreDirectory = true;
            dialog.OverwritePrompt = true;
            dialog.AddExtension = true;
            dialog.ValidateNames = true;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                HeaderView headerView = this.HeaderArea.Children[0] as HeaderView;
                HeaderViewModel headerViewModel = headerView.DataContext as HeaderViewModel;
                string VendorId = headerViewModel.VendorId;
                string DeviceTypeID = headerViewModel.DeviceTypeID;
                string DeviceRevision = "";
                // The header's decimal revision is written as hex, for example "18" becomes
                // "0x12". An empty revision is written as "". The string must parse as Int32.
                if (headerViewModel.DeviceRevision != "")
                {
                    DeviceRevision = "0x" + Convert.ToInt32(headerViewModel.DeviceRevision).ToString("X");
                }
                string DeviceTag = headerViewModel.DeviceTag;
                string DeviceID = headerViewModel.DeviceID;

                // The existing file is overwritten (append is false) and written in Shift-JIS so
                // ReadCsvFile can read it back.
                StreamWriter writer = new StreamWriter(dialog.FileName, false, Encoding.GetEncoding("Shift-JIS"));
                writer.WriteLine(CSV_PREFIX_FORMATVERSION + "=\"{0}\"", FileFormatVersion);
                writer.WriteLine(CSV_PREFIX_MANUFACID + "=\"{0}\"", VendorId);
                writer.WriteLine(CSV_PERFIX_DEVTYPE + "=\"{0}\"", DeviceTypeID);
                writer.WriteLine(CSV_PREFIX_DEVREV + "=\"{0}\"", DeviceRevision);
                writer.WriteLine(CSV_PREFIX_DEVTAG + "=\"{0}\"", DeviceTag);
                writer.WriteLine(CSV_PREFIX_DEVID + "=\"{0}\"", DeviceID);
                // The blank line separates the # header lines from the quoted data rows. The
                // importer skips both because neither starts with a quote.
                writer.WriteLine("");

                Dictionary<String, PersistentData> persistentData = new Dictionary<String, PersistentData>();

                foreach (TabItem item in this.OfflineParameterWindow.Items)
                {
                    if (item.IsSelected)
                    {
                        ContentControl tabControl = item.Content as ContentControl;
                        EddlOfflineBlockViewModel viewModel = (EddlOfflineBlockViewModel)tabControl.DataContext;
                        // The selected tab's view model fills the dictionary, which the loop below
                        // writes out one row per entry.
                        viewModel.SavePersistentData(persistentData);
                    }
                }

                foreach (KeyValuePair<string, PersistentData> data in persistentData)
                {
                    // Every field is wrapped in quotes, which is the form ReadPersistentData needs
                    // to accept a row, and the eight columns match its expected count.
                    writer.WriteLine("\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\",\"{6}\",\"{7}\"", data.Value.BlockIdentity,
                                                                                                        data.Value.ParentSymbol,
                                                                                                        data.Value.SymName,
                                                                                                        data.Value.ElementId,
                                                                                                        data.Value.Label,
                                                                                                        data.Value.DeviceValue,
                                                                                                        data.Value.Unit,
                                                                                                        data.Value.UserInputValue);
                }

                writer.Close();
            }
        }

        private void BtnZoomOut_Click(object sender, RoutedEventArgs e)
        {
            ScaleSlider.Value -= ScaleSlider.SmallChange;
        }

        private void BtnZoomIn_Click(object sender, RoutedEventArgs e)
        {
            ScaleSlider.Value += ScaleSlider.LargeChange;
        }

        private void DownloadToDevice()
        {
            // When communication is not allowed, nothing is read or written.
            if (!base.IsCommunicationAllowed)
            {
                return;
            }

            // For write protect access
            bool writeLock = false;
            // The write-protect variable is read first, and the download only goes ahead when it
            // reads as unlocked.
            List<string> varList = new List<string> { "write_protect" };

            // The callback runs inside the serial operation started by GetItemValue, not on the UI
            // thread, so Download is marshalled with DispatchCall.
            Action<Dictionary<string, byte[]>, Dictionary<string, byte>, Dictionary<string, byte>, CommunicationErrorData> callback = (response, responseCodes, deviceStatuses, commError) =>
            {
                // The callback acts only when exactly one value came back. A communication error
                // gives an empty result, and the download is then skipped without a message.
                if (varList.Count == response.Count)
                {
                    try
                    {
                        // ToBoolean reads the first byte, and any non-zero byte means locked:
                        // {0x01} blocks the download and {0x00} lets it run. A missing key or an
                        // empty array throws and is treated as unlocked.
                        writeLock = BitConverter.ToBoolean(response["write_protect"], 0);
                    }
                    catch (Exception)
                    {
                        // Failed converting to write protect data.
                        writeLock = false;
                    }

                    if (writeLock == true)
                    {
                        string message = Properties.Resources.IDS_ERROR_WRITEPROTECT_MODE;
                        ShowMessageBox(message, null, MessageBoxButton.OK, MessageBoxImage.None, null);
                        return;
                    }

                    DispatchCall(() =>
                    {
                        Download();
                    }, true);
                }
            };

            // DragonX is requested for this read. GetItemValue returns before the callback runs.
            GetItemValue(varList, callback, true);
        }

        private void UploadFromDevice()
        {
            if (!base.IsCommunicationAllowed)
            {
                return;
            }

            // Upload runs synchronously on the caller's thread, with no write-protect check.
            Upload();
        }
        /// <summary>
        /// シンボルのGet値をDataSetから取得します。
        /// シンボルは配列、構造体の直下の要素とは限りません。入れ子になった2段以上の間接要素でも取得できます。
        /// </summary>
        /// <param name="symNames">Getするシンボルのコレクション</param>
        /// <param name="callbackAction">Get完了後の処理</param>
        /// <param name="useDragonX">DragonXを使用してGetを行うかを指定する</param>
        /// <returns>処理の状態</returns>
        public override bool GetItemValue(List<string> symNames, Action<Dictionary<string, byte[]>, Dictionary<string, byte>, Dictionary<string, byte>, CommunicationErrorData> callbackAction = null, bool useDragonX = false)
        {
            // A different device type refuses the request with false. An empty symbol list returns
            // true without sending anything and without calling the callback.
            if (this.deviceTypeChkResult == DeviceTypeCheckResult.DifferentDeviceType)
            {
                return false;
            }
            if (symNames.Count() == 0)
            {
                return true;
            }
            // Tagged with OFFLINE_DRAGONX_REF_FUNCTION_ID so the device model knows which function
            // is asking.
            GetItemValueRequestMessage requestMessage = new GetItemValueRequestMessage(OFFLINE_DRAGONX_REF_FUNCTION_ID, symNames, useDragonX);
            DtmOperation operation = new DtmOperation("DeviceModel.ProcessUiMessage",
                (context, cancelToken) =>
                {
                    // The pending send is kept in the shared field rather than a local, and it is
                    // cleared again once EndSendMessages returns or fails.
                    this.getItemValueAsyncResult = base.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(requestMessage), null, null, null);
                    FdtList<DtmResponseMessage> responses = null;
                    //Disposeと競合しないように、処理中の非同期送信に対してhandlesで管理を行う
                    lock (handles) { handles.Add(this.getItemValueAsyncResult); }
                    try
                    {
                        responses = base.DtmUiMessaging.EndSendMessages(this.getItemValueAsyncResult);
                    }
                    catch (System.Exception)
                    {
                    }
                    lock (handles) { handles.Remove(this.getItemValueAsyncResult); }
                    this.getItemValueAsyncResult = null;
                    Dictionary<string, byte[]> results = new Dictionary<string, byte[]>();
                    Dictionary<string, byte> responseCodes = new Dictionary<string, byte>();
                    Dictionary<string, byte> deviceStatuses = new Dictionary<string, byte>();
                    bool isCommError = responses == null;
                    // A failed EndSendMessages leaves responses null, which counts as a
                    // communication error and still calls the callback. When several
                    // GetItemValueResponseMessage entries arrive, the dictionaries come from the
                    // last one, but the communication error flag is ORed across all of them.
                    foreach (DtmResponseMessage response in responses ?? new FdtList<DtmResponseMessage>())
                    {
                        if (response is GetItemValueResponseMessage)
                        {
                            GetItemValueResponseMessage responseMessage = (GetItemValueResponseMessage)response;
                            results = responseMessage.Results;
                            responseCodes = responseMessage.ResponseCodes;
                            deviceStatuses = responseMessage.DeviceStatuses;
                            // This is a plain OR: one response flagged as a communication error
                            // marks the whole request as failed.
                            isCommError = (isCommError == true || responseMessage.CommunicationError.IsCommunicationError == true) ? (true) : (false);
                        }
                    }

                    // SetCommunicationErrorStatus is updated only when a callback is given, so
                    // calls without a callback leave the error overlay unchanged.
                    if (callbackAction != null)
                    {
                        this.SetCommunicationErrorStatus(isCommError);
                        callbackAction(results, responseCodes, deviceStatuses, new CommunicationErrorData(isCommError, ""));
                    }
                });
            base.DtmOperation.Start("UiMessage", operation, DtmOperationExecutionType.Serial);
            // True means the operation was queued, not that the values were read.
            return true;
        }

        /// <summary>
        /// 指定したシンボルが参照するメソッドを実行し、結果をDataSetに格納します。
        /// </summary>
        /// <param name="symName">Execute対象のシンボル</param>
        /// <param name="callbackAction">Execute完了後の処理</param>
        /// <param name="needsUpdate">trueの場合はExecute実行後に関連するPV等の値を再Getします。falseの場合は再Getしません</param>
        /// <returns>処理の状態</returns>
        public override bool ExecuteMethod(string[] symName, Action callbackAction = null, bool needsUpdate = true)
        {
            // Returns true without sending anything or invoking callbackAction.
            return true;
        }

        /// <summary>
        /// 通信許可ステータスが変更されたことを通知する
        /// </summary>
        /// <param name="allowed"></param>
        /// <param name="errorMessage"></param>
        public override void OnUseOfOnlineFunctionAllowedChanged(bool allowed, string errorMessage, DeviceTypeCheckResult devTypeChkResult)
        {
            //オフラインタブは他ファンクションの機種判定の影響を受けないため、常に対象機種として親クラスへ通知する。
            base.OnUseOfOnlineFunctionAllowedChanged(allowed, errorMessage, DeviceTypeCheckResult.TargetDevice);

            // The download and upload buttons follow the allowed flag exactly.
            if (allowed)
            {
                this.button1.IsEnabled = true;
                this.button2.IsEnabled = true;
            }
            else
            {
                this.button1.IsEnabled = false;
                this.button2.IsEnabled = false;
            }
        }

        /// <summary>
        /// 標準DD(Common Parameter Dictionary,Common Commandセット,Commonプロパティセット,(EDDLページ描画機能?)を
        /// 除く標準DD用に参照しているオフライン連携DDS)をメモリ上のDDSデータからファイルに保存し、
        /// m_pReadEddlItemInformationの呼び出し時に最新DDSからの情報を取得できるようにします。
        /// </summary>
        /// <param name="symId">保存を行いたいdataitemかdataitemで構成されたarray-group配下</param>
        /// <returns>処理の状態</returns>
        public override bool Copy2DdsData(uint symId)
        {
            // Like GetItemValue, this refuses a different device type and returns true as soon as
            // the operation is queued. The caller does not get the response's result.
            if (this.deviceTypeChkResult == DeviceTypeCheckResult.DifferentDeviceType)
            {
                return false;
            }
            Copy2DdsDataRequestMessage requestMessage = new Copy2DdsDataRequestMessage(symId, OFFLINE_DRAGONX_REF_FUNCTION_ID, this.Function.FunctionId);
            DtmOperation operation = new DtmOperation("DeviceModel.ProcessUiMessage",
                (context, cancelToken) =>
                {
                    IAsyncResult r = base.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(requestMessage), null, null, null);

                    FdtList<DtmResponseMessage> responses = null;
                    //Disposeと競合しないように、処理中の非同期送信に対してhandlesで管理を行う
                    lock (handles) { handles.Add(r); }
                    try
                    {
                        responses = base.DtmUiMessaging.EndSendMessages(r);
                    }
                    catch (System.Exception)
                    {
                    }
                    lock (handles) { handles.Remove(r); }
                    // This clears the same field GetItemValue uses for its pending send.
                    this.getItemValueAsyncResult = null;
                    
                    foreach (DtmResponseMessage response in responses)
                    {
                        if (response is Copy2DdsDataResponseMessage)
                        {
                            Copy2DdsDataResponseMessage responseMessage = (Copy2DdsDataResponseMessage)response;
                            bool result = responseMessage.result;
                        }
                    }
                });

            base.DtmOperation.Start("UiMessage", operation, DtmOperationExecutionType.Serial);
            return true;
        }

        /// <summary>
        /// 標準アクションを実行する
        /// </summary>
        /// <param name="action">標準アクションId</param>
        public override void InvokeStandardAction(Fdt.Dtm.Functions.StandardActionId action)
        {
            if (action == Fdt.Dtm.Functions.StandardActionId.CloseRequest)
            {
                //Close要求メッセージを送信してほしい
                base.Function.SendCloseRequest();
            }
            else if (action == Fdt.Dtm.Functions.StandardActionId.Create)
            {
                // Waits up to 300 checks 100 ms apart, about 30 seconds, for SyncDataSet to become
                // true. It blocks the calling thread and shows a wait cursor meanwhile.
                int timeout = 300;
                System.Windows.Input.Cursor OldCursor = Mouse.OverrideCursor;
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                for (; timeout > 0; timeout--)
                {
                    if (this.SyncDataSet)
                    {
                        Mouse.OverrideCursor = OldCursor;
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }
                // The cursor is restored even after a timeout. The apply request below is sent
                // whether or not SyncDataSet ever became true.
                Mouse.OverrideCursor = OldCursor;

                var request = new DeviceDtm.Dtm.Messages.ApplyActionRequestMessage(this.Function.FunctionId);

                // Standard actions are turned off while the apply request runs. The finally in the
                // completion callback turns them back on even if EndSendMessages throws.
                this.SetStandardAction(false, false, false);

                IAsyncResult r = base.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request),
                    null,
                    asyncSendMessages =>
                    {
                        try
                        {
                            base.DtmUiMessaging.EndSendMessages(asyncSendMessages);
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            //Disposeと競合しないように、処理中の非同期送信に対してhandlesで管理を行う
                            lock (handles) { handles.Remove(asyncSendMessages); }
                            this.SetStandardAction(true, false, false);
                        }
                    },
                    null);
                // The handle is added after BeginSendMessages returns. The completion callback
                // removes it.
                lock (handles) { handles.Add(r); }
            }
        }

        /// <summary>
        /// ファンクションがCloseしたことを通知する
        /// </summary>
        /// <param name="progress">クローズ処理進捗メソッド</param>
        /// <param name="asyncState"></param>
        public override void OnDtmFunctionClose(ProgressCallback progress, object asyncState)
        {
            // Each teardown step has its own try, so a failure in one does not skip the next.
            // Communication is cancelled last.
            try
            {
                if (this.worker != null)
                {
                    this.worker.Dispose();
                }
            }
            catch (Exception)
            {
            }

            try
            {
                foreach (var handler in this.HeaderArea.Children)
                {
                    // Any disposable header content is disposed, which includes the HeaderView
                    // added in OnDtmFunctionInit if it implements IDisposable.
                    var disposable = handler as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            catch (Exception)
            {
            }

            try
            {
                this.blockViewModel = null;
                // If worker_DoWork never created a view, blockView is null here. The exception is
                // caught and teardown continues.
                this.blockView.DataContext = null;
                this.blockView = null;
            }
            catch (Exception)
            {
            }

            try
            {
                this.CancelCommunication();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 通信エラーの有無を通知する
        /// </summary>
        /// <param name="isError"></param>
        public override void SetCommunicationErrorStatus(bool isError)
        {
            // DispatchCall is used because callers such as GetItemValue run off the UI thread. It
            // shows or hides the communication error overlay.
            if (isError)
            {
                DispatchCall(() =>
                {
                    this.CommunicationErrorDummy.Visibility = Visibility.Visible;
                }, false);
            }
            else
            {
                DispatchCall(() =>
                {
                    this.CommunicationErrorDummy.Visibility = Visibility.Hidden;
                }, false);
            }
        }

        /// <summary>
        /// メッセージを受信する
        /// </summary>
        /// <param name="message">メッセージ</param>
        public override void OnDtmSpecificEventOccurred(DtmEventMessage message)
        {
            // Device events take the same paths as the buttons, so they share the communication
            // check and, for download, the write-protect check.
            if (message is UploadFromDeviceRequestMessage)
            {
                this.UploadFromDevice();
            }
            else if (message is DownloadToDeviceRequestMessage)
            {
                this.DownloadToDevice();
            }
        }

        /// <summary>
        /// EDDLUIを生成するために必要なIItemInformationを取得する(オフライン用)
        /// </summary>
        /// <param name="itemIds">取得したいアイテムIDの配列
        /// (アイテム/変数が最上位以外には複数存在していない場合のみ対応)</param>
        /// <param name="callbackAction"></param>
        public void ReadEddlItemInformationOffline(uint[] itemIds, Action<IItemBaseInformation[], IItemBaseInformation[]> callbackAction = null)
        {
            // Returns without calling the callback for a different device type or an empty id
            // array.
            if (this.deviceTypeChkResult == DeviceTypeCheckResult.DifferentDeviceType)
            {
                return;
            }
            if (itemIds.Count() == 0)
            {
                return;
            }

            // Both ids are sent: the fixed reference id first, then this function's own id.
            int[] functionIds = new int[2];
            functionIds[0] = OFFLINE_DRAGONX_REF_FUNCTION_ID;
            functionIds[1] = this.Function.FunctionId;

            var dataRequestMessage = new ReadEddlItemInformationOfflineRequestMessage(functionIds, itemIds);

            // The callback gets both arrays from the last matching response, or null when none
            // arrived, and runs through DispatchCall.
            IAsyncResult handle = base.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(dataRequestMessage), null, asyncSendMessages =>
            {
                FdtList<DtmResponseMessage> dataResponseMessage = null;
                try
                {
                    dataResponseMessage = base.DtmUiMessaging.EndSendMessages(asyncSendMessages);
                }
                catch (System.Exception)
                {
                }

                IItemBaseInformation[] items1 = null;
                IItemBaseInformation[] items2 = null;

                foreach (DtmResponseMessage r in dataResponseMessage)
                {
                    if (r is ReadEddlItemInformationOfflineResponseMessage)
                    {
                        ReadEddlItemInformationOfflineResponseMessage response = (ReadEddlItemInformationOfflineResponseMessage)r;
                        items1 = response.BaseItem1;
                        items2 = response.BaseItem2;
                    }
                }

                if (callbackAction != null)
                {
                    DispatchCall(() => callbackAction(items1, items2), false);
                }
            }, null);

            //メモリの整備を行うために、オフラインのItemBaseInformationの取得処理が完了するまで同期待ちを行う
            while (handle.AsyncWaitHandle.WaitOne(-1) == false) { System.Threading.Thread.Sleep(100); }
        }

        /// <summary>
        /// EDDLUIを生成するために必要なIItemInformationを取得する(オフライン用)
        /// </summary>
        /// <param name="itemIds">取得したいアイテムIDの配列
        /// (アイテム/変数が最上位以外には複数存在していない場合のみ対応)</param>
        /// <param name="callbackAction"></param>
        public void ReadEddlItemInformationOffline(uint[] itemIds, Action<IItemBaseInformation[], IItemBaseInformation[], CustomInfo> callbackAction = null)
        {
            if (this.deviceTypeChkResult == DeviceTypeCheckResult.DifferentDeviceType)
            {
                return;
            }
            if (itemIds.Count() == 0)
            {
                return;
            }

            int[] functionIds = new int[2];
            functionIds[0] = OFFLINE_DRAGONX_REF_FUNCTION_ID;
            functionIds[1] = this.Function.FunctionId;

            FdtList<DtmRequestMessage> messages = new FdtList<DtmRequestMessage>();
            messages.Add(new ReadEddlItemInformationOfflineRequestMessage(functionIds, itemIds));
            // Both requests travel in one send, and the loop below picks each answer out by its
            // response type.
            messages.Add(new GetCustomInfoRequestMessage());

            IAsyncResult handle = base.DtmUiMessaging.BeginSendMessages(messages, null, asyncSendMessages =>
            {
                FdtList<DtmResponseMessage> dataResponseMessage = null;
                try
                {
                    dataResponseMessage = base.DtmUiMessaging.EndSendMessages(asyncSendMessages);
                }
                catch (System.Exception)
                {
                }

                IItemBaseInformation[] items1 = null;
                IItemBaseInformation[] items2 = null;
                CustomInfo customInfo = null;

                foreach (DtmResponseMessage r in dataResponseMessage)
                {
                    if (r is ReadEddlItemInformationOfflineResponseMessage)
                    {
                        ReadEddlItemInformationOfflineResponseMessage response = (ReadEddlItemInformationOfflineResponseMessage)r;
                        items1 = response.BaseItem1;
                        items2 = response.BaseItem2;
                    }
                    else if (r is GetCustomInfoResponseMessage)
                    {
                        GetCustomInfoResponseMessage responseMessage = (GetCustomInfoResponseMessage)r;
                        customInfo = responseMessage.CustomInfo;
                    }
                }

                if (callbackAction != null)
                {
                    DispatchCall(() => callbackAction(items1, items2, customInfo), false);
                }
            }, null);

            //メモリの整備を行うために、オフラインのItemBaseInformationの取得処理が完了するまで同期待ちを行う
            while (handle.AsyncWaitHandle.WaitOne(-1) == false) { System.Threading.Thread.Sleep(100); }
        }

        //psOFF Refresh Items by Editor
        public void RefreshEditBaseItem()
        {
            // blockViewModel is null before worker_DoWork builds the view and after
            // OnDtmFunctionClose, and this call then does nothing.
            if (this.blockViewModel == null)
            {
                return;
            }

            this.blockViewModel.RefreshOffline();
        }

        /// <summary>
        /// DataSetの参照値設定メッセージを送信する
        /// </summary>
        /// <param name="symName"></param>
        /// <param name="value"></param>
        /// <param name="isValueClear"></param>
        /// <returns>処理の状態</returns>
        public bool SetDatasetRefValue(string symName, byte[] value, bool isValueClear = false)
        {
            // isValueClear is passed in the message. The response is not inspected, and true is
            // returned as soon as the operation is queued.
            SetDatasetRefValueRequestMessage requestMessage = new SetDatasetRefValueRequestMessage(symName, value, isValueClear);
            DtmOperation<IEnumerable<DtmResponseMessage>> operation = new DtmOperation<IEnumerable<DtmResponseMessage>>("DeviceModel.ProcessUiMessages",
                (context, cancelToken) =>
                {
                    IAsyncResult r = base.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(requestMessage), null, null, null);
                    FdtList<DtmResponseMessage> p = null;
                    //Disposeと競合しないように、処理中の非同期送信に対してhandlesで管理を行う
                    lock (handles) { handles.Add(r); }
                    try
                    {
                        p = base.DtmUiMessaging.EndSendMessages(r);
                    }
                    catch (System.Exception)
                    {
                    }
                    lock (handles) { handles.Remove(r); }
                    return p;
                });
            base.DtmOperation.Start("UiMessage", operation, DtmOperationExecutionType.Serial);
            return true;
        }
    }
}
