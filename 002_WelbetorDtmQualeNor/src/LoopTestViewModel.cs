using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Welbetor.DragonX.Hart;

namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// Loop test (fixed output) view model for HART devices that take the standard HART command
    /// 40 (Enter/Exit Fixed Current Mode). The device assembly supplies a LoopTestDataModel with
    /// the axis range, the texts and the symbol lists (PreReadVariable, DictPVValue,
    /// DictPVPercent, DictAOValue); the device-specific view models derive from this class and
    /// replace the commands. While the screen is open the PV, PV % and AO values are polled.
    /// </summary>
    public class LoopTestViewModel : INotifyPropertyChanged, IQualeNorViewModelBase, IDisposable
    {
        #region Fields
        /// <summary>HART command 40: Enter/Exit Fixed Current Mode (0 exits).</summary>
        protected const short CmdFixedCurrentMode = 40;

        /// <summary>Poll interval of the PV, PV % and AO values while the screen is open (ms).</summary>
        protected const int ObserveInterval = 1000;

        protected Assembly asm = null;
        protected object deviceDataModel = null;
        protected IWpfEddlCommunicateFunction mainWindow;

        protected EddlNumericVariableViewModel pVValue;
        protected EddlNumericVariableViewModel pVPercent;
        protected EddlNumericVariableViewModel aOValue;

        protected List<Task> tasks;
        protected CancellationTokenSource tokenSource = new CancellationTokenSource();

        protected Timer observeTimer = null;
        protected Timer autoTestTimer = null;
        /// <summary>Held while a step of the automatic test runs and while the test stops.</summary>
        protected readonly object autoTestLock = new object();
        /// <summary>Time between two steps of the automatic test (ms).</summary>
        protected int autoTestInterval = 5000;
        /// <summary>Output of the automatic test in percent of span.</summary>
        protected float rangeLimit = 0f;
        /// <summary>True while the automatic test climbs, false while it falls.</summary>
        protected bool additionalLoop = true;
        /// <summary>Step of the automatic test in percent of span; must divide 100.</summary>
        protected float percentRange = 25f;
        /// <summary>Percent of span to output value (mA or V), chosen by SetPercentCalc.</summary>
        protected Func<float, float> percentCalc;
        /// <summary>Output value (mA or V) to percent of span, chosen by SetPercentCalc.</summary>
        protected Func<float, float> valueToPercent;

        private float testOutPutValuemA;
        private Visibility executeVisiblity = Visibility.Collapsed;
        private Visibility applyButtonVisibility = Visibility.Collapsed;
        private Visibility loopTestStartButton = Visibility.Visible;
        private Visibility loopTestStopButton = Visibility.Collapsed;
        private string userMessage = string.Empty;
        private string titleLabel = string.Empty;
        #endregion

        public LoopTestViewModel()
        {
            SetPercentCalc();
            observeTimer = new Timer(Observe);
            observeTimer.Change(ObserveInterval, Timeout.Infinite);
        }

        #region Properties
        public IWpfEddlCommunicateFunction MainWindow
        {
            get { return mainWindow; }
            set { mainWindow = value; }
        }

        public Dictionary<string, EddlVariableViewModelBase> VariableData { get; set; } = new Dictionary<string, EddlVariableViewModelBase>();

        /// <summary>
        /// Passed on to the value reads (read through DragonX instead of the DD engine).
        /// </summary>
        public bool UseDragonX { get; set; }

        public virtual bool IsSupportedFunction
        {
            get { return true; }
        }

        public string TitleLabel
        {
            get { return titleLabel; }
            set { titleLabel = value; OnPropertyChanged("TitleLabel"); }
        }

        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public string OutPutUnit { get; set; }
        public float TestOutPutInit { get; set; }
        public string ProcessVariableLabel { get; set; }

        /// <summary>
        /// Test output value in the output unit (mA, or V for a voltage output).
        /// </summary>
        public float TestOutPutValuemA
        {
            get { return testOutPutValuemA; }
            set
            {
                testOutPutValuemA = value;
                OnPropertyChanged("TestOutPutValuemA");
                OnPropertyChanged("TestOutPutValuePercent");
            }
        }

        /// <summary>
        /// Test output value in percent of span; setting it sets TestOutPutValuemA.
        /// </summary>
        public float TestOutPutValuePercent
        {
            get { return valueToPercent(TestOutPutValuemA); }
            set { TestOutPutValuemA = CheckValidate(CalcPercent(value)); }
        }

        public EddlNumericVariableViewModel PVValue
        {
            get { return pVValue; }
        }

        public EddlNumericVariableViewModel PVPercent
        {
            get { return pVPercent; }
        }

        public EddlNumericVariableViewModel AOValue
        {
            get { return aOValue; }
        }

        public Visibility ExecuteVisiblity
        {
            get { return executeVisiblity; }
            set { executeVisiblity = value; OnPropertyChanged("ExecuteVisiblity"); }
        }

        public Visibility ApplyButtonVisibility
        {
            get { return applyButtonVisibility; }
            set { applyButtonVisibility = value; OnPropertyChanged("ApplyButtonVisibility"); }
        }

        public Visibility LoopTestStartButton
        {
            get { return loopTestStartButton; }
            set { loopTestStartButton = value; OnPropertyChanged("LoopTestStartButton"); }
        }

        public Visibility LoopTestStopButton
        {
            get { return loopTestStopButton; }
            set { loopTestStopButton = value; OnPropertyChanged("LoopTestStopButton"); }
        }

        public string UserMessage
        {
            get { return userMessage; }
            set { userMessage = value; OnPropertyChanged("UserMessage"); }
        }

        /// <summary>
        /// The loading cover shows until the PV, PV % and AO view models are there.
        /// </summary>
        public Visibility LoadingBrushVisibility
        {
            get { return (pVValue == null || pVPercent == null || aOValue == null) ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// The dummy cover blocks the screen when the function cannot be used.
        /// </summary>
        public Visibility DummyBrushVisibility
        {
            get { return IsSupportedFunction ? Visibility.Collapsed : Visibility.Visible; }
        }
        #endregion

        #region Loading
        /// <summary>
        /// Loads Config\HART\000037\{type}\Welbetor.Dtm.QualeNor._{type}{rev}.dll next to this
        /// assembly and creates its LoopTestDataModel (function 9, the PV output). Returns false
        /// when the file is missing.
        /// </summary>
        public virtual bool LoadAsm(string model, string deviceType, string deviceRev)
        {
            const string configPath = @"Config\HART\000037";
            uint dt = Convert.ToUInt32(deviceType, 16);
            string exePath = Assembly.GetExecutingAssembly().Location;
            string exeFile = Assembly.GetExecutingAssembly().ManifestModule.Name;
            string currentFolder = exePath.Replace(exeFile, "");
            string libFile = "Welbetor.Dtm.QualeNor._" + dt.ToString("x4") + deviceRev;
            string ddFile = currentFolder.Trim() + configPath + @"\" + dt.ToString("x4") + @"\" + libFile + ".dll";
            try
            {
                asm = Assembly.LoadFrom(ddFile);
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            Module module = asm.GetModule(libFile + ".dll");
            Type type = module.GetType(libFile + ".LoopTestDataModel");
            deviceDataModel = Activator.CreateInstance(type, new object[] { 9 });
            return true;
        }

        /// <summary>
        /// Fills the texts and range from the data model, reads the pre-read variables and then
        /// creates the PV (the DictPVValue entry the variable code selects, else the first), PV %
        /// and AO view models. callbackAction runs once the pre-read answer is in.
        /// </summary>
        public virtual void LoadData(Action callbackAction = null)
        {
            TitleLabel = (string)LoadStaticData("Title");
            MinValue = (double)LoadStaticData("MinAxis");
            MaxValue = (double)LoadStaticData("MaxAxis");
            OutPutUnit = (string)LoadStaticData("OutPutUnit");
            TestOutPutInit = (float)LoadStaticData("TestOutPutInit");
            ProcessVariableLabel = (string)LoadStaticData("ProcessVariableLabel");
            TestOutPutValuemA = TestOutPutInit;

            SetPercentCalc();

            Dictionary<string, string> preReadVar = (Dictionary<string, string>)LoadStaticData("PreReadVariable");
            mainWindow.GetItemValue(preReadVar.Values.ToList(), (response, responseCodes, deviceStatuses, commError) =>
            {
                int varCode = 0;
                string codeKey;
                byte[] codeBytes;
                if (preReadVar.TryGetValue("variable_code", out codeKey) && response.TryGetValue(codeKey, out codeBytes) && codeBytes != null)
                {
                    varCode = int.Parse(ConvertBytesToEnum(1, "", ref codeBytes));
                }

                tasks = new List<Task>();
                Task task = Task.Factory.StartNew(() =>
                {
                    tokenSource.Token.ThrowIfCancellationRequested();
                    Dictionary<string, string> dictPV = (Dictionary<string, string>)LoadStaticData("DictPVValue");
                    var item = dictPV.ElementAt(varCode < dictPV.Count ? varCode : 0);
                    pVValue = CreateVariable(item.Value);
                    OnPropertyChanged("PVValue");
                }, tokenSource.Token);
                tasks.Add(task);

                Task task2 = task.ContinueWith((result) =>
                {
                    tokenSource.Token.ThrowIfCancellationRequested();
                    pVPercent = CreateVariable(((Dictionary<string, string>)LoadStaticData("DictPVPercent")).Values.First());
                    OnPropertyChanged("PVPercent");
                }, tokenSource.Token);
                tasks.Add(task2);

                tasks.Add(task2.ContinueWith((result) =>
                {
                    tokenSource.Token.ThrowIfCancellationRequested();
                    aOValue = CreateVariable(((Dictionary<string, string>)LoadStaticData("DictAOValue")).Values.First());
                    OnPropertyChanged("AOValue");
                    OnPropertyChanged("LoadingBrushVisibility");
                }, tokenSource.Token));

                if (callbackAction != null)
                {
                    callbackAction();
                }
            }, true);
        }

        /// <summary>
        /// View model of one numeric device variable, filled with the value the device
        /// description holds for it.
        /// </summary>
        private EddlNumericVariableViewModel CreateVariable(string symName)
        {
            List<IItemBaseInformation> itemInfos;
            mainWindow.ReadEddlItemInformation(new string[] { symName }, out itemInfos);
            foreach (var itemInfo in itemInfos)
            {
                if (itemInfo.sym_name != symName) continue;
                var factory = new ClassFactoryEddlViewModel();
                IEddlBaseItem current = factory.CreateInstance(itemInfo);
                ContentControl owner = mainWindow as ContentControl;
                current.Create(ref mainWindow, ref owner);
                ((EddlVariableViewModelBase)current).ItemValue = ((IValueAccessable)itemInfo).value;
                current.Upload(true);
                return current as EddlNumericVariableViewModel;
            }
            return null;
        }

        /// <summary>
        /// Value of the named data model property. The output unit and the initial test value
        /// that a data model does not define are those of a 4-20 mA output ("mA", 4 mA).
        /// </summary>
        protected object LoadStaticData(string property)
        {
            PropertyInfo info = deviceDataModel == null ? null : deviceDataModel.GetType().GetProperty(property);
            if (info == null)
            {
                switch (property)
                {
                    case "OutPutUnit":
                        return "mA";
                    case "TestOutPutInit":
                        return 4.0f;
                    default:
                        return null;
                }
            }
            return info.GetValue(deviceDataModel, null);
        }
        #endregion

        #region Output range
        /// <summary>
        /// Chooses the percent conversions by the output unit: 1-5 V for "V", else 4-20 mA.
        /// </summary>
        protected void SetPercentCalc()
        {
            float low = 4f, span = 16f;
            if (OutPutUnit == "V")
            {
                low = 1f;
                span = 4f;
            }
            percentCalc = (percent) => low + span * percent / 100f;
            valueToPercent = (value) => (value - low) * 100f / span;
        }

        /// <summary>
        /// Output value (mA or V) of the given percent of span, e.g. 50 % gives 12 mA.
        /// </summary>
        public float CalcPercent(float percent)
        {
            return percentCalc(percent);
        }

        /// <summary>
        /// Limits an output value to the axis range (MinValue..MaxValue percent), e.g. 25 mA
        /// gives 21.6 mA on a -10..110 % axis.
        /// </summary>
        public float CheckValidate(float value)
        {
            float min = percentCalc((float)MinValue);
            float max = percentCalc((float)MaxValue);
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }
        #endregion

        #region Loop test
        /// <summary>
        /// Puts the device in fixed output mode at TestOutPutValuemA (manual) or starts the
        /// automatic ramp from TestOutPutInit in percentRange steps every autoTestInterval.
        /// </summary>
        public virtual bool LoopTestStart(bool isManualTest = true, Action<bool> callbackAction = null)
        {
            ExecuteVisiblity = Visibility.Visible;
            // The observe poll stops while the test runs so the commands do not interleave.
            observeTimer.Change(Timeout.Infinite, Timeout.Infinite);

            if (isManualTest)
            {
                ApplyButtonVisibility = Visibility.Visible;
                SetFixedOutput(TestOutPutValuemA, callbackAction);
                GetVariableItems(aOValue);
            }
            else
            {
                TestOutPutValuemA = TestOutPutInit;
                SetFixedOutput(TestOutPutValuemA, callbackAction);
                GetVariableItems(aOValue);
                autoTestTimer = new Timer(new TimerCallback(AutoTestCallback));
                autoTestTimer.Change(autoTestInterval, Timeout.Infinite);
            }
            return true;
        }

        /// <summary>
        /// Ends the test: stops the ramp, takes the device out of fixed output mode and restarts
        /// the poll.
        /// </summary>
        public virtual bool LoopTestStop()
        {
            ExecuteVisiblity = Visibility.Collapsed;
            lock (autoTestLock)
            {
                if (autoTestTimer != null)
                {
                    rangeLimit = 0;
                    autoTestTimer.Dispose();
                    autoTestTimer = null;
                }
            }
            TestOutPutValuemA = TestOutPutInit;

            TakeBackTestValue();

            observeTimer.Change(0, Timeout.Infinite);
            return true;
        }

        /// <summary>
        /// Takes the device out of fixed output mode (command 40 with 0).
        /// </summary>
        public virtual void TakeBackTestValue()
        {
            SetFixedOutput(0f, null);
        }

        /// <summary>
        /// One step of the automatic test: the output climbs by percentRange up to 100 % and then
        /// falls back to 0 %, and so on, until the test stops.
        /// </summary>
        protected virtual void AutoTestCallback(object state)
        {
            lock (autoTestLock)
            {
            if (!ReferenceEquals(state, autoTestTimer))
            {
                return;
            }

            try
            {
                if (rangeLimit == 0f)
                {
                    additionalLoop = true;
                }
                else if (rangeLimit == 100f)
                {
                    additionalLoop = false;
                }
                rangeLimit += additionalLoop ? percentRange : -percentRange;
                TestOutPutValuemA = percentCalc(rangeLimit);

                SetFixedOutput(TestOutPutValuemA, null);
                GetVariableItems(aOValue);

                Timer timer = state as Timer;
                timer.Change(autoTestInterval, Timeout.Infinite);
            }
            catch
            {
                if (autoTestTimer != null)
                {
                    autoTestTimer.Dispose();
                    autoTestTimer = null;
                }
            }
            }
        }

        /// <summary>
        /// Sends HART command 40 with the value as a big-endian float; callbackAction gets
        /// whether the device accepted it.
        /// </summary>
        private void SetFixedOutput(float value, Action<bool> callbackAction)
        {
            byte[] requestData = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(requestData);
            }
            mainWindow.CommunicationDevice(CmdFixedCurrentMode, requestData, (response, responseCode, deviceStatus, commError) =>
            {
                bool result = CommunicationErrorCheck(responseCode);
                if (callbackAction != null)
                {
                    callbackAction(result);
                }
            });
        }

        /// <summary>
        /// True for a HART response code that means the command was carried out: 0 (success)
        /// and the warnings 8, 14, 24-27, 30 and 31.
        /// </summary>
        protected bool CommunicationErrorCheck(byte responseCode)
        {
            switch (responseCode)
            {
                case 0:
                case 8:
                case 14:
                case 24:
                case 25:
                case 26:
                case 27:
                case 30:
                case 31:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The number in the first size bytes (big-endian) as text, with format as for
        /// UInt32.ToString (empty = plain digits), e.g. { 0x02 } gives "2".
        /// </summary>
        protected string ConvertBytesToEnum(int size, string format, ref byte[] bytes)
        {
            uint value = 0;
            for (int i = 0; i < size && i < bytes.Length; i++)
            {
                value = (value << 8) | bytes[i];
            }
            return string.IsNullOrEmpty(format) ? value.ToString() : value.ToString(format);
        }
        #endregion

        #region Polling
        private void Observe(object state)
        {
            Timer timer = state as Timer;
            try
            {
                timer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            catch (Exception)
            {
            }
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bwGetItemValue);
            bw.RunWorkerCompleted += (sender, e) =>
            {
                try
                {
                    if (observeTimer != null && ExecuteVisiblity != Visibility.Visible)
                    {
                        observeTimer.Change(ObserveInterval, Timeout.Infinite);
                    }
                }
                catch (Exception)
                {
                }
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Reads the PV, PV % and AO values once they exist.
        /// </summary>
        protected virtual void bwGetItemValue(object sender, DoWorkEventArgs e)
        {
            if (pVValue == null || pVPercent == null || aOValue == null)
            {
                return;
            }
            GetVariableItems(pVValue);
            GetVariableItems(pVPercent);
            GetVariableItems(aOValue);
        }

        /// <summary>
        /// Reads the variable's value from the device and shows it.
        /// </summary>
        protected void GetVariableItems(EddlNumericVariableViewModel item)
        {
            if (item == null || mainWindow == null)
            {
                return;
            }
            mainWindow.GetItemValue(new List<string> { item.SymName }, (responses, responseCodes, deviceStatuses, commError) =>
            {
                byte[] value;
                if (responses != null && responses.TryGetValue(item.SymName, out value) && value != null)
                {
                    item.ItemValue = (byte[])value.Clone();
                    item.Upload();
                }
            });
        }
        #endregion

        public void FunctionClose()
        {
            tokenSource.Cancel();
            if (autoTestTimer != null)
            {
                autoTestTimer.Dispose();
                autoTestTimer = null;
            }
            if (observeTimer != null)
            {
                observeTimer.Dispose();
                observeTimer = null;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler d = this.PropertyChanged;
            if (d != null)
            {
                d(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public virtual void Dispose()
        {
            FunctionClose();
        }
    }
}
