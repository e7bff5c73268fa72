/*
 * Drives a device service screen: LoadAsm loads a model-specific library and builds its
 * Service2DataModel, and each read entry point stores one of four request lists in ReadParamArray
 * and starts a BackgroundWorker. The worker builds each request from the command bytes, fixed
 * request bytes and any variable parameters, and sends it through MainWindow. Replies reach
 * ResMethod, which matches them to entries in commDataList and decodes them into ParameterInfo
 * values and display strings. ButtonEnableStatus is lowered while work runs and drives
 * CreateMessageCommand's CanExecute; CopyToClipboard and SaveToCSV print every parameter as text.
 */
using System;
using System.Windows.Input;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using Welbetor.Dtm.QualeNor.Common;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure.DtmMessages;

namespace Welbetor.Dtm.QualeNor.Service
{
    /// <summary>
    /// ViewModel
    /// </summary>
    public class Service2ViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Entries that ResMethod searches to match each reply key; when null the worker returns
        /// without sending anything.
        /// </summary>
        private List<ICommunicationData> commDataList;
        /// <summary>
        /// Channel for every request; it must be set before any read starts, as the worker calls it
        /// directly.
        /// </summary>
        private IWpfEddlCommunicateFunction mainWindow;

        /// <summary>
        /// Model library loaded by LoadAsm.
        /// </summary>
        Assembly asm;
        /// <summary>
        /// Instance of the model's Service2DataModel, created with this view model as its
        /// constructor argument.
        /// </summary>
        object deviceDataModel;
        /// <summary>
        /// Replaced by PopulateParamList; ReadMemoryRead, SetOutputValueFormat and CreateTextData
        /// all look parameters up here.
        /// </summary>
        ParameterInfoList paramInfoList;
        /// <summary>
        /// The three memory-read parameters, looked up by ID each time ReadMemoryRead runs.
        /// </summary>
        ParameterInfo       pInfoAddr;
        ParameterInfo       pInfoLen;
        ParameterInfo       pInfoData;

        private string deviceName;
        private bool buttonEnableStatus;

        /// <summary>
        /// Request lists for the initial full read, the internal data read, the recover count read
        /// and the memory read; each holds CommunicationData items the worker iterates.
        /// </summary>
        ArrayList allParamData;
        ArrayList internalParamData;
        ArrayList recoverParamData;
        ArrayList memReadParamData;

        /// <summary>
        /// The list the next worker sends; bwGetItemValue reads this field when it runs, not when
        /// the worker is started.
        /// </summary>
        ArrayList readParamArray;

        /// <summary>
        /// Starts with empty request lists and a new ParameterInfoList; ReadParamArray stays null
        /// until a read is chosen.
        /// </summary>
        public Service2ViewModel()
        {
            this.commDataList = new List<ICommunicationData>();
            this.paramInfoList = new ParameterInfoList();
            this.allParamData = new ArrayList();
            this.internalParamData = new ArrayList();
            this.recoverParamData = new ArrayList();
            this.memReadParamData = new ArrayList();
        }

        public List<ICommunicationData> CommDataList
        {
            get { return commDataList; }
            set { this.commDataList = value; }
        }

        public IWpfEddlCommunicateFunction MainWindow
        {
            get { return mainWindow; }
            set { this.mainWindow = value; }
        }

        public ParameterInfoList ParamInfoList
        {
            get { return paramInfoList; }
            set { this.paramInfoList = value; }
        }

        public ParameterInfo PInfoAddr
        {
            get { return pInfoAddr; }
            set { this.pInfoAddr = value; }
        }

        public ParameterInfo PInfoLen
        {
            get { return pInfoLen; }
            set { this.pInfoLen = value; }
        }

        public ParameterInfo PInfoData
        {
            get { return pInfoData; }
            set { this.pInfoData = value; }
        }

        /// <summary>
        /// Setting one of these lists replaces it outright; ReadParamArray keeps the old list until
        /// a read entry point selects again.
        /// </summary>
        public ArrayList AllParamData
        {
            get { return allParamData; }
            set { allParamData = value; }
        }

        public ArrayList InternalParamData
        {
            get { return internalParamData; }
            set { internalParamData = value; }
        }

        public ArrayList RecoverParamData
        {
            get { return recoverParamData; }
            set { recoverParamData = value; }
        }

