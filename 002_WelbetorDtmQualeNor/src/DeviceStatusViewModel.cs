/*
 * Builds a device's status page by loading a device-specific assembly, reading its status,
 * variable and command lists through reflection, and then polling the device on a timer. The
 * expected order is to set MainWindow, then call LoadAsm, LoadData and InitData. The one-shot
 * timer calls Observe, which sends every command in commDataList through
 * MainWindow.CommunicationDevice, copies each reply into the matching ICommunicationData.Data and
 * calls Refresh. Refresh decodes each status item's bits, reapplies the check-box filter, and
 * recomputes the category summaries and the error string. Observe also starts bwGetItemValue,
 * whose callback re-arms the timer for 15 seconds and so keeps the cycle going.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Reflection;
using System.IO;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure;
using DtmMessages = Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.Infrastructure.UserInterface;
using Status = Welbetor.Dtm.QualeNor.Status;
using System.Threading;
using Welbetor.Dds.Hart;


namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// ステータス画面のViewModelクラスです。
    /// </summary>
    public class DeviceStatusViewModel : INotifyPropertyChanged, IQualeNorViewModelBase, IDisposable
    {
        /// <summary>Set by the menu tree when it selects the device status page.</summary>
        public bool IsFocus { get; set; }

        #region 列挙
        /// <summary>
        /// Each BackgroundWorker here receives allValue as its argument, and bwGetItemValue reads
        /// the value without branching on it.
        /// </summary>
        private enum commType
        {
            allValue = 0,
            dynamicValue,
            staticValue,
        }
        #endregion

        #region フィールド

        /// <summary>
        /// デバイス機種の情報を保持するためのAssemblyです
        /// </summary>
        private Assembly asm = null;

        /// <summary>
        /// DeviceStatusData.csの機能を利用するため用意したインスタンスです。
        /// </summary>
        private object deviceDataModel = null;

        /// <summary>
        /// TransmitterのHeaderImage用のプロパティです。
        /// </summary>
        private ImageSource stateImage = null;

        /// <summary>
        /// 状態
        /// </summary>
        private Dictionary<string, Status> statusSummaryItems = new Dictionary<string, Status>();

        /// <summary>
        /// コマンドリスト
        /// </summary>
        private List<ICommunicationData> commDataList;

        /// <summary>
        /// 通信データリスト
        /// </summary>
        private Dictionary<string, ICommunicationData> commList;

        /// <summary>
        /// メインUIのインタフェース
        /// </summary>
        private IWpfEddlCommunicateFunction mainWindow;

        /// <summary>
        /// テーブルDictionary
        /// </summary>
        private Dictionary<string, EddlVariableViewModelBase> variableData;

        /// <summary>
        /// プロセス変数データ
        /// </summary>
        private Dictionary<string, String> varlist;

        /// <summary>
        /// エラー情報
        /// </summary>
        private string errorString = "";

        /// <summary>
        /// Normal状態チェックボックス状態
        /// </summary>
        private bool normalStateCheckBox = true;

        /// <summary>
        /// Warning状態チェックボックス状態
        /// </summary>
        private bool warningStateCheckBox = true;

        /// <summary>
        /// タイマー取得実行フラグ
        /// </summary>
        private Timer observeTimer = null;

        #endregion

        #region プロパティ
        /// <summary>
        /// Filled by LoadData. Each key names a property on the device data model that holds a
        /// List&lt;StatusItem&gt;, and only the keys are used in this class.
        /// </summary>
        public Dictionary<string, String> AlarmList { get; set; }

        /// <summary>
        /// Maps each AlarmList key to its view-model items. LoadData fills it with Add, so a second
        /// LoadData call throws on the first repeated key.
        /// </summary>
        public Dictionary<string, List<StatusViewModelItem>> StatusItems { get; set; }

        /// <summary>
        /// Alarmサマリー状態
        /// </summary>
        public Dictionary<string, Status> StatusSummaryItems
        {
            get
            {
                return this.statusSummaryItems;
            }
            // Swapping the whole dictionary raises a notification here, while RefreshSummary
            // clears and refills the same instance and then raises the notification itself.
            set
            {
                this.statusSummaryItems = value;
                this.OnPropertyChanged("StatusSummaryItems");
            }
        }

        /// <summary>
        /// TransmitterのHeaderImage用のプロパティです。
        /// </summary>
        public ImageSource StateImage
        {
            get
            {
                return this.stateImage;
            }

            private set
            {
                this.stateImage = value;
                this.OnPropertyChanged("StateImage");
            }
        }

        /// <summary>
        /// プロセス変数
        /// </summary>
        public Dictionary<string, EddlVariableViewModelBase> VariableData
        {
            get
            {
                return variableData;
            }
            set
            {
                variableData = value;
                this.OnPropertyChanged("VariableData");
            }
        }

        /// <summary>
        /// 一般状態チェックボックス状態
        /// </summary>
        public bool? NormalStateCheckBox
        {
            get { return normalStateCheckBox; }
            set
            {
                // A null value from a three-state check box is stored as true, so the
                // indeterminate state counts as checked.
                normalStateCheckBox = (value ?? true);
                this.OnPropertyChanged("NormalStateCheckBox");
            }
        }

        /// <summary>
        /// 警告状態チェックボックス状態
        /// </summary>
        public bool? WarningStateCheckBox
        {
            get { return warningStateCheckBox; }
            set
            {
                // As with NormalStateCheckBox, null becomes true. Both flags take effect only on
                // the next RefreshViewFilter and RefreshErrorString.
                warningStateCheckBox = (value ?? true);

                this.OnPropertyChanged("WarningStateCheckBox");
            }
        }

        /// <summary>
        /// エラー情報
        /// </summary>
        public string ErrorString
        {
            get { return errorString; }
            set
            {
                errorString = value;
                this.OnPropertyChanged("ErrorString");
            }
        }

        /// <summary>
        /// コマンドリストの管理メンバ
        /// </summary>
        public List<ICommunicationData> CommDataList
        {
            get { return commDataList; }
            // This setter raises no notification, and LoadData overwrites the field from the
            // device data model.
            set { commDataList = value; }
        }

        /// <summary>
        /// メインUIのインタフェースの管理メンバ
        /// </summary>
        public IWpfEddlCommunicateFunction MainWindow
        {
            get
            {
                return mainWindow;
            }
            set
            {
                mainWindow = value;
            }
        }

        #endregion

        /// <summary>
        /// Main画面最小表示を行う場合のStatusViewModelクラスのコンストラクタです。
        /// </summary>
        public DeviceStatusViewModel()
        {
            commList = new Dictionary<string, ICommunicationData>();
            variableData = new Dictionary<string, EddlVariableViewModelBase>();

            // Timer(callback) passes the Timer itself as the state argument, which is what Observe
            // casts it back to.
            observeTimer = new Timer(Observe);

            //★★★★5秒★★★★
            observeTimer.Change(5000, Timeout.Infinite);

            // The timer is one-shot. If CommDataList or MainWindow is still null when it fires,
            // Observe does nothing and does not re-arm it, so polling begins only once a
            // bwGetItemValue callback (for example from InitData) sets the 15-second restart.
            StatusItems = new Dictionary<string, List<StatusViewModelItem>>();
        }

        /// <summary>
        /// 画面終了する前の確認用
        /// </summary>
        public void FunctionClose()
        {
            // A second call returns here. Clearing deviceDataModel means every reflection loader
            // needs LoadAsm to run again first.
            if (observeTimer == null)
            {
                return;
            }
            observeTimer.Dispose();
            observeTimer = null;
            deviceDataModel = null;
         }


        #region メソッド

        #region 初期化
        /// <summary>
        /// デバイス機種の読み込みを行うメソッドです。
        /// </summary>
        /// <param name="model">モデル型番</param>
        /// <param name="deviceType">デバイスタイプ</param>
        /// <param name="deviceRev">デバイスレビジョン</param>
        public bool LoadAsm(string model, string deviceType, string deviceRev)
        {
            //Config\HART\000037
            const string configPath = @"Config\HART\000037";

            //デバイスタイプをintに変換
            var dt = Convert.ToUInt32(deviceType, 16);

            //カレントフォルダーパス取得
            string exePath = Assembly.GetExecutingAssembly().Location;

            //カレントファイル名取得
            string exeFile = Assembly.GetExecutingAssembly().ManifestModule.Name;

            //パス文字列を置換
            string currentFolder = exePath.Replace(exeFile, "");

            //ライブラリ名称合成
            string libFile = "Welbetor.Dtm.QualeNor." + "_" + dt.ToString("x4") + deviceRev;

            //DDの存在するフォルダ
            string ddFile = currentFolder.Trim() + configPath + @"\" + dt.ToString("x4") + @"\" + libFile + ".dll";

            // For example, deviceType "1A" and deviceRev "03" give dt = 26 and the library
            // "Welbetor.Dtm.QualeNor._001a03.dll" in the "001a" subfolder. A non-hex deviceType
            // throws from Convert.ToUInt32, and only a missing file is turned into false.
            try
            {
                asm = Assembly.LoadFrom(ddFile);
            }
            catch (FileNotFoundException)
            {
                return false;
            }

            // The module and the type "<libFile>.DeviceStatusDataModel" must both exist in the
            // loaded assembly. A null type makes Activator.CreateInstance throw rather than return
            // false. The instance created here is what every later property read reflects over.
            Module module = asm.GetModule(libFile + ".dll");
            Type deviceStatusDataType = module.GetType(libFile + ".DeviceStatusDataModel");
            deviceDataModel = Activator.CreateInstance(deviceStatusDataType);

            return true;
        }

        /// <summary>
        /// ステータス情報の読み出しを行うメソッドです。
        /// </summary>
        /// <returns></returns>
        public bool LoadData()
        {
            // Variables load first and need MainWindow. AlarmList keys then drive the status
            // lists, and the summary is built before the command list is read, so the summary
            // starts with all statuses at their default. The method returns true even when those
            // steps load nothing.
            LoadProcessVariableItem();

            AlarmList = LoadStatusList();
            if (AlarmList != null)
            {
                List<StatusViewModelItem> Items;
                foreach (string property in AlarmList.Keys)
                {
                    Items = null;
                    LoadDeviceStatusItem(out Items, property);
                    // Dictionary.Add throws if the key already exists.
                    StatusItems.Add(property, Items);
                }
            }

            //状態サマリー更新
            RefreshSummary();

            // The cast needs a List<ICommunicationData>. A null property value leaves commDataList
            // null, which keeps Observe from sending.
            this.commDataList = (List<ICommunicationData>)LoadStaticData("CommDataList");

            return true;
        }
        #endregion

        #region 更新
        /// <summary>
        /// 委員会通信でステータス値、プロセス変数を更新する
        /// </summary>
        public void Refresh()
        {
            try
            {
                // RefreshData has to run first because the filter, summary and error string all
                // read the Status that RefreshData recomputes.
                RefreshData();
                RefreshViewFilter();
                RefreshSummary();
                RefreshErrorString();
                // Rebuilding the process-variable views runs on a worker thread, so Refresh
                // returns before it finishes.
                BackgroundWorker bwRefresh = new BackgroundWorker();
                bwRefresh.DoWork += new DoWorkEventHandler(bwRefreshProcessVariables);
                bwRefresh.RunWorkerAsync();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// フィルタ条件で項目の表示・非表示更新を行う
        /// </summary>
        public void RefreshViewFilter()
        {
            // Each list is updated in place, and the ref parameter is not reassigned.
            if (StatusItems == null)
                return;

            List<StatusViewModelItem> Items;
            foreach (List<StatusViewModelItem> item in StatusItems.Values)
            {
                Items = item;
                RefreshViewFilterItem(ref Items);
            }
        }
        #endregion

        #region 必要なデータ定期読出
        private void Observe(object state)
        {
            // The Timer comes back here as its own state object.
            Timer timer = state as Timer;


            if ((timer != null) || (observeTimer != null))
            {
                try
                {
                    // Stopping the timer while a poll round is in progress keeps callbacks from
                    // overlapping. On a disposed timer, Change throws ObjectDisposedException,
                    // which is swallowed.
                    timer.Change(Timeout.Infinite, Timeout.Infinite);
                }
                catch (Exception)
                {
                    //実行時タイマーがdisposeされた場合、
                    //disposeはしないのでこちらでキャッチします
                }
            }

            // Polling sends nothing until both LoadData has supplied commDataList and MainWindow
            // is set.
            if (!((commDataList == null) || (mainWindow == null)))
            {
                byte[] GetData;
                byte[] SetData = new byte[] { };

                // ByteEqualityComparer makes the set compare arrays by content, so items sharing a
                // Cmd value are sent once.
                var cmd = new HashSet<byte[]>(new ByteEqualityComparer());
                foreach ( ICommunicationData cmdItem in commDataList)
                {
                    // The key is the raw BitConverter bytes of Cmd followed by the empty SetData.
                    // Its length and byte order follow the type of Cmd and the host's endianness.
                    var cmdHead = BitConverter.GetBytes(cmdItem.Cmd);
                    var sendCommandArray = cmdHead.Concat(SetData).ToArray();
                    cmd.Add(sendCommandArray);
                }

                mainWindow.CommunicationDevice(cmd,
                    (Dictionary<byte[], byte[]> response, DtmMessages.CommunicationErrorData commError) =>
                    {
                        foreach (KeyValuePair<byte[], byte[]> item in response)
                        {
                            GetData = item.Value;
                            // Each reply key is matched back by rebuilding the same bytes, so
                            // every item with an equal Cmd receives the same Data array.
                            foreach (ICommunicationData itemDataValue in commDataList)
                            {
                                var commCmd = BitConverter.GetBytes(itemDataValue.Cmd);
                                //コマンド組み立て
                                var sendCommandArray = commCmd.Concat(SetData).ToArray();
                                //コマンドリスト判定を行う
                                if (item.Key.SequenceEqual(sendCommandArray))
                                {
                                    itemDataValue.Data = GetData;
                                }
                            }
                        }

                        // Refresh runs once, after all replies for this round have been copied.
                        Refresh();

                    });

                // This read starts once CommunicationDevice returns, and its callback is what
                // re-arms the timer.
                BackgroundWorker bwGetValue = new BackgroundWorker();
                bwGetValue.DoWork += new DoWorkEventHandler(bwGetItemValue);
                bwGetValue.RunWorkerAsync(commType.allValue);
            }
        }

        #endregion

        #region privateメソッド

        private void RefreshViewFilterItem(ref List<StatusViewModelItem> list)
        {
            foreach (StatusViewModelItem item in list)
            {
                // Resetting to Visible first lets each call recompute visibility from the current
                // flags rather than from earlier results.
                item.Visibility = Visibility.Visible;
                // With both boxes checked, every item stays visible. With neither checked, only
                // Error items show. With Normal checked alone, Warn items are hidden. With Warning
                // checked alone, None items are hidden, so Warn and Error stay visible.
                if (!normalStateCheckBox && !warningStateCheckBox)
                {
                    //両方checkBoxがFalseの場合、エラー(アラーム)状態のみを表示
                    if (item.Status != Status.Error)
                    {
                        item.Visibility = Visibility.Collapsed;
                    }
                }
                //一般(正常動作)チェックボックスはTrueで、
                //警告チェックボックスはFalseの場合、Warningはチェック除かれる
                else if (normalStateCheckBox && (!warningStateCheckBox))
                {
                    item.Visibility = (item.Status == Status.Warn) ? Visibility.Collapsed : Visibility.Visible;
                }
                //一般(正常動作)チェックボックスはFalseで、
                //警告チェックボックスはTrueの場合、Normalはチェック除かれる
                else if ((!normalStateCheckBox) && (warningStateCheckBox))
                {
                    item.Visibility = (item.Status == Status.None) ? Visibility.Collapsed : Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Floatデータを取得する
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        private float GetFloatValue(string symbol)
        {
            ICommunicationData value;
            // Size bytes are taken from Data starting at index StartBit and read as a big-endian
            // float. For example, 3F 80 00 00 gives 1.0. An unknown symbol or a copy that runs out
            // of range returns 0, and Size must be at least 4 for ToSingle.
            if (commList.TryGetValue(symbol, out value))
            {
                //プロセス変数データ領域の作成と転送
                byte[] process_val = new byte[value.Size];
                try
                {
                    Array.Copy(value.Data, value.StartBit, process_val, 0, value.Size);
                }
                catch
                {
                    return 0;
                }
                //LittleEndian　BigEndianの場合は反転する
                if (BitConverter.IsLittleEndian )
                    Array.Reverse(process_val);
                return BitConverter.ToSingle(process_val, 0);
            }
            return 0;
        }

        /// <summary>
        /// uint32データを取得する
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        private uint GetUIntValue(string symbol)
        {
            ICommunicationData value;
            if (commList.TryGetValue(symbol, out value))
            {
                // Size is rounded up to a multiple of 4. For example, 1 or 2 gives 4, and 5 gives
                // 8.
                uint size = ((value.Size - 1) / 4 + 1) * 4;

                //プロセス変数データ領域の作成と転送
                byte[] process_val = new byte[value.Size];
                // Unlike GetFloatValue, a failed copy is not caught here, so it propagates up
                // through RefreshData and Refresh.
                Array.Copy(value.Data, value.StartBit, process_val, 0, value.Size);
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(process_val);

                // Reversing before padding turns the big-endian field into little-endian with zero
                // high bytes. For example, with Size 2, bytes 12 34 become 34 12 00 00, which
                // reads as 0x1234 = 4660. For Size above 4, only the four least significant bytes
                // are kept.
                Array.Resize(ref process_val, (int)size);

                return BitConverter.ToUInt32(process_val, 0);
            }
            // An unknown symbol gives 0, which makes the item's Status None.
            return 0;
        }

        private object LoadStaticData(string property)
        {
            object tmp;
            // Any failure here, such as a missing model or property, yields a new plain object
            // rather than null or an exception.
            try
            {
                Type type = deviceDataModel.GetType();
                PropertyInfo info = type.GetProperty(property);
                tmp = info.GetValue(deviceDataModel, null);
            }
            catch
            {
                return new object();
            }
            return tmp;
        }

        /// <summary>
        /// プロセス変数の読み込みを行うメソッドです。
        /// </summary>
        /// <returns></returns>
        private bool LoadProcessVariableItem()
        {
            // Without MainWindow, no variables are loaded and VariableData stays empty.
            if (mainWindow == null)
            {
                return false;
            }

            //★★★
            //Run前読出をする
            object preReadObj;
            // Each PreReadVariableList value is read on its own and the stored list is cleared
            // after each one. The third argument is false only when FunctionId is 1.
            if (!LoadVariableList(out preReadObj, "PreReadVariableList"))
            {
                return false;
            }

            Dictionary<string, string> preReadList = preReadObj as Dictionary<string, string>;
            foreach (string item in preReadList.Values)
            {
                mainWindow.GetItemValue(new List<string>() { item }, null, (mainWindow.FunctionId == 1) ? false : true);
                mainWindow.ClearStoredList();
            }
            //★★★

            object obj;
            if (!LoadVariableList(out obj, "VariableList"))
            {
                return false;
            }
            varlist = obj as Dictionary<string, string>;

            List<IItemBaseInformation> itemInfos;

            // Symbol names are resolved in one call, and the nested loop pairs each returned
            // sym_name with every key that uses it.
            mainWindow.ReadEddlItemInformation(varlist.Values.ToArray(), out itemInfos);

            foreach (IItemBaseInformation itemInfo in itemInfos)
            {
                foreach (KeyValuePair<string, string> item in varlist)
                {
                    if (itemInfo.sym_name == item.Value)
                    {
                        // Each match gets its own view model, created against MainWindow. The view
                        // is MainWindow as a ContentControl, or null if it is not one. Upload runs
                        // before the item is stored.
                        ClassFactoryEddlViewModel factory = new ClassFactoryEddlViewModel();
                        IEddlBaseItem eddlItem = factory.CreateInstance(itemInfo);

                        IWpfEddlCommunicateFunction parent = mainWindow as IWpfEddlCommunicateFunction;

                        ContentControl view = mainWindow as ContentControl;
                        eddlItem.Create(ref parent, ref view);
                        eddlItem.Upload();

                        // The indexer overwrites an earlier entry with the same key instead of
                        // throwing.
                        variableData[item.Key] = eddlItem as EddlVariableViewModelBase;
                    }
                }
            }

            OnPropertyChanged("VariableData");

            return true;
        }

        /// <summary>
        /// テーブル名称の読み込みを行うメソッドです。
        /// </summary>
        /// <param name="varlist"></param>
        /// <returns></returns>
        private bool LoadVariableList(out object varlist, string property)
        {
            // Unlike LoadStaticData, this throws when deviceDataModel is null or the property is
            // missing, and returns false only for a null value.
            Type type = deviceDataModel.GetType();
            PropertyInfo info = type.GetProperty(property);
            object List = info.GetValue(deviceDataModel, null);

            varlist = List;

            if (varlist == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Alarm情報の読み込みを行うメソッドです。
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> LoadStatusList()
        {
            // Returning null makes LoadData skip building status items.
            if (mainWindow == null)
            {
                return null;
            }

            object alarmsInfo;
            if (!LoadVariableList(out alarmsInfo, "AlarmList"))
            {
                return null;
            }
            Dictionary<string, string> alarmList = alarmsInfo as Dictionary<string, string>;

            return alarmList;
        }

        private bool LoadDeviceStatusItem(out List<StatusViewModelItem> list, string property)
        {
            Type type = deviceDataModel.GetType();
            PropertyInfo info = type.GetProperty(property);
            // The property must hold a List<StatusItem>. Status and ItemValue keep their defaults
            // until RefreshData, and Visibility starts at the enum default, Visible.
            object stsInfo = info.GetValue(deviceDataModel, null);

            List<StatusItem> statusList = stsInfo as List<StatusItem>;

            list = new List<StatusViewModelItem>();
            foreach (StatusItem item in statusList)
            {
                StatusViewModelItem status = new StatusViewModelItem();
                status.Label = item.Label;
                status.Alarm = item.Alarm;
                status.Help = item.Help;
                status.Mask = item.Mask;
                status.Symbol = item.SymName;
                status.StatusCategory = (Category)item.Category;
                list.Add(status);
            }
            return true;
        }

        /// <summary>
        /// 各カテゴリーのトータル状態を更新します。
        /// </summary>
        private void RefreshSummary()
        {
            // 辞書のカテゴリー列を更新するため一度クリアします。
            this.StatusSummaryItems.Clear();

            // Each category gets one summary entry, in the order StatusItems enumerates. ElementAt
            // walks the dictionary from the start on every call.
            for (int i = 0; i < StatusItems.Count(); i++)
            {
                List<StatusViewModelItem> Items = StatusItems.ElementAt(i).Value;
                string property = StatusItems.ElementAt(i).Key;
                StatusSummaryItems.Add(property, RefreshSummaryItem(ref Items));
            }

            this.OnPropertyChanged("StatusSummaryItems");
        }

        /// <summary>
        /// リスト中の各項目の状態判定を行い、最も重要度の高い状態もしくはNoneを返します。
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private Status RefreshSummaryItem(ref List<StatusViewModelItem> list)
        {
            // Error wins and stops the scan, Warn is kept otherwise, and None is the fallback. For
            // example, [None, Warn, None] gives Warn and [Warn, Error] gives Error. The visibility
            // filter is not considered.
            Status retval = Status.None;
            foreach (StatusViewModelItem item in list)
            {
                if (item.Status == Status.Error)
                {
                    retval = Status.Error;
                    break;
                }
                else if (item.Status == Status.Warn)
                {
                    retval = Status.Warn;
                }
            }
            return retval;
        }

        /// <summary>
        /// 最小表示用のエラー文字列をまとめたstringを作成します。
        /// 既に同一の文字列が存在する場合は追加しません。
        /// </summary>
        public void RefreshErrorString()
        {
            // HashSet drops alarm texts repeated across categories. Every entry is followed by a
            // space, so alarms "A", "B", "A" give "A B ", in the set's enumeration order.
            ErrorString = "";
            HashSet<string> _hsTable = new HashSet<string>();
            List<StatusViewModelItem> Items;
            foreach (KeyValuePair<string, List<StatusViewModelItem>> item in StatusItems)
            {
                Items = item.Value;
                RefreshErrorStringItem(ref Items, ref _hsTable);
            }

            string tmp = "";
            foreach (var errorItem in _hsTable)
            { tmp += errorItem + " "; }

            ErrorString = tmp;
        }

        private void RefreshErrorStringItem(ref List<StatusViewModelItem> list, ref HashSet<string> _hsTable)
        {
            foreach (StatusViewModelItem item in list)
            {
                // With Warning checked, Warn and Error alarms are collected. Otherwise only Error
                // alarms are. The Normal box has no effect, items with an empty Alarm are skipped,
                // and Alarm must not be null.
                if (warningStateCheckBox)
                {
                    if ((item.Status == Status.Warn || item.Status == Status.Error) && item.Alarm.Length != 0)
                    {
                        _hsTable.Add(item.Alarm);
                    }
                }
                else
                {
                    if (!warningStateCheckBox && item.Status == Status.Error && item.Alarm.Length != 0)
                    {
                        _hsTable.Add(item.Alarm);
                    }
                }
            }
        }

        /// <summary>
        /// DDと通信データを同期します
        /// </summary>
        private void RefreshData()
        {
            // Only items that have received data are entered, keyed by SymName. A symbol that
            // never replied stays absent, decodes to 0 and shows None.
            foreach (ICommunicationData item in commDataList)
            {
                if (item.Data != null)
                    commList[item.SymName] = item;
            }

            List<StatusViewModelItem> Items;
            foreach (KeyValuePair<string, List<StatusViewModelItem>> item in StatusItems)
            {
                Items = item.Value;
                foreach (var statusitem in Items)
                {
                    // Assigning ItemValue recomputes each item's Status from its Mask and
                    // category.
                    statusitem.ItemValue = GetUIntValue(statusitem.Symbol);
                }
            }
        }

        /// <summary>
        /// プロセス変数更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwRefreshProcessVariables(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread. Each view model gets fresh item info by Id and is
            // re-created against MainWindow.
            IItemBaseInformation itemInfo = default(IItemBaseInformation);
            foreach (KeyValuePair<string, EddlVariableViewModelBase> item in variableData)
            {
                mainWindow.ReadEddlItemInformation(item.Value.Id, out itemInfo);
                item.Value.BaseItem = itemInfo;

                IWpfEddlCommunicateFunction parent = mainWindow as IWpfEddlCommunicateFunction;

                ContentControl view = mainWindow as ContentControl;
                item.Value.Create(ref parent, ref view);
            }
        }
        #endregion

        private void bwGetItemValue(object sender, DoWorkEventArgs e)
        {
            commType type = (commType)e.Argument;

            if (variableData == null)
            {
                return;
            }

            // All variables are requested in one GetItemValue call, by SymName, after the stored
            // list is cleared.
            List<string> commandValuelist = new List<string>();
            foreach (EddlVariableViewModelBase item in variableData.Values)
            {
                commandValuelist.Add(item.SymName);
            }

            mainWindow.ClearStoredList();
            mainWindow.GetItemValue(commandValuelist,
                (Dictionary<string, byte[]> responses, Dictionary<string, byte> responseCodes, Dictionary<string, byte> deviceStatuses, DtmMessages.CommunicationErrorData commError) =>
                {
                    foreach (KeyValuePair<string, byte[]> result in responses)
                    {
                        foreach (EddlVariableViewModelBase item in variableData.Values)
                        {
                            if (item.SymName == result.Key && result.Value != null)
                            {
                                // Each non-null reply is copied into a new array before being
                                // assigned and uploaded.
                                byte[] value = new byte[result.Value.Length];
                                Array.Copy(result.Value, 0, value, 0, result.Value.Length);
                                item.ItemValue = value;

                                item.Upload();
                            }
                        }
                    }
                    if (observeTimer != null)
                    {
                        try
                        {
                            // Re-arming here as one-shot restarts polling 15 seconds after this
                            // reply. After Dispose or FunctionClose, observeTimer is null or
                            // disposed, and the exception from Change is swallowed.
                            observeTimer.Change(15000, Timeout.Infinite);
                        }
                        catch(Exception)
                        {
                            //実行時タイマーがdisposeされた場合、
                            //disposeはしないのでこちらでキャッチします
                        }
                    }
                }, UseDragonX);
        }

        /// <summary>
        /// Performs the first read of all variables. Its callback also re-arms the timer, which
        /// starts polling if the first Observe found nothing to send.
        /// </summary>
        internal void InitData()
        {
            BackgroundWorker bwInitItemValue = new BackgroundWorker();
            bwInitItemValue.DoWork += new DoWorkEventHandler(bwGetItemValue);
            bwInitItemValue.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bwInitItemValue.RunWorkerAsync(commType.allValue);
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs when bwGetItemValue returns and marks the child items of MainWindow as
            // initialized.
            mainWindow.IsInitializedChildItem = true;
        }

        #endregion

        #region INotifyPropertyChangedのメンバー

        /// <summary>
        /// プロパティ値が変更された場合に発生します。
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only forwarded as the last argument of GetItemValue in bwGetItemValue.
        /// </summary>
        public bool UseDragonX
        {
            get; set;
        }

        #endregion

        #region プロパティ変更通知をトリガーするメソッド
        /// <summary>
        /// プロパティ値が変更された場合に発生します。
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void OnPropertyChanged(string propertyName)
        {
            //プロパティ値が変更された場合に発生します。
            PropertyChangedEventHandler d = this.PropertyChanged;
            // Copying the delegate into a local first avoids a null call if the last handler
            // unsubscribes between the check and the call.
            if (d != null)
            {
                d(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region IQualeNorViewModelBaseのメンバー
        /// <summary>
        /// リソースの解放を行います。
        /// </summary>
        public virtual void Dispose()
        {
            // A second call does nothing. Unlike FunctionClose, this keeps deviceDataModel.
            if (observeTimer != null)
            {
                observeTimer.Dispose();
                observeTimer = null;
            }
        }
        #endregion
    }
}
