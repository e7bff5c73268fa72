/*
 * Drives a signal characterizer screen for a HART device. LoadAsm loads a per-device model
 * assembly chosen by device type and revision and creates its SCDataModel, whose VariableList and
 * SpecificStatusVariable dictionaries name the device variables to use. InitData starts a chain of
 * background reads that fills VariableData, reads the write-protect flag, rebuilds the nine X/Y
 * points and then sets the loading and lock overlays. Download sends every pending value through
 * the main window and rereads everything once the write completes. A one-shot timer polls the
 * status variables, first after 5 s and then 20 s after each response, until FunctionClose
 * disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using Fdt.Dtm.Infrastructure.UserInterface;
using System.Threading;

using Fdt.Dtm.Infrastructure;
using Welbetor.Dds.Hart;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure.DtmMessages;
using System.Windows;
using System.Runtime.CompilerServices;

namespace Welbetor.Dtm.QualeNor.SignalCharacterizer
{
    public class SignalCharacterizerViewModel : INotifyPropertyChanged, IQualeNorViewModelBase,IEddlBaseItem, IDisposable
    {
        /// <summary>
        /// Holds the nine points built by SetXYValue from x1..x9 and y1..y9; each refresh clears
        /// and refills the same list rather than replacing it.
        /// </summary>
        private List<PointParameter> _pointList;
        private IWpfEddlCommunicateFunction mainWindow;
        /// <summary>
        /// Keyed by the model's VariableList keys (such as "x1" or "num_of_points"), while each
        /// item's SymName is what bwGetItemValue sends to the device.
        /// </summary>
        private Dictionary<string, EddlVariableViewModelBase> variableData;
        /// <summary>
        /// Values of the model's SpecificStatusVariable dictionary; TimerCallback reads these
        /// symbols on every poll.
        /// </summary>
        private Dictionary<string, string> specificStatus;
        private Assembly asm;
        /// <summary>
        /// SCDataModel instance created by LoadAsm; LoadVariableList reads it by reflection, so
        /// LoadAsm must succeed before LoadData runs.
        /// </summary>
        private object deviceDataModel;
        /// <summary>
        /// Set from the device's write_protect byte in RefreshData; any failure to read that byte
        /// leaves it false.
        /// </summary>
        private bool writeLock;
        private Visibility dummyBrushVisibility;
        private Visibility loadingBrushVisibility;
        private uint num_of_points;
        /// <summary>
        /// One-shot timer: every Change call uses Timeout.Infinite as the period, so each tick is
        /// rearmed from the response callback. Null after FunctionClose or a failed poll.
        /// </summary>
        private Timer Timer;
        private string _errorMessage;

        public Dictionary<string, EddlVariableViewModelBase> VariableData
        {
            get
            {
                return variableData;
            }
            set
            {
                variableData = value;
                OnPropertyChanged("VariableData");
            }
        }

        public IWpfEddlCommunicateFunction MainWindow
        {
            get { return mainWindow; }
            set { mainWindow = value; }
        }

        public Visibility DummyBrushVisibility
        {
            get { return dummyBrushVisibility; }
            set
            {
                dummyBrushVisibility = value;
                OnPropertyChanged("DummyBrushVisibility");
            }
        }

        public Visibility LoadingBrushVisibility
        {
            get { return loadingBrushVisibility; }
            set
            {
                loadingBrushVisibility = value;
                OnPropertyChanged("LoadingBrushVisibility");
            }

        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// The setter raises no PropertyChanged, and SetXYValue changes the list in place, so a
        /// bound view gets no notification for either.
        /// </summary>
        public List<PointParameter> PointList
        {
            get { return _pointList; }
            set { _pointList = value; }
        }

        public double ScaleSliderValue
        {
            get { return scaleSliderValue; }
            set
            {
                scaleSliderValue = value;
                OnPropertyChanged("ScaleSliderValue");
            }
        }

        /// <summary>
        /// Read from num_of_points by SetXYValue; PointList holds nine points whatever this count
        /// is.
        /// </summary>
        public uint NumOfPoints
        {
            get { return num_of_points; }
            set { num_of_points = value; }
        }

        /// <summary>
        /// Starts at 1; ZoomAction adds to it.
        /// </summary>
        private double scaleSliderValue = 1;

        /// <summary>
        /// Each device read passes true as its last GetItemValue argument whenever
        /// MainWindow.FunctionId differs from this value.
        /// </summary>
        private readonly int OnlineParameterFunctionId = 1;
        public SignalCharacterizerViewModel()
        {
            this.variableData = new Dictionary<string, EddlVariableViewModelBase>();
            PointList = new List<PointParameter>();
            // The one-argument Timer constructor passes the timer itself as the callback state,
            // which TimerCallback uses to rearm it.
            Timer = new Timer(new TimerCallback(TimerCallback));
            // First status poll after 5000 ms, with no repeat.
            Timer.Change(5000, Timeout.Infinite);
        }
        /// <summary>
        /// Load defined Model Outline Assembly
        /// Must load before loading Editable Variable Item
        /// </summary>
        public bool LoadAsm(string model, string deviceType, string deviceRev)
        {
            // DTM assembly folder
            string userdir = "Config\\HART\\000037";

            //load file name
            uint dttype = Convert.ToUInt32(deviceType, 16);
            // Location includes the file name; removing ManifestModule.Name from it leaves the
            // directory with its trailing separator.
            string ExecutionAssemblyDirPath = Assembly.GetExecutingAssembly().Location;
            string ExecutionAssemblysFileName = Assembly.GetExecutingAssembly().ManifestModule.Name;
            string ExecutionAssemblyDirName = ExecutionAssemblyDirPath.Replace(ExecutionAssemblysFileName, "");

            //set ModelOutline Assembly path
            string tempassemblyname = "Welbetor.Dtm.QualeNor._" + dttype.ToString("x4") + deviceRev;
            // For example, deviceType "1A" and deviceRev "03" give dttype 26, folder "001a" and
            // file "<assembly dir>Config\HART\000037\001a\Welbetor.Dtm.QualeNor._001a03.dll".
            string assemblyname = ExecutionAssemblyDirName.Trim() + userdir + @"\" + dttype.ToString("x4") + @"\" + tempassemblyname + ".dll";

            // Only a missing file becomes false; other load failures reach the caller. A
            // deviceType that is not hexadecimal has already thrown FormatException above.
            try
            {
                // Load Model Outline Assembly
                asm = Assembly.LoadFrom(assemblyname);
            }
            catch (System.IO.FileNotFoundException)
            {
                return false;
            }

            // Load Model Outline(SCDataModel) instance
            Module module = asm.GetModule(tempassemblyname + ".dll");
            // throwOnError is false, so a missing SCDataModel type gives null and CreateInstance
            // then throws ArgumentNullException.
            Type type = module.GetType(tempassemblyname + ".SCDataModel", false);
            // call constructor
            deviceDataModel = Activator.CreateInstance(type);
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Builds VariableData from the model's VariableList. It asks the main window for item
        /// information on every listed symbol, creates a view model for each match, carries over
        /// any value already stored under the same key, uploads it and stores it under the list
        /// key. Returns false if either model list is null or MainWindow is unset. It runs on a
        /// worker thread from RefreshData.
        /// </summary>
        public bool LoadData()
        {
            Dictionary<string, string> varList;
            object o;
            if (LoadVariableList(out o, "VariableList") == false)
            {
                return false;
            }
            varList = o as Dictionary<string, string>;

            if (LoadVariableList(out o, "SpecificStatusVariable") == false)
            {
                return false;
            }
            specificStatus = o as Dictionary<string, string>;

            // if MainWindow is null, it not also setteing Device session.
            if (mainWindow == null)
            {
                return false;
            }

            List<IItemBaseInformation> itemList;
            mainWindow.ReadEddlItemInformation(varList.Values.ToArray(), out itemList);
            // The inner loop checks every entry, so two keys naming the same symbol each get their
            // own item.
            foreach (IItemBaseInformation info in itemList)
            {
                foreach (KeyValuePair<string, string> entry in varList)
                {
                    if (info.sym_name == entry.Value)
                    {
                        ClassFactoryEddlViewModel factory = new ClassFactoryEddlViewModel();
                        IEddlBaseItem item = factory.CreateInstance(info);
                        ContentControl view = mainWindow as ContentControl;
                        // Create takes mainWindow by ref, hence the field is passed. The view is
                        // the main window only when it is a ContentControl; otherwise it is null.
                        item.Create(ref mainWindow, ref view);

                        //If the target Item exists in the ItemData, insert the value.
                        if (variableData.ContainsKey(entry.Key))
                        {
                            (item as EddlVariableViewModelBase).ItemValue = variableData[entry.Key].ItemValue;
                        }
                        item.Upload(true);
                        variableData[entry.Key] = item as EddlVariableViewModelBase;
                    }
                }
            }
            // The VariableData setter is bypassed above, so the change is raised here once for all
            // items.
            OnPropertyChanged("VariableData");
            return true;
        }

        /// <summary>
        /// Hides the lock overlay, shows the loading overlay and starts the read chain;
        /// RefreshDataCompleted hides the loading overlay when that chain finishes.
        /// </summary>
        public void InitData()
        {
            DummyBrushVisibility = Visibility.Collapsed;
            LoadingBrushVisibility = Visibility.Visible;
            GetVariableData();
        }

        /// <summary>
        /// Gathers the pending bytes of all items into one dictionary and writes them in a single
        /// SetItemValue call.
        /// </summary>
        internal bool Download()
        {
            LoadingBrushVisibility = Visibility.Visible;
            Dictionary<string, byte[]> prepitem = new Dictionary<string, byte[]>();

            foreach (EddlVariableViewModelBase item in variableData.Values)
            {
                Dictionary<string, byte[]> loopitem = item.DownloadItem;
                if (loopitem.Count != 0)
                {
                    foreach (KeyValuePair<string, byte[]> entry in loopitem)
                    {
                        // Add throws ArgumentException if two items share a key, so keys must be
                        // unique across all items.
                        prepitem.Add(entry.Key, entry.Value);
                    }
                }
            }
            if (prepitem.Count != 0)
            {
                // After the write, GetVariableData rereads all values, and that chain also hides
                // the loading overlay at its end.
                mainWindow.SetItemValue(prepitem, new Action(() => { GetVariableData(); }));
            }
            else
            {
                LoadingBrushVisibility = Visibility.Collapsed;
            }
            // Returns true even when nothing was sent.
            return true;
        }

        /// <summary>
        /// Requires the keys x1..x9, y1..y9 and num_of_points in VariableData; a missing key throws
        /// KeyNotFoundException. Double.Parse uses the current culture, so a DisplayValue of "12.5"
        /// gives 12.5 where the decimal mark is a dot. Returns early while VariableData is empty,
        /// for example when LoadData returned false before adding items.
        /// </summary>
        public void SetXYValue()
        {
            if (variableData.Count == 0)
            {
                return;
            }
            if(PointList != null)
            {
                PointList.Clear();
            }
            PointParameter pp = new PointParameter();
            pp.PointX = Double.Parse(variableData["x1"].DisplayValue);
            pp.PointY = Double.Parse(variableData["y1"].DisplayValue);
            PointList.Add(pp);
            pp = new PointParameter();
            pp.PointX = Double.Parse(variableData["x2"].DisplayValue);
            pp.PointY = Double.Parse(variableData["y2"].DisplayValue);
            PointList.Add(pp);
            pp = new PointParameter();
            pp.PointX = Double.Parse(variableData["x3"].DisplayValue);
            pp.PointY = Double.Parse(variableData["y3"].DisplayValue);
            PointList.Add(pp);
            pp = new PointParameter();
            pp.PointX = Double.Parse(variableData["x4"].DisplayValue);
            pp.PointY = Double.Parse(variableData["y4"].DisplayValue);
            PointList.Add(pp);
            pp = new PointParameter();
            pp.PointX = Double.Parse(variableData["x5"].DisplayValue);
            pp.PointY = Double.Parse(variableData["y5"].DisplayValue);
            PointList.Add(pp);
            pp = new PointParameter();
            pp.PointX = Double.Parse(variableData["x6"].DisplayValue);
            pp.PointY = Double.Parse(variableData["y6"].DisplayValue);
            PointList.Add(pp);
            pp = new PointParameter();
            pp.PointX = Double.Parse(variableData["x7"].DisplayValue);
            pp.PointY = Double.Parse(variableData["y7"].DisplayValue);
            PointList.Add(pp);
            pp = new PointParameter();
            pp.PointX = Double.Parse(variableData["x8"].DisplayValue);
            pp.PointY = Double.Parse(variableData["y8"].DisplayValue);
            PointList.Add(pp);
            pp = new PointParameter();
            pp.PointX = Double.Parse(variableData["x9"].DisplayValue);
            pp.PointY = Double.Parse(variableData["y9"].DisplayValue);
            PointList.Add(pp);
            NumOfPoints = UInt32.Parse(variableData["num_of_points"].DisplayValue);
        }

        /// <summary>
        /// Reads the status symbols and sets ErrorMessage from the first byte of each response. A
        /// value of 8 sets the alarm text and any other value clears it, so with several entries
        /// the last one processed decides. It then rearms the timer for 20000 ms.
        /// </summary>
        public void TimerCallback(object state)
        {
            try
            {
                mainWindow.GetItemValue(this.specificStatus.Values.ToList<string>(), (response, responseCodes, deviceStatuses, commError) =>
                {
                    foreach (KeyValuePair<string, byte[]> entry in response)
                    {
                        if (entry.Value[0] == 8)
                        {
                            this.ErrorMessage = "Signal Characterizer Config Err!!(AL.60)";
                        }
                        else
                        {
                            this.ErrorMessage = string.Empty;
                        }
                    }
                    // state is this timer because of the one-argument constructor.
                    Timer timer = state as Timer;
                    try
                    {
                        timer.Change(20000, Timeout.Infinite);
                    }
                    catch (ObjectDisposedException)
                    {
                        // The view was closed while the request was pending; polling ends here.
                    }
                }, mainWindow.FunctionId != OnlineParameterFunctionId);
            }
            catch
            {
                // Any exception while starting the read, such as a null mainWindow or status list,
                // stops polling for good.
                this.Timer.Dispose();
                this.Timer = null;
            }
        }
        /// <summary>
        /// Adds to the current scale, so 1 with a changeValue of 0.25 gives 1.25 and raises
        /// ScaleSliderValue. No bounds are applied.
        /// </summary>
        public void ZoomAction(double changeValue)
        {
            ScaleSliderValue += changeValue;
        }

        /// <summary>
        /// Stops polling; a second call returns at the null check.
        /// </summary>
        public void FunctionClose()
        {
            if (Timer == null)
            {
                return;
            }
            Timer.Dispose();
            Timer = null;
        }

        /* Private Methods */
        private void GetVariableData()
        {
            // Runs bwGetItemValue on a worker thread so the device round trip stays off the
            // caller's thread.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bwGetItemValue);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Reads the named property from the SCDataModel by reflection and returns false only when
        /// its value is null.
        /// </summary>
        private bool LoadVariableList(out object varlist, string property)
        {
            Type t = this.deviceDataModel.GetType();
            PropertyInfo pi = t.GetProperty(property);
            object o = pi.GetValue(deviceDataModel, null);
            varlist = o;

            if (varlist == null)
                return false;
            return true;
        }

        /// <summary>
        /// Reads every known symbol and copies the returned bytes into matching items; items
        /// missing from the response keep their old value. It then starts RefreshData on another
        /// worker, with RefreshDataCompleted as its completion handler. On the first pass
        /// VariableData is empty, so the read list is empty and LoadData in RefreshData creates the
        /// items.
        /// </summary>
        private void bwGetItemValue(object sender, DoWorkEventArgs e)
        {

            if (variableData == null)
            {
                return;
            }
            List<string> readlist = new List<string>();
            foreach (EddlVariableViewModelBase item in variableData.Values)
            {
                readlist.Add(item.SymName);
            }
            mainWindow.GetItemValue(readlist, (responses, responseCodes, deviceStatuses, commError) =>
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(RefreshData);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RefreshDataCompleted);

                foreach (EddlVariableViewModelBase item in variableData.Values)
                {
                    if (responses.ContainsKey(item.SymName))
                    {
                        item.ItemValue = responses[item.SymName];
                    }
                }
                bw.RunWorkerAsync();
            }, mainWindow.FunctionId != OnlineParameterFunctionId);
        }
        /// <summary>
        /// Reads write_protect into writeLock, then rebuilds VariableData and the points. A missing
        /// key or an empty byte array throws inside the callback and leaves writeLock false.
        /// BitConverter.ToBoolean treats any nonzero first byte as true.
        /// </summary>
        private void RefreshData(object sender, DoWorkEventArgs e)
        {
            List<string> ret = new List<string>{"write_protect"};
            mainWindow.GetItemValue(ret, (response, responseCodes, deviceStatuses, commError) =>
            {
                try {
                    writeLock = BitConverter.ToBoolean(response["write_protect"], 0);
                }
                catch (Exception) {
                    writeLock = false;
                }
            }, mainWindow.FunctionId != OnlineParameterFunctionId);

            LoadData();
            SetXYValue();
        }

        /// <summary>
        /// Shows the lock overlay when writeLock is set and hides the loading overlay either way.
        /// Exceptions are swallowed, so a failure here leaves the overlays as they were.
        /// </summary>
        private void RefreshDataCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try {
                if (e.Cancelled)
                {
                    return;
                }

                if (writeLock)
                {
                    LockControls();
                }
                else {
                    UnLockControls();
                }
            }catch {
            }
        }

        /// <summary>
        /// A visible DummyBrushVisibility marks the write-protected state.
        /// </summary>
        private void LockControls()
        {
            LoadingBrushVisibility = Visibility.Collapsed;
            DummyBrushVisibility = Visibility.Visible;
        }

        private void UnLockControls()
        {
            LoadingBrushVisibility = Visibility.Collapsed;
            DummyBrushVisibility = Visibility.Collapsed;
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Of the IEddlBaseItem members, only DownloadItem does work here; Create, Download, Load,
        /// Refresh and Upload throw NotSupportedException.
        /// </summary>
        public void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Callers holding the IEddlBaseItem interface reach this throwing version, not the
        /// internal Download above.
        /// </summary>
        bool IEddlBaseItem.Download()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Merges the pending values of every item, rebuilding the dictionary for each one;
        /// ToDictionary throws ArgumentException on a key shared by two items.
        /// </summary>
        public Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                Dictionary<string, byte[]> rtn = new Dictionary<string, byte[]>();
                foreach (EddlVariableViewModelBase item in VariableData.Values)
                {
                    {
                        rtn = rtn.Concat(item.DownloadItem).ToDictionary(e => e.Key, e => e.Value);
                    }
                }
                return rtn;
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
        /// Only releases the model reference; the polling timer is stopped by FunctionClose, not
        /// here.
        /// </summary>
        public void Dispose()
        {
            deviceDataModel = null;
        }

    }
}
