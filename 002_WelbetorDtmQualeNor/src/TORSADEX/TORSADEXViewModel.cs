/*
 * Drives a device diagnostic-configuration screen. LoadAsm loads a device-specific assembly from
 * disk and creates its data model, whose VariableList and SensitivityList properties are then read
 * by reflection. InitData reads every listed variable through the communication window on a
 * BackgroundWorker, writes each reply into the variable view models, and runs RefreshData, which
 * rebuilds VariableData through LoadData and matches it against the sensitivity threshold tables.
 * When that finishes, a 30-second DispatcherTimer rereads only dynamic, unedited variables along
 * the same path. LoadAsm must succeed before LoadData runs, and MainWindow must be set before
 * InitData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Fdt.Dtm.Infrastructure;
using Frm = System.Windows.Forms;
using System.Reflection;
using System.IO;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure.DtmMessages;

namespace Welbetor.Dtm.QualeNor.TORSADEX
{
    /// <summary>
    /// Of the IEddlBaseItem members, only DownloadItem does work here; the single-item members
    /// throw NotSupportedException.
    /// </summary>
    public class TORSADEXViewModel : INotifyPropertyChanged, IQualeNorViewModelBase, IEddlBaseItem, IDisposable
    {
        /// <summary>
        /// InitData passes allValue as the argument of the first read worker, and
        /// bwGetItemValue_DoWork casts it back.
        /// </summary>
        private enum commType {
            allValue,
            dynamicValue,
            staticValue
        }

        /// <summary>
        /// PropertyChangedイベントハンドラ
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Keyed by the data model's VariableList keys, which is why fixed keys such as "model" and
        /// "device_type" can be looked up. LoadData replaces the entries, except those that still
        /// hold user input.
        /// </summary>
        private Dictionary<string, EddlVariableViewModelBase> variableData;
        /// <summary>
        /// Default captions. LoadData replaces all nineteen of them when device_type displays
        /// "14165".
        /// </summary>
        private string fSPhLabel = "fSPh:";
        private string fSPlLabel = "fSPl:";
        private string ratfSPhLabel = "Ratio fSPh:";
        private string ratfSPlLabel = "Ratio fSPl:";
        private string reffSPhLabel = "Ref fSPh:";
        private string reffSPlLabel = "Ref fSPl:";
        private string hsBlockLabel = "High Side Blocking";
        private string lsBlockLabel = "Low Side Blocking";
        private string lfhsLabel = "Large Fluctuation of High Side";
        private string lflsLabel = "Large Fluctuation of Low Side";
        private string digrngLabel = "Outside Diagnosis Range";
        private string invReffSPhLabel = "Invalid Ref fSPh";
        private string invReffSPlLabel = "Invalid Ref fSPl";
        private string limhMinLabel = "Lim fSPhmin:";
        private string limlMinLabel = "Lim fSPlmin:";
        private string limhMaxLabel = "Lim fSPhmax:";
        private string limlMaxLabel = "Lim fSPlmax:";
        private string relatedHSAlm = "Related to high side alarm";
        private string relatedLSAlm = "Related to low side alarm";

        public string Model { get; set; }

        private IWpfEddlCommunicateFunction mainWindow;
        private Assembly asm;
        /// <summary>
        /// Created by LoadAsm. LoadVariableList reads its VariableList and SensitivityList
        /// properties by name, so no compile-time type is needed.
        /// </summary>
        private object deviceDataModel;
        /// <summary>
        /// In each pair, index 0 holds the valid image and index 1 the invalid image; the
        /// constructor loads both.
        /// </summary>
        private ImageSource[] ref_blkfImage = new ImageSource[2];
        private ImageSource[] ref_fdpImage = new ImageSource[2];
        private ImageSource[] ref_fsphImage = new ImageSource[2];
        private ImageSource[] ref_fsplImage = new ImageSource[2];
        private List<SensitivityItem> sensitivityItems = new List<SensitivityItem>();
        private int sensitivityComboBoxIndex;
        private double scaleSliderValue = 1.0;
        private bool sensitivityStateImageVisibility;
        /// <summary>
        /// Both read paths pass GetItemValue a last argument that is true whenever the window's
        /// FunctionId differs from this value.
        /// </summary>
        private readonly int OnlineParameterFunctionId = 1;
        private int beforeItemIndex;
        /// <summary>
        /// Filled from the data model's SensitivityList. LoadTable picks one entry by model group
        /// and level, and each entry maps a VariableData key to its preset value.
        /// </summary>
        private List<Dictionary<string, float>> thresholdList;
        /// <summary>
        /// Only RefreshDataCompleted starts this timer. InitData sets its interval and Tick
        /// handler, and Dispose stops it and sets it to null.
        /// </summary>
        private DispatcherTimer periodicUpdateTimer = new DispatcherTimer();
        private Visibility loadingBrushVisibility;
        private bool diagPrameterEnableState;


        public Dictionary<string, EddlVariableViewModelBase> VariableData{
            get { return variableData; }
            set {
                variableData = value;
                OnPropertyChanged("VariableData");
            }
        }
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
        public ImageSource[] Ref_blkfImage {
            get {
                return ref_blkfImage;
            }
            private set {
                ref_blkfImage = value;
            }
        }
        public ImageSource[] Ref_fdpImage {
            get {
                return ref_fdpImage;
            }
            private set {
                ref_fdpImage = value;
            }
        }
        public ImageSource[] Ref_fsphImage {
            get {
                return ref_fsphImage;
            }
            private set {
                ref_fsphImage = value;
            }
        }
        public ImageSource[] Ref_fsplImage {
            get {
                return ref_fsplImage;
            }
            private set {
                ref_fsplImage = value;
            }
        }
        public List<SensitivityItem> SensitivityItems {
            get {
                return sensitivityItems;
            }
            set {
                sensitivityItems = value;
            }
        }
        /// <summary>
        /// Index 0 means Custom, which has no table, and 1 to 3 select presets in SensitivityItems
        /// order. CheckThresholdTable assigns this after every refresh.
        /// </summary>
        public int SensitivityComboBoxIndex {
            get { return sensitivityComboBoxIndex; }
            set { 
                sensitivityComboBoxIndex = value;
                OnPropertyChanged("SensitivityComboBoxIndex");
            }
        }
        public double ScaleSliderValue {
            get { return scaleSliderValue; }
            set {
                scaleSliderValue = value;
                OnPropertyChanged("ScaleSliderValue");
            }
        }
        public bool SensitivityStateImageVisibility {
            get { return sensitivityStateImageVisibility; }
            set {
                sensitivityStateImageVisibility = value;
                OnPropertyChanged("SensitivityStateImageVisibility");
            }
        }
        public int BeforeItemIndex {
            get { return beforeItemIndex; }
            set { beforeItemIndex = value; }
        }
        public Visibility LoadingBrushVisibility {
            get { return loadingBrushVisibility; }
            set { 
                loadingBrushVisibility = value;
                OnPropertyChanged("LoadingBrushVisibility");
            }
        }
        public bool DiagPrameterEnableState {
            get { return diagPrameterEnableState; }
            set {
                diagPrameterEnableState = value;
                OnPropertyChanged("DiagPrameterEnableState");
            }
        }

        public string FSPHLabel {
            get { return fSPhLabel; }
            set {
                fSPhLabel = value;
                OnPropertyChanged("FSPHLabel");
            }
        }
        public string FSPLLabel {
            get { return fSPlLabel; }
            set {
                fSPlLabel = value;
                OnPropertyChanged("FSPLLabel");
            }
        }
        public string RATFSPHLabel {
            get { return ratfSPhLabel; }
            set {
                ratfSPhLabel = value;
                OnPropertyChanged("RATFSPHLabel");
            }
        }
        public string RATFSPLLabel {
            get { return ratfSPlLabel; }
            set {
                ratfSPlLabel = value;
                OnPropertyChanged("RATFSPLLabel");
            }
        }
        public string REFFSPHLabel {
            get { return reffSPhLabel; }
            set {
                reffSPhLabel = value;
                OnPropertyChanged("REFFSPHLabel");
            }
        }
        public string REFFSPLLabel {
            get { return reffSPlLabel; }
            set {
                reffSPlLabel = value;
                OnPropertyChanged("REFFSPLLabel");
            }
        }
        public string HSBlockLabel {
            get { return hsBlockLabel; }
            set {
                hsBlockLabel = value;
                OnPropertyChanged("HSBlockLabel");
            }
        }
        public string LSBlockLabel {
            get { return lsBlockLabel; }
            set {
                lsBlockLabel = value;
                OnPropertyChanged("LSBlockLabel");
            }
        }
        public string LFHSLabel {
            get { return lfhsLabel; }
            set {
                lfhsLabel = value;
                OnPropertyChanged("LFHSLabel");
            }
        }
        public string LFLSLabel {
            get { return lflsLabel; }
            set {
                lflsLabel = value;
                OnPropertyChanged("LFLSLabel");
            }
        }
        public string DigRngLabel {
            get { return digrngLabel; }
            set {
                digrngLabel = value;
                OnPropertyChanged("DigRngLabel");
            }
        }
        public string INVREFFSPHLabel {
            get { return invReffSPhLabel; }
            set {
                invReffSPhLabel = value;
                OnPropertyChanged("INVREFFSPHLabel");
            }
        }
        public string INVREFFSPLLabel {
            get { return invReffSPlLabel; }
            set {
                invReffSPlLabel = value;
                OnPropertyChanged("INVREFFSPLLabel");
            }
        }
        public string LIMHMINLabel {
            get { return limhMinLabel; }
            set {
                limhMinLabel = value;
                OnPropertyChanged("LIMHMINLabel");
            }
        }
        public string LIMLMINLabel {
            get { return limlMinLabel; }
            set {
                limlMinLabel = value;
                OnPropertyChanged("LIMLMINLabel");
            }
        }
        public string LIMHMAXLabel {
            get { return limhMaxLabel; }
            set {
                limhMaxLabel = value;
                OnPropertyChanged("LIMHMAXLabel");
            }
        }
        public string LIMLMAXLabel {
            get { return limlMaxLabel; }
            set {
                limlMaxLabel = value;
                OnPropertyChanged("LIMLMAXLabel");
            }
        }
        public string RELATEDHSALM {
            get { return relatedHSAlm; }
            set {
                relatedHSAlm = value;
                OnPropertyChanged("RELATEDHSALM");
            }
        }
        public string RELATEDLSALM {
            get { return relatedLSAlm; }
            set {
                relatedLSAlm = value;
                OnPropertyChanged("RELATEDLSALM");
            }
        }
        /// <summary>
        /// The sensitivity entries are added in level order, so an entry's position in the list
        /// equals the level number that LoadTable expects.
        /// </summary>
        public TORSADEXViewModel()
        {
            variableData = new Dictionary<string, EddlVariableViewModelBase>();
            ref_blkfImage[0] = new BitmapImage(new Uri("../Image/Diag_conf_valid_blkf.png", UriKind.Relative));
            ref_blkfImage[1] = new BitmapImage(new Uri("../Image/Diag_conf_invalid_blkf.png", UriKind.Relative));
            ref_fdpImage[0] = new BitmapImage(new Uri("../Image/Diag_conf_valid_fdp.png", UriKind.Relative));
            ref_fdpImage[1] = new BitmapImage(new Uri("../Image/Diag_conf_invalid_fdp.png", UriKind.Relative));
            ref_fsphImage[0] = new BitmapImage(new Uri("../Image/Diag_conf_valid_fsph.png", UriKind.Relative));
            ref_fsphImage[1] = new BitmapImage(new Uri("../Image/Diag_conf_invalid_fsph.png", UriKind.Relative));
            ref_fsplImage[0] = new BitmapImage(new Uri("../Image/Diag_conf_valid_fspl.png", UriKind.Relative));
            ref_fsplImage[1] = new BitmapImage(new Uri("../Image/Diag_conf_invalid_fspl.png", UriKind.Relative));
            sensitivityItems.Add(new SensitivityItem("Custom", 0));
            sensitivityItems.Add(new SensitivityItem("High", 1));
            sensitivityItems.Add(new SensitivityItem("Midium", 2));
            sensitivityItems.Add(new SensitivityItem("Low", 3));
        }

        /// <summary>
        /// Builds the path from this assembly's directory and parses deviceType as hexadecimal. For
        /// example, deviceType "1a" with deviceRev "03" gives shortDevName 26, formatted "001a", so
        /// the file loaded is &lt;dir&gt;Config\HART\000037\001a\Welbetor.Dtm.QualeNor._001a03.dll.
        /// Only a missing file returns false; a non-hex deviceType or a module or type that is not
        /// found throws instead.
        /// </summary>
        public bool LoadAsm(string model, string deviceType, string deviceRev)
        {
            string HART = "Config\\HART\\000037";
            uint shortDevName = Convert.ToUInt32(deviceType, 16);
            string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            string moduleName = System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name;
            // Removing the module file name from the full location leaves the directory with its
            // trailing separator, and the relative config path is appended to that.
            string rootDir = path.Replace(moduleName, "");
            string dllName = "Welbetor.Dtm.QualeNor._" + shortDevName.ToString("x4") + deviceRev;
            string asmPath = rootDir.Trim() + HART + "\\" + shortDevName.ToString("x4") + "\\" + dllName + ".dll";
            try
            {
                asm = Assembly.LoadFrom(asmPath);
            }
            catch (FileNotFoundException)
            {
                return false;
            }

            Module mod = asm.GetModule(dllName + ".dll");
            // The data model type must be named "<dllName>.TORSADEX.TORSADEXDataModel" and have a
            // parameterless constructor.
            Type devDataModelType = mod.GetType(dllName + ".TORSADEX.TORSADEXDataModel");
            deviceDataModel = Activator.CreateInstance(devDataModelType);
            return true;
        }

        /// <summary>
        /// デバイスからUiData取得
        /// </summary>
        /// <returns></returns>
        public bool LoadData()
        {
            Dictionary<string, string> dictVariableList;
            object varlist;
            // VariableList maps a local key to an EDDL symbol name. The symbol names are sent to
            // the device, and the keys index variableData.
            if (!LoadVariableList(out varlist, "VariableList")) {
                return false;
            }
            dictVariableList = varlist as Dictionary<string, string>;

            // mainWindow がない場合はキャンセル
            if (mainWindow == null) return false;

            // デバイスからデータ取得
            List<IItemBaseInformation> itemBaseInformationList;
            // Requests information for all symbols in one call. The returned list is matched back
            // to keys by sym_name.
            mainWindow.ReadEddlItemInformation(dictVariableList.Values.ToArray(), out itemBaseInformationList);

            // UiDataに格納
            foreach (IItemBaseInformation itemInfo in itemBaseInformationList)
            {
                // The inner loop runs over every key, so a symbol listed under two keys produces
                // an entry for each.
                foreach (KeyValuePair<string, string> kvp in dictVariableList)
                {
                    if (itemInfo.sym_name == kvp.Value)
                    {
                        // A fresh view model is built on every call. Whether it replaces the
                        // existing entry depends on that entry's InputDataStatus, checked below.
                        ClassFactoryEddlViewModel factory = new ClassFactoryEddlViewModel();
                        IEddlBaseItem item = factory.CreateInstance(itemInfo);
                        // The communication window is also the view handed to each item's Create,
                        // so the cast requires it to be a ContentControl.
                        ContentControl view = (ContentControl)mainWindow;
                        item.Create(ref mainWindow, ref view);
                        bool isKeyExist = variableData.ContainsKey(kvp.Key);
                        bool isUpload = true;
                        if (isKeyExist) {
                            // None means no pending input: the new item takes over the old
                            // ItemValue, which the read callbacks keep current, and is then
                            // uploaded. Any other status keeps the old object and skips Upload, so
                            // the pending value survives the reload.
                            isUpload = variableData[kvp.Key].InputDataStatus == inputDataStates.None;
                            if (isUpload) {
                                ((EddlVariableViewModelBase)item).ItemValue = variableData[kvp.Key].ItemValue;
                            }
                            else {
                                //Downloaded or Entered
                                item = variableData[kvp.Key];
                            }
                        }
                        if (isUpload) {
                            item.Upload();
                        }
                        // For a key seen for the first time, isUpload stays true, so the new item
                        // is uploaded and then added.
                        variableData[kvp.Key] = item as EddlVariableViewModelBase;
                    }
                }
            }

            // When device_type displays "14165", the captions switch from high/low side names to
            // pressure 1/2 names. No other value restores the defaults, so the switched captions
            // stay for the life of this object.
            if (VariableData.ContainsKey("device_type"))
            {
                EddlVariableViewModelBase deviceVariable = VariableData["device_type"];
                string deviceType = deviceVariable.DisplayValue;
                if (deviceType == "14165") {
                    FSPHLabel = "fP1:";
                    FSPLLabel = "fP2:";
                    RATFSPHLabel = "Ratio fP1:";
                    RATFSPLLabel = "Ratio fP2:";
                    REFFSPHLabel = "Ref fP1:";
                    REFFSPLLabel = "Ref fP2:";
                    HSBlockLabel = "Pres 1 Side Blocking";
                    LSBlockLabel = "Pres 2 Side Blocking";
                    LFHSLabel = "Large Fluct Pres 1";
                    LFLSLabel = "Large Fluct Pres 2";
                    DigRngLabel = "TORSADEX over Range";
                    INVREFFSPHLabel = "Invalid Ref fP1";
                    INVREFFSPLLabel = "Invalid Ref fP2";
                    LIMHMINLabel = "Lim fP1min:";
                    LIMLMINLabel = "Lim fP2min:";
                    LIMHMAXLabel = "Lim fP1max:";
                    LIMLMAXLabel = "Lim fP2max:";
                    RELATEDHSALM = "Related to Pres 1 side alarm";
                    RELATEDLSALM = "Related to Pres 2 side alarm";
                }
            }
            

            // NotifyPropertyChanged
            OnPropertyChanged("VariableData");

            // Sensitivity取得
            varlist = null;
            // This read comes after VariableData has been notified, so a null SensitivityList
            // makes LoadData return false even though the variables were already updated.
            if (!LoadVariableList(out varlist, "SensitivityList")) {
                return false;
            }
            thresholdList = varlist as List<Dictionary<string, float>>;

            return true;
        }

        /// <summary>
        /// Reads a public instance property of the device data model by name and returns false when
        /// its value is null. If the property does not exist, GetProperty returns null and the
        /// GetValue call throws.
        /// </summary>
        private bool LoadVariableList(out object varlist, string property) {
            Type devDataModelType = deviceDataModel.GetType();
            PropertyInfo propertyInfo = devDataModelType.GetProperty(property);
            object obj = propertyInfo.GetValue(deviceDataModel, null);
            varlist = obj;
            if (varlist == null) {
                return false;
            }
            return true;
        }

        public void InitData()
        {
            // Shows the loading overlay. RefreshDataCompleted hides it once the first full read
            // has been processed.
            LoadingBrushVisibility = Visibility.Visible;
            // A download calls this again while the timer runs; it is paused until
            // RefreshDataCompleted, so no tick reads the data while LoadData runs.
            periodicUpdateTimer.Stop();
            BackgroundWorker bwGetItemValue = new BackgroundWorker();
            bwGetItemValue.DoWork += bwGetItemValue_DoWork;
            bwGetItemValue.RunWorkerAsync(commType.allValue);

            // The timer is configured here but only starts from RefreshDataCompleted, after the
            // first full read has been loaded.
            periodicUpdateTimer.Interval = new TimeSpan(0, 0, 30);
            periodicUpdateTimer.Tick += bwGetItemValueDynamic_DoWork;
        }

        /// <summary>
        /// 本体値取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwGetItemValue_DoWork(object sender, DoWorkEventArgs e)
        {
            commType type = (commType)e.Argument;
            if (variableData == null) return;
            List<string> symNames = new List<string>();
            // Collects every current SymName, whatever the variable's class or input status.
            foreach (EddlVariableViewModelBase variableModel in variableData.Values)
            {
                symNames.Add(variableModel.SymName);
            }
            // Responses are keyed by symbol name. Variables missing from them keep their previous
            // ItemValue, and RefreshData then rebuilds the view models on a second worker.
            mainWindow.GetItemValue(symNames, (responses, responseCodes, deviceStatuses, commError) =>
            {
                BackgroundWorker bwRefreshData = new BackgroundWorker();
                bwRefreshData.DoWork += RefreshData;
                bwRefreshData.RunWorkerCompleted += RefreshDataCompleted;
                //UI制御用以外の変数は更新
                foreach (EddlVariableViewModelBase item in variableData.Values)
                {
                    if (responses.ContainsKey(item.SymName))
                    {
                        item.ItemValue = responses[item.SymName];
                    }
                }

                // Once RefreshData finishes, RefreshDataCompleted restarts the 30-second timer.
                bwRefreshData.RunWorkerAsync();
            }, mainWindow.FunctionId != OnlineParameterFunctionId);
        }

        /// <summary>
        /// 本体値取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwGetItemValueDynamic_DoWork(object sender, EventArgs e)
        {
            // Each tick requests only variables whose Class_attr contains the Dynamic flag and
            // that have no pending input, so values the user is editing are not reread. A
            // Class_attr that combines Dynamic with other flags still passes the mask test.
            if (variableData == null) return;
            List<string> symNames = new List<string>();
            foreach (EddlVariableViewModelBase variableModel in variableData.Values)
            {
                if (((int)variableModel.Class_attr & (int)Classes.Dynamic) == (int)Classes.Dynamic
                    && variableModel.InputDataStatus == inputDataStates.None)
                {
                    symNames.Add(variableModel.SymName);
                }
            }
            // With nothing to request, the method returns before stopping the timer, so the next
            // tick checks again 30 seconds later.
            if (symNames.Count() == 0) return;
            // Paused until RefreshDataCompleted, so no tick reads the data while LoadData runs.
            periodicUpdateTimer.Stop();
            // Reply handling is the same as in the full read. RefreshDataCompleted restarts the
            // timer stopped above.
            mainWindow.GetItemValue(symNames, (responses, responseCodes, deviceStatuses, commError) =>
            {
                BackgroundWorker bwRefreshData = new BackgroundWorker();
                bwRefreshData.DoWork += RefreshData;
                bwRefreshData.RunWorkerCompleted += RefreshDataCompleted;
                //UI制御用以外の変数は更新
                foreach (EddlVariableViewModelBase item in variableData.Values)
                {
                    if (responses.ContainsKey(item.SymName))
                    {
                        item.ItemValue = responses[item.SymName];
                    }
                }
                bwRefreshData.RunWorkerAsync();
            }, mainWindow.FunctionId != OnlineParameterFunctionId);
        }

        /// <summary>
        /// UiData再描画
        /// </summary>
        public void RefreshUiData()
        {
            // NotifyPropertyChanged
            OnPropertyChanged("VariableData");
        }

        /// <summary>
        /// Adds a signed step to the scale with no bounds applied here. For example, starting from
        /// 1.0, ZoomAction(-0.25) gives 0.75 and notifies the view.
        /// </summary>
        public void ZoomAction(double changeValue)
        {
            ScaleSliderValue += changeValue;
        }

        /// <summary>
        /// PropertyChangedイベント発行
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null){
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Runs on a worker thread. LoadData rebuilds VariableData and the threshold tables, and
        /// its return value is ignored; CheckThresholdTable then selects the sensitivity level that
        /// matches the new values.
        /// </summary>
        private void RefreshData(object sender, DoWorkEventArgs e){
            LoadData();
            CheckThresholdTable();
        }

        /// <summary>
        /// An exception thrown inside RefreshData arrives in e.Error, which is not examined, so the
        /// overlay is still hidden and the timer restarted. Only a cancelled run leaves the timer
        /// stopped.
        /// </summary>
        private void RefreshDataCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Cancelled) return;
                if (LoadingBrushVisibility == Visibility.Visible)
                {
                    LoadingBrushVisibility = Visibility.Collapsed;
                }
                //30秒周期処理       
                periodicUpdateTimer.Start();
                return;
            }
            catch { return; }
        }

        /// <summary>
        /// Sends each variable's pending values in a separate SetItemValue call with no completion
        /// callback. Returns true if at least one variable had something to send.
        /// </summary>
        internal bool Download()
        {
            bool result = false;
            foreach (KeyValuePair<string, EddlVariableViewModelBase> variable in variableData)
            {
                Dictionary<string, byte[]> deviceItemValues = variable.Value.DownloadItem;
                if (deviceItemValues.Count != 0)
                {
                    mainWindow.SetItemValue(deviceItemValues, (Action)null);
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// Writes the values of one preset into the matching variables as two-decimal text and
        /// validates each one; for example, a preset value of 1.5 becomes DisplayValue "1.50".
        /// Level 0 or an unlisted model gives a null table and leaves the values untouched. Every
        /// table key must exist in VariableData, otherwise the lookup throws KeyNotFoundException.
        /// </summary>
        public void LoadThresholdTable(int index)
        {
            Dictionary<string, float> ret = LoadTable(index);
            if (ret == null) return;
            foreach (KeyValuePair<string, float> table in ret)
            {
                EddlVariableViewModelBase vmBase = VariableData[table.Key];
                vmBase.DisplayValue = table.Value.ToString("F2");
                vmBase.CheckValidation(vmBase.DisplayValue);
            }
            RefreshUiData();
        }

        /// <summary>
        /// Maps a sensitivity level from 1 to 3 to an entry of thresholdList. For device_type
        /// "14165", entries 0 to 2 are used directly. Otherwise the three characters at offset 3 of
        /// the model choose a group of three entries: the first case list uses 0 to 2, the second
        /// uses 3 to 5, and "120" uses 6 to 8. For example, model "ABC120D" at level 2 gives 6 + 2
        /// - 1 = 7.
        /// </summary>
        private Dictionary<string, float> LoadTable(int _index) 
        {
            if (!VariableData.ContainsKey("model")) return null;
            EddlVariableViewModelBase modelVariable = VariableData["model"];
            string model = modelVariable.DisplayValue;
            Dictionary<string, float> threshold = null;
            if (VariableData.ContainsKey("device_type"))
            {
                EddlVariableViewModelBase deviceVariable = VariableData["device_type"];
                string deviceType = deviceVariable.DisplayValue;
                // An empty device_type, or level 0, ends the search with null. Any other
                // device_type besides "14165" falls through to the model check below.
                if (_index == 0 || deviceType == "") return threshold;
                if (deviceType == "14165") {
                    threshold = thresholdList[_index - 1];
                    return threshold;
                }
            }
            if (model == "" || _index == 0) return threshold;
            // The model text must be at least six characters long; shorter text makes Substring
            // throw ArgumentOutOfRangeException.
            switch (model.Substring(3, 3)) 
            {
                case "110":
                case "115":
                case "130":
                case "135":
                case "910":
                    threshold = thresholdList[_index - 1];
                    break;
                case "118":
                case "210":
                case "438":
                case "310":
                case "430":
                case "440":
                case "510":
                case "530":
                case "610":
                case "630":
                    threshold = thresholdList[3 + _index - 1];
                    break;
                case "120":
                    threshold = thresholdList[6 + _index - 1];
                    break;
                // An unlisted model code returns null, which both callers treat as having no
                // preset.
                default: return null;
            }
            return threshold;
        }

        /// <summary>
        /// Tries levels 1 to 3 in order and selects the first level whose presets all exactly equal
        /// the parsed DisplayValue; a null table stops the search. For example, if level 1 differs
        /// in one variable and level 2 matches in all, the index becomes 2. With no match it
        /// becomes 0, which is Custom. Returns the index it assigned.
        /// </summary>
        public int CheckThresholdTable()
        {
            for (int i = 1; i < 4; i++) 
            {
                Dictionary<string, float> _table = LoadTable(i);
                bool allMatch = true;
                if (_table == null) break;
                foreach (KeyValuePair<string, float> table in _table)
                {
                    // Each DisplayValue must parse as a float in the current culture, and each key
                    // must exist in VariableData, or this line throws.
                    if (Convert.ToSingle(VariableData[table.Key].DisplayValue) != table.Value) allMatch = false;
                }
                if (allMatch) return SensitivityComboBoxIndex = i; 
            }
            return SensitivityComboBoxIndex = 0;
        }

        /// <summary>
        /// The IEddlBaseItem members that build, load or upload a single item do not apply to this
        /// aggregate view model and throw.
        /// </summary>
        public void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reached only through an IEddlBaseItem reference. A call made on the class type binds to
        /// the internal Download above.
        /// </summary>
        bool IEddlBaseItem.Download()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Merges the pending values of every variable into one dictionary. If the same symbol key
        /// appears in two variables, ToDictionary throws ArgumentException.
        /// </summary>
        public Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                Dictionary<string, byte[]> varValues = new Dictionary<string, byte[]>();
                foreach (EddlVariableViewModelBase variable in VariableData.Values)
                {
                    varValues = varValues.Concat(variable.DownloadItem).ToDictionary(v => v.Key, v => v.Value);
                }
                return varValues;
            }
        }

        public bool Load()
        {
            throw new NotSupportedException();
        }

        public bool Refresh()
        {
            throw new NotSupportedException();
        }

        public bool Upload(bool all_parameter = true)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Stops the timer so that no further tick reads the device. A later LoadData call throws
        /// NullReferenceException because deviceDataModel is null.
        /// </summary>
        public void Dispose()
        {
            if(periodicUpdateTimer != null){
                periodicUpdateTimer.Stop();
                periodicUpdateTimer = null;
            }
            deviceDataModel = null;
        }
    }

    /// <summary>
    /// Pairs a caption with a level number; both properties are private to this class.
    /// </summary>
    public class SensitivityItem {
        private string Label { get; set; }
        private int Value { get; set; }
        public SensitivityItem() {
            this.Label = String.Empty;
            this.Value = 0;
        }
        public SensitivityItem(string label, int value) {
            this.Label = label;
            this.Value = value;
        }
    }

}