        public ArrayList MemReadParamData
        {
            get { return memReadParamData; }
            set { memReadParamData = value; }
        }

        public ArrayList ReadParamArray
        {
            get { return readParamArray; }
            set { readParamArray = value; }
        }

        public String DeviceName
        {
            get { return deviceName; }
            set { deviceName = value; }
        }

        public bool ButtonEnableStatus
        {
            get { return buttonEnableStatus; }
            // Invalidating makes WPF re-query CanExecute, so CreateMessageCommand follows this
            // flag each time it is set.
            set { buttonEnableStatus = value; CommandManager.InvalidateRequerySuggested();}
        }

        /// <summary>
        /// Replaces the list made in the constructor; later lookups and text output use whatever
        /// list is passed here.
        /// </summary>
        public void PopulateParamList(ParameterInfoList argInitialParamInfoList)
        {
            // Get parameter info list
            this.paramInfoList = argInitialParamInfoList;
        }

        #region Load device assembly
        /// <summary>
        /// Load DLL and create DeviceDataModel instance
        /// </summary>
        /// <returns></returns>
        public bool LoadAsm(String model)
        {
            // The device library is looked for under this folder next to the running assembly,
            // named after the model, e.g. model "X" gives
            // "...\Config\HART\Service\Welbetor.Dtm.QualeNor.Service.X.dll".
            string path = "Config\\HART\\Service";
            string assemblyLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
            string moduleName = System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name;
            // Removing the module file name from the full path leaves the folder, with its
            // trailing separator, that holds this assembly.
            string workingFldr = assemblyLocation.Replace(moduleName, string.Empty);

            string deviceModel = "Welbetor.Dtm.QualeNor.Service." + model;
            string fullName = workingFldr.Trim() + path + "\\" + deviceModel + ".dll";

            //Load DLL
            try
            {
                // Only a missing file returns false; any other load error propagates to the
                // caller.
                asm = Assembly.LoadFrom(fullName);
            }
            catch (FileNotFoundException)
            {
                return false;
            }

            // If the module or the Service2DataModel type is not found, the lines below throw
            // instead of returning false.
            Module module = asm.GetModule(deviceModel + ".dll");
            Type deviceModelType = module.GetType(deviceModel + ".Service2DataModel");
            // The data model receives a reference to this view model through its constructor.
            deviceDataModel = Activator.CreateInstance(deviceModelType, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public, null, new object[] { this }, null);
            // deviceName is set only after the instance exists; CreateTextData prints it in the
            // report title.
            deviceName = model;
            return true;
        }
        #endregion

        /// <summary>
        /// 初期読込
        /// </summary>
        public void InitReadParameters()
        {
            // Selecting a list and then starting the worker is the sequence every read entry point
            // follows.
            ReadParamArray = this.allParamData;
            GetVariableData();
        }

        /// <summary>
        /// 内部データ
        /// </summary>
        public void InternalDataRead()
        {
            ReadParamArray = this.internalParamData;
            GetVariableData();
        }

        /// <summary>
        /// リカバークリア
        /// </summary>
        public void RecoverCountClear()
        {
            // The 0xE2 command is sent with no request data and an empty reply handler before the
            // recover count read is queued; its reply is not awaited.
            ResetRecover();
            ReadParamArray = this.recoverParamData;
            GetVariableData();
        }

        /// <summary>
        /// メモリ値読込
        /// </summary>
        /// <param name="address"></param>
        /// <param name="length"></param>
        public void ReadMemoryRead(string address, string length)
        {
            // Looked up on every call, so the fields point to entries of the current parameter
            // list.
            pInfoAddr = paramInfoList.GetItemByID("read_memory_addr");
            pInfoLen  = paramInfoList.GetItemByID("read_memory_len");
            
            // invalid data
            if ((pInfoAddr.Status & TStatusType.PS_INVALID) != 0)
            {
                // A parameter flagged PS_INVALID stops the read with no message.
                return;
            }

            if ((pInfoLen.Status & TStatusType.PS_INVALID) != 0)
            {
                return;
            }

            // The address text is hex, so "00001A" becomes 26; text that is not hex throws and is
            // caught below.
            try
            {
                //Set value
                pInfoAddr.EditValue = Convert.ToInt32(address, 16);
                // The length must parse as a byte; "300" throws here and is caught below.
                pInfoLen.EditValue = byte.Parse(length);

                //Length
                int len = int.Parse(length);
                // Only 1 to 4 bytes pass, the widths SetOutputValueFormat can show; "0" or "5"
                // return here with EditValue already set but Value unchanged.
                if (len < 1 || 4 < len)
                {
                    return;
                }
            }
            catch (Exception)
            {
                //not hex or not byte type
                return;
            }

            // Values are committed only after every check passes; SetOutputValueFormat later reads
            // read_memory_len's Value to size the data field.
            pInfoAddr.Value = pInfoAddr.EditValue;
            pInfoLen.Value = pInfoLen.EditValue;

            pInfoData = paramInfoList.GetItemByID("read_memory_data");
            // The data parameter's EditValue is reset to 0 before the read is sent.
            pInfoData.EditValue = 0;

            ReadParamArray = this.memReadParamData;
            GetVariableData();
        }

        /// <summary>
        /// クリップボードにコピー
        /// </summary>
        public void CopyToClipboard()
        {
            // A null list from PopulateParamList means no output at all.
            if (paramInfoList == null)
            {
                return;
            }

            // Buttons stay disabled while the text is built and placed on the clipboard.
            this.ButtonEnableStatus = false;
            IDataObject data = new DataObject();
            String printStr = String.Empty;

            CreateTextData(ref printStr);

            try
            {
                // autoConvert true lets other formats be derived from the text; SetDataObject with
                // copy true keeps the data on the clipboard after the application exits.
                data.SetData(DataFormats.Text, printStr, true);

                // Set the Clipboad data object to the clipboard
                System.Windows.Clipboard.SetDataObject(data, true);
            }
            catch(Exception)
            {
            }
            // Clipboard exceptions are caught above, so they cannot leave the buttons disabled.
            this.ButtonEnableStatus = true;
        }

        /// <summary>
        /// ログファイルをCSVで保存
        /// </summary>
        public void SaveToCSV()
        {
            if (paramInfoList == null)
            {
                return;
            }

            this.ButtonEnableStatus = false;
            String printStr = String.Empty;
            // Same text as the clipboard copy; FileWriter decides where it is written.
            CreateTextData(ref printStr);

            FileWriter writeFileObj = new FileWriter();

            //CSVファイルにログを保存
            writeFileObj.SaveToCSVFile(printStr);

            this.ButtonEnableStatus = true;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void FunctionClose()
        {
        }

        #region バックグラウンドWorker(非同期)
        /// <summary>
        /// バックグラウンドのワーカーにより非同期で変数（パラメータ）値を取得する
        /// </summary>
        void GetVariableData()
        {
            // A new worker is created per call with only a DoWork handler; nothing runs on
            // completion, and the buttons are re-enabled by the reply callback.
            var bw = new BackgroundWorker();
            // define the event handlers
            bw.DoWork += new DoWorkEventHandler(bwGetItemValue);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// バックグラウンドワーカーが非同期で実行する変数（パラメータ）値取得処理
        /// </summary>
        /// <PARAM name="sender"></PARAM>
        /// <PARAM name="e"></PARAM>
        void bwGetItemValue(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread and returns silently if there is no match list or no
            // selected request list.
            if (this.commDataList == null)
            {
                return;
            }
            
            if (this.ReadParamArray == null)
            {
                return;
            }

            // Buttons are disabled before sending; the callback below sets the flag back to true.
            this.ButtonEnableStatus = false;
            // Captured by the callback, so every reply of this run adds to the same counter.
            int resCounter = 0;

            // 受信時のコールバック
            Action<Dictionary<byte[], byte[]>, CommunicationErrorData> resMethod = delegate(Dictionary<byte[], byte[]> response, CommunicationErrorData commError)
            {
                // Each reply adds the number of its dictionary entries, whether or not they
                // matched.
                resCounter += this.ResMethod(response);

                if (this.ReadParamArray.Count == resCounter)
                {
                    this.ButtonEnableStatus = true;
                }
                this.ButtonEnableStatus = true;
            };

            // リクエストデータの作成とECS通信
            foreach (CommunicationData commData in this.ReadParamArray)
            {
                // リクエストデータの作成
                int offset = 0;
                // Starts from the entry's fixed request bytes; variable parameters are copied in
                // at consecutive offsets.
                byte[] buffer = commData.RequestData;

                // リクエストデータのうちの可変長なデータ
                if (commData.RequestPaket != null)
                {
                    foreach (ParameterInfo parInfo in commData.RequestPaket)
                    {
                        DTMDataConverter.CopyToByteArray(ref buffer, parInfo, offset);
                        // With parameters of 3 and 1 bytes, they are placed at offsets 0 and 3.
                        offset += parInfo.ByteLength;
                    }
                }

                // The comparer is supplied because byte arrays in a HashSet otherwise compare by
                // reference; each set holds one request.
                HashSet<byte[]> setPrimaryCommand = new HashSet<byte[]>(new ByteEqualityComparer());
                byte[] bytesCmd = BitConverter.GetBytes(commData.Cmd); //４バイト
                // The key is the command bytes followed by the request bytes; ResMethod rebuilds
                // the same layout to match replies.
                byte[] combinedPrimaryCmdWithBuffer = bytesCmd.Concat(buffer).ToArray();
                setPrimaryCommand.Add(combinedPrimaryCmdWithBuffer);

                // All requests in this loop share this one callback and its counter.
                this.MainWindow.CommunicationDevice(setPrimaryCommand, resMethod);
            }
        }

        /// <summary>
        /// 受信データを画面表示用のデータに変換し、処理した応答数を返す
        /// </summary>
        /// <param name="response">受信データ</param>
        /// <returns>処理した応答数</returns>
        private int ResMethod(Dictionary<byte[], byte[]> response)
        {
            // Every dictionary entry is counted, so the result is the number of replies handled
            // even when a key matches no entry.
            int count = 0;
            foreach( KeyValuePair<byte[] ,byte[]> pair in response)
            {
                foreach (ICommunicationData commData in this.commDataList)
                {
                    byte[] bytesCmd = BitConverter.GetBytes(commData.Cmd); //４バイト
                    // Built with the same layout as the request key made in bwGetItemValue.
                    byte[] combined = bytesCmd.Concat(commData.RequestData).ToArray();
                    if (pair.Key.SequenceEqual(combined) == true)
                    {
                        // 画面表示用のデータに変換
                        commData.ReplyData = pair.Value;
                        this.ConvertDisplayData(commData);
                        // Only the first matching entry is updated, so a duplicate command and
                        // request pair decodes once.
                        break;
                    }
                }
                count++;
            }
            return count;
        }
        #endregion

        /// <summary>
        /// リカバークリア
        /// </summary>
        private void ResetRecover()
        {
            // リクエストデータの作成とECS通信
            this.MainWindow.CommunicationDevice(0xe2, null, delegate(byte[] response, byte responseCode, byte deviceStatus, CommunicationErrorData commError)
            {
            });
        }

        /// <summary>
        /// 表示のためのパラメータに一括読み込みを行う
        /// </summary>
        private void ReadParameters(ArrayList paramArray)
        {
            // Same send sequence as bwGetItemValue, but for a list passed in and on the calling
            // thread.
            if (this.commDataList == null)
            {
                return;
            }

            if (paramArray == null)
            {
                return;
            }

            this.ButtonEnableStatus = false;
            int resCounter = 0;

            // 受信時のコールバック
            Action<Dictionary<byte[], byte[]>, CommunicationErrorData> resMethod = delegate(Dictionary<byte[], byte[]> response, CommunicationErrorData commError)
            {
                resCounter += this.ResMethod(response);

                if (paramArray.Count == resCounter)
                {
                    this.ButtonEnableStatus = true;
                }
                this.ButtonEnableStatus = true;
            };

            // リクエストデータの作成とECS通信
            foreach (CommunicationData commData in paramArray)
            {
                // リクエストデータの作成
                int offset = 0;
                byte[] buffer = commData.RequestData;

                // リクエストデータのうちの可変長なデータ
                if (commData.RequestPaket != null)
                {
                    foreach (ParameterInfo parInfo in commData.RequestPaket)
                    {
                        DTMDataConverter.CopyToByteArray(ref buffer, parInfo, offset);
                        offset += parInfo.ByteLength;
                    }
                }
                HashSet<byte[]> setPrimaryCommand = new HashSet<byte[]>(new ByteEqualityComparer());
                byte[] bytesCmd = BitConverter.GetBytes(commData.Cmd); //４バイト
                byte[] combinedPrimaryCmdWithBuffer = bytesCmd.Concat(buffer).ToArray();
                setPrimaryCommand.Add(combinedPrimaryCmdWithBuffer);

                this.MainWindow.CommunicationDevice(setPrimaryCommand, resMethod);
            }
        }

        /// <summary>
        /// レスポンスデータから表示用表現のパラメータ情報を生成する
        /// </summary>
        private void ConvertDisplayData(ICommunicationData commData)
        {
            if (commData.ReplyData == null)
            {
                return;
            }

            int dataLen = 0;
            // The buffer size is the sum of the reply parameter lengths; lengths 3 and 4 give a
            // 7-byte buffer.
            foreach (ParameterInfo p in commData.ReplyPaket)
            {
                // A length of zero or less throws, so decoding stops before any value is copied.
                if (p.ByteLength > 0)
                {
                    dataLen += p.ByteLength;
                }

                else
                {
                    throw new ArgumentException("Negative parameter byte length :" + p.NameID);
                }
            }

            byte[] data = new byte[dataLen];

            // The first two reply bytes are dropped, and reply bytes beyond the buffer length are
            // ignored.
            TrimForResponseData(ref data, commData.ReplyData);

            // Parameters are read back to back: with lengths 3 and 4 the second starts at offset
            // 3.
            int offset = 0;
            foreach (ParameterInfo parInfo in commData.ReplyPaket)
            {
                DTMDataConverter.CopyToParInfo(data, parInfo, offset);
                // Copied to a local because a foreach iteration variable cannot be passed by ref.
                ParameterInfo pam = parInfo;
                this.SetOutputValueFormat(ref pam);
                offset += parInfo.ByteLength;
            }
        }

        /// <summary>
        /// 通信データ->パラメータ変換 先頭2Byte削除（デバイスステータスとレスポンスコード）
        /// </summary>
        /// <param name="byteArray"></param>
        /// <param name="responseData"></param>
        private void TrimForResponseData(ref byte[] byteArray, byte[] responseData)
        {
            // The shorter side bounds the copy: a 5-byte reply into a 7-byte buffer fills bytes 0
            // to 2 from reply bytes 2 to 4 and leaves the rest zero; a reply under 3 bytes copies
            // nothing.
            for (int i = 0; i < responseData.Length - 2 && i < byteArray.Length; i++)
            {
                byteArray[i] = responseData[i + 2];
            }
        }

        /// <summary>
        /// 表示単位に合わせてパラメータ情報を更新
        /// </summary>
        private void SetOutputValueFormat(ref ParameterInfo pInfo)
        {
            // Null is ignored; otherwise DisplayValue is always overwritten, with "not found" for
            // types that have no format here.
            if (pInfo == null )
            {
                return;
            }
            string strBuf = String.Empty;
            if ( pInfo.NameID == "read_memory_addr" )
            {
                // Six zero-padded hex digits: 26 shows as 00001A.
                strBuf = string.Format("{0:X6}", pInfo.Value);
            }
            else if (pInfo.NameID == "read_memory_data")
            {
                // Uses the length ReadMemoryRead committed, so that Value must be set before this
                // reply is decoded.
                ParameterInfo pInfoLen = ParamInfoList.GetItemByID("read_memory_len");
                UInt32 uiValue = 0;
                switch ((byte)pInfoLen.Value)
                {
                    // The data sits left-aligned in 32 bits, so for 1 to 3 bytes the top bytes are
                    // shifted down: 0x12345678 with length 2 gives 0x1234.
                    case 1:
                        uiValue = ((UInt32)pInfo.Value & 0xFF000000) >> 24;
                        break;
                    case 2:
                        uiValue = ((UInt32)pInfo.Value & 0xFFFF0000) >> 16;
                        break;
                    case 3:
                        uiValue = ((uint)(pInfo.Value) & 0xFFFFFF00) >> 8;
                        break;
                    // Length 4, or any other value, shows all 32 bits.
                    default:
                        uiValue = (UInt32)(pInfo.Value);
                        break;
                }

                // The digit count is twice the byte count: length 2 prints 0x1234 as 1234, and
                // length 1 prints 0x12 as 12.
                strBuf = string.Format("{0:X" + ((byte)pInfoLen.Value * 2) +"}", uiValue);
            }
            else
            {
                switch (pInfo.Type)
                {
                    case TValueType.VALTYPE_DATE:
                        DTMDataConverter.DateDisplayValue((UInt32)pInfo.Value, ref strBuf);
                        break;
                    case TValueType.VALTYPE_PACKEDASCII:
                        strBuf = pInfo.Value.ToString().Trim();
                        break;
                    case TValueType.VALTYPE_SINGLE:
                        // DisplayFormat is spliced after the placeholder index, so ":F2" gives
                        // {0:F2}; an empty format falls back to Float2String.
                        if (pInfo.DisplayFormat != "")
                        {
                            strBuf = string.Format("{0" + pInfo.DisplayFormat + "}", pInfo.Value);
                        }
                        else
                        {
                            strBuf = DTMDataConverter.Float2String((float)pInfo.Value);
                        }
                        break;
                    case TValueType.VALTYPE_BYTE:
                        strBuf = pInfo.Value.ToString();
                        break;
                    case TValueType.VALTYPE_DOUBLE:
                    // Double, string and any unlisted type all show "not found".
                    case TValueType.VALTYPE_STRING:
                    default:
                        strBuf = "not found";
                        break;
                }
            }
            pInfo.DisplayValue = strBuf;
        }

        /// <summary>
        /// 表示情報のログファイル、クリップボードコピー用のString型データを作成する。
        /// </summary>
        /// <param name="printStr">String型データ</param>
        private void CreateTextData(ref String printStr)
        {
            // Month and day are zero-padded to two digits; year, hour, minute and second are not
            // padded, so five minutes prints as 5.
            printStr += String.Format(deviceName + " - Diagnosis Information  {0:00}/{1:00}/{2:d} {3:d}:{4:d}:{5:d}", 
                                        DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Year, 
                                        DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            printStr += String.Format("{0}{0}", Environment.NewLine);


            //全パラメータ表示
            ParameterInfo pInfo;
            // Section headings are tied to fixed indexes (0, 17, 31, 32, 35), so reordering the
            // parameter list moves them.
            for (int i = 0; i < paramInfoList.Size; i++)
            {
                pInfo = paramInfoList[i];
                // A null entry skips both its own line and any heading at its index.
                if( pInfo != null )
                {
                    if (i == 0)
                    {
                        printStr += String.Format("{0}************************************************************************{0}", Environment.NewLine);
                        //Device Information
                        printStr += String.Format("General Data",Environment.NewLine);
                        printStr += String.Format("{0}************************************************************************{0}", Environment.NewLine);
                        printStr += String.Format("{0}------------ Detailed Device Information -------------------------------{0}", Environment.NewLine);
                        
                    }

                    if (i == 17)
                    {
                        printStr += String.Format("{0}------------ Internal Data ---------------------------------------------{0}", Environment.NewLine);
                    }

                    if (i == 31)
                    {
                        printStr += String.Format("{0}------------ Auto Recover Count ----------------------------------------{0}", Environment.NewLine);
                    }

                    if (i == 32)
                    {
                        printStr += String.Format("{0}------------ Read Memory -----------------------------------------------{0}", Environment.NewLine);
                    }

                    if (i == 35)
                    {
                        printStr += String.Format("{0}************************************************************************{0}", Environment.NewLine);
                        //Flow
                        printStr += String.Format("Flow Data", Environment.NewLine);

                        printStr += String.Format("{0}************************************************************************{0}", Environment.NewLine);
                        printStr += String.Format("{0}------------ Flow ------------------------------------------------------{0}", Environment.NewLine);
                    }

                    // Each line is the label left-aligned in 15 characters, a tab, a comma and the
                    // display value, ending in CRLF.
                    printStr += String.Format("{0,-15:s}\t, {1:s}\r\n", pInfo.Label, pInfo.DisplayValue);
                }
            }

        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised only through OnPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private Methods

        private void OnPropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Commands


        private ICommand _createMessageCommand;
        /// <summary>
        /// Gets the CreateMessageCommand command.
        /// </summary>
        public ICommand CreateMessageCommand
        {
            // Created once on first access; CanExecute returns ButtonEnableStatus and is
            // re-queried whenever that property is set.
            get { return _createMessageCommand ?? (_createMessageCommand = new DelegateCommand(() => { }, () => ButtonEnableStatus)); }
        }

        #endregion
    }
}
