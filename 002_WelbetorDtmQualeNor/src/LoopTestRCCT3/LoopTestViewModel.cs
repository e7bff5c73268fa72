/*
 * Runs a loop test for one device function: it loads a device-specific data model from a plugin
 * assembly, reads setup variables, builds the PV, PV percent and AO view models on chained tasks,
 * and writes test output values with command 0x42, once from the entered value or as a timed
 * sweep. Function 9 uses the base class for start, stop and the tick; function 10 adds a check
 * that can disable the test. The observe timer is suspended during a test and restarted on stop,
 * and autoTestLock guards the sweep timer and range state shared by LoopTestStop and the tick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.Infrastructure.UserInterface;
using System.IO;
using Welbetor.Dds.Hart;
using Welbetor.DragonX.Hart;

namespace Welbetor.Dtm.QualeNor.LoopTestRCCT3
{
    public class LoopTestViewModel:Dtm.QualeNor.LoopTestViewModel 
    {
        /// <summary>
        /// Selects behaviour: 9 defers to the base class, 10 adds a support check in LoadData, and
        /// the id is also passed to the data model constructor.
        /// </summary>
        protected int functionId;

        /// <summary>
        /// Starts true and is only set false by LoadData when function 10 finds an unsupported
        /// configuration.
        /// </summary>
        public override bool IsSupportedFunction
        {
            get
            {
                return isSupportedFunction;
            }
        }
        protected bool isSupportedFunction = true;
        public LoopTestViewModel(int _functionId)
        {
            functionId = _functionId;
        }

        /// <summary>
        /// Builds the plugin path from the folder of this assembly. For example, deviceType "25"
        /// with rev "03" gives Config\HART\000037\0025\Welbetor.Dtm.QualeNor._002503.dll. Only a
        /// missing file returns false; other load errors propagate.
        /// </summary>
        public override bool LoadAsm(string model, string deviceType, string deviceRev)
        {
            string strPath = "Config\\HART\\000037";

            // Parsed as hexadecimal, so non-hex text throws FormatException before any file
            // access.
            uint deviceTypeInt = Convert.ToUInt32(deviceType, 16);

            //カレントdll((Dtm.QualeNor.dll)が読み込んでいる)の情報取得
            string path = Assembly.GetExecutingAssembly().Location;//フルパス
            string name = Assembly.GetExecutingAssembly().ManifestModule.Name;

            // Removing the module file name from its full path leaves the folder with its trailing
            // separator, to which the relative Config path is appended.
            string strProjectPath = path.Replace(name, "");

            string fileName = "Welbetor.Dtm.QualeNor._" + deviceTypeInt.ToString("x4") + deviceRev;
            string asmPath = strProjectPath.Trim() + strPath + "\\" + deviceTypeInt.ToString("x4") + "\\" + fileName + ".dll";
            try
            {
                //Assemblyをファイルから読み込む
                asm = Assembly.LoadFrom(asmPath);
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            Module module = asm.GetModule(fileName + ".dll");

            // The data model type must sit in a namespace named exactly like the file; if it is
            // absent GetType returns null and CreateInstance throws.
            Type type = module.GetType(fileName + ".LoopTestDataModel");

            deviceDataModel = Activator.CreateInstance(type, new object[] { functionId });
            return true;
        }
        /// <summary>
        /// Fills the static labels and axis limits synchronously, then reads the PreReadVariable
        /// items from the device; everything else happens in the read callback.
        /// </summary>
        public override void LoadData(Action callbackAction = null)
        {
            //DataModelの値を各プロパティに割り当てる
            TitleLabel = (string)LoadStaticData("Title");
            // Unboxing casts: each key must return a boxed value of exactly this type, e.g. a
            // double for MinAxis and a float for TestOutPutInit, or an InvalidCastException is
            // thrown.
            MinValue = (double)LoadStaticData("MinAxis");
            MaxValue = (double)LoadStaticData("MaxAxis");
            OutPutUnit = (string)LoadStaticData("OutPutUnit");
            TestOutPutInit = (float)LoadStaticData("TestOutPutInit");
            ProcessVariableLabel = (string)LoadStaticData("ProcessVariableLabel");
            TestOutPutValuemA = TestOutPutInit;
            SetPercentCalc();

            Dictionary<string, string> preReadVar = (Dictionary<string, string>)LoadStaticData("PreReadVariable");
            // Written in the read callback and then captured by the first task to choose which PV
            // variable to show.
            int varCode = 0;
            mainWindow.GetItemValue(preReadVar.Values.ToList(), (response, responseCodes, deviceStatuses, commError) =>
            {
                try
                {
                    string key = preReadVar["variable_code"];
                    byte[] respData = response[key];
                    // The variable_code response is converted to text and parsed as an integer;
                    // any failure here only calls callbackAction and skips building the view
                    // models.
                    string respString = ConvertBytesToEnum(1, "", ref respData);
                    varCode = int.Parse(respString);
                }
                catch (Exception)
                {
                    // The read failed or returned incomplete data: still notify the caller.
                    if (callbackAction != null)
                    {
                        callbackAction();
                    }
                    return;
                }

                tasks = new List<Task>();
                // Three chained tasks build the PV, PV percent and AO view models one after the
                // other, each observing the shared cancellation token.
                Task task = Task.Factory.StartNew(() =>
                {
                    tokenSource.Token.ThrowIfCancellationRequested();
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    // varCode is a position in the DictPVValue enumeration order, not a key; e.g.
                    // code 1 picks the second entry, and a code past the end throws inside the
                    // task.
                    var elem = ((Dictionary<string, string>)LoadStaticData("DictPVValue")).ElementAt(varCode);
                    dict.Add(elem.Key, elem.Value);

                    List<IItemBaseInformation> itemInfos;
                    mainWindow.ReadEddlItemInformation(dict.Values.ToArray(), out itemInfos);

                    // Each item info whose sym_name matches gets a view model created against
                    // mainWindow, seeded with the item's current value and uploaded; if several
                    // match, the last is kept.
                    foreach (var itemInfo in itemInfos)
                    {
                        foreach (var i in dict)
                        {
                            if (itemInfo.sym_name == i.Value)
                            {
                                var factoryEddlViewModel = new ClassFactoryEddlViewModel();
                                IEddlBaseItem eddlBaseItem = factoryEddlViewModel.CreateInstance(itemInfo);
                                ContentControl dummyContentControl = (ContentControl)mainWindow;
                                eddlBaseItem.Create(ref mainWindow, ref dummyContentControl);
                                ((EddlVariableViewModelBase)eddlBaseItem).ItemValue = ((IValueAccessable)itemInfo).value;
                                eddlBaseItem.Upload(true);
                                pVValue = eddlBaseItem as EddlNumericVariableViewModel;
                            }
                        }
                    }
                    OnPropertyChanged("PVValue");
                }, tokenSource.Token);

                // ContinueWith without options runs after the previous task finishes in any state,
                // including faulted, unless the token is cancelled first.
                Task task2 = task.ContinueWith((result) =>
                {
                    tokenSource.Token.ThrowIfCancellationRequested();
                    Dictionary<string, string> dict = (Dictionary<string, string>)LoadStaticData("DictPVPercent");

                    List<IItemBaseInformation> itemInfos;
                    mainWindow.ReadEddlItemInformation(dict.Values.ToArray(), out itemInfos);

                    foreach (var itemInfo in itemInfos)
                    {
                        foreach (var i in dict)
                        {
                            if (itemInfo.sym_name == i.Value)
                            {
                                var factoryEddlViewModel = new ClassFactoryEddlViewModel();
                                IEddlBaseItem eddlBaseItem = factoryEddlViewModel.CreateInstance(itemInfo);
                                ContentControl dummyContentControl = (ContentControl)mainWindow;
                                eddlBaseItem.Create(ref mainWindow, ref dummyContentControl);
                                ((EddlVariableViewModelBase)eddlBaseItem).ItemValue = ((IValueAccessable)itemInfo).value;
                                eddlBaseItem.Upload(true);
                                pVPercent = eddlBaseItem as EddlNumericVariableViewModel;
                            }
                        }
                    }
                    OnPropertyChanged("PVPercent");
                }, tokenSource.Token);

                Task task3 = task2.ContinueWith((result) =>
                {
                    tokenSource.Token.ThrowIfCancellationRequested();
                    Dictionary<string, string> dict = (Dictionary<string, string>)LoadStaticData("DictAOValue");

                    List<IItemBaseInformation> itemInfos;
                    mainWindow.ReadEddlItemInformation(dict.Values.ToArray(), out itemInfos);

                    foreach (var itemInfo in itemInfos)
                    {
                        foreach (var i in dict)
                        {
                            if (itemInfo.sym_name == i.Value)
                            {
                                var factoryEddlViewModel = new ClassFactoryEddlViewModel();
                                IEddlBaseItem eddlBaseItem = factoryEddlViewModel.CreateInstance(itemInfo);
                                ContentControl dummyContentControl = (ContentControl)mainWindow;
                                eddlBaseItem.Create(ref mainWindow, ref dummyContentControl);
                                ((EddlVariableViewModelBase)eddlBaseItem).ItemValue = ((IValueAccessable)itemInfo).value;
                                eddlBaseItem.Upload(true);
                                aOValue = eddlBaseItem as EddlNumericVariableViewModel;
                            }
                        }
                    }
                    OnPropertyChanged("AOValue");

                }, tokenSource.Token);

                // Function 10 also requires phase_shift_proc and exi_output_select in
                // PreReadVariable and in the response; a missing key throws here and
                // callbackAction is not called.
                if (functionId == 10)
                {
                    var key1 = preReadVar["phase_shift_proc"];
                    byte[] respData1 = response[key1];
                    string respString1 = ConvertBytesToEnum(1, "", ref respData1);
                    int varCode1 = int.Parse(respString1);

                    //Fld ExtPh OutCtrl
                    var key2 = preReadVar["exi_output_select"];
                    respData1 = response[key2];
                    string respString2 = ConvertBytesToEnum(1, "", ref respData1);
                    int varCode2 = int.Parse(respString2);

                    // Supported when exi_output_select is 2, or when both codes are 0; e.g.
                    // exi_output_select 0 with phase_shift_proc 1 disables the test.
                    if (varCode2 == 2 || (varCode2 == 0 && varCode1 == 0))
                        isSupportedFunction = true;
                    else
                    {
                        isSupportedFunction = false;
                        // A disposed observe timer cannot be restarted, so both buttons are hidden
                        // as well.
                        if (observeTimer != null)
                        {
                            observeTimer.Dispose();
                        }
                        LoopTestStartButton = System.Windows.Visibility.Collapsed;
                        LoopTestStopButton = System.Windows.Visibility.Collapsed;
                        UserMessage = "You can not use this feature with the current settings.";
                    
                    }
                
                }

                // Runs without waiting for the three tasks, so the PV and AO view models may still
                // be unset when the caller continues.
                if (callbackAction != null)
                {
                    callbackAction();
                }

            }, true);
        }

        /// <summary>
        /// Outside function 9, suspends the observe timer and writes the test output with command
        /// 0x42; always returns true here, with the device result reported only through
        /// callbackAction.
        /// </summary>
        public override bool LoopTestStart(bool isManualTest = true, Action<bool> callbackAction = null)
        {
            if (functionId == 9)
            {
                return base.LoopTestStart(isManualTest, callbackAction);
            }

            ExecuteVisiblity = System.Windows.Visibility.Visible;
            // Change(-1, -1) stops the observe timer until LoopTestStop restarts it.
            observeTimer.Change(-1, -1);

            if (isManualTest)
            {
                // The float is sent most significant byte first, e.g. 12.0 becomes 41 40 00 00
                // and, after the two fixed prefix bytes, 02 27 41 40 00 00.
                byte[] requestData = BitConverter.GetBytes((float)TestOutPutValuemA);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(requestData);
                }
                requestData = (new byte[] { 0x02, 0x27 }).Concat(requestData).ToArray();

                ApplyButtonVisibility = System.Windows.Visibility.Visible;
                mainWindow.CommunicationDevice(0x42, requestData, (response, responseCode, deviceStatus, commError) =>
                {
                    var bResult = CommunicationErrorCheck(responseCode);
                    if (callbackAction != null)
                    {
                        callbackAction(bResult);
                    }
                });
                GetVariableItems(aOValue);
            }
            else
            {
                // An automatic run always starts from TestOutPutInit, regardless of the value last
                // entered.
                TestOutPutValuemA = TestOutPutInit;
                byte[] requestData = BitConverter.GetBytes((float)TestOutPutValuemA);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(requestData);
                }
                requestData = (new byte[] { 0x02, 0x27 }).Concat(requestData).ToArray();
                mainWindow.CommunicationDevice(0x42, requestData, (response, responseCode, deviceStatus, commError) =>
                {
                    var bResult = CommunicationErrorCheck(responseCode);
                    if (callbackAction != null)
                    {
                        callbackAction(bResult);
                    }
                });
                GetVariableItems(aOValue);
                // One-shot timer: the period of -1 means each tick must re-arm it, which
                // AutoTestCallback does at its end.
                autoTestTimer = new Timer(AutoTestCallback);
                autoTestTimer.Change(autoTestInterval, -1);
            }

            return true;
        }

        /// <summary>
        /// Stops the sweep, sends a fixed value with command 0x42, resets the entered output and
        /// immediately restarts observation.
        /// </summary>
        public override bool LoopTestStop()
        {
            if (functionId == 9)
            {
                return base.LoopTestStop();
            }

            ExecuteVisiblity = System.Windows.Visibility.Collapsed;
            // Held so Stop cannot dispose the timer while a tick is writing, and so a later tick
            // sees the timer replaced and exits.
            lock (autoTestLock)
            {
                if (autoTestTimer != null)
                {
                    // Resetting rangeLimit makes the next automatic run climb again from 0
                    // percent.
                    rangeLimit = 0.0F;
                    autoTestTimer.Dispose();
                    autoTestTimer = null;
                }
            }


            // The constant is sent as its four big-endian bytes 7F A0 00 00 after the same prefix;
            // its response is ignored.
            byte[] requestData = BitConverter.GetBytes(0x7FA00000);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(requestData);
            }

            requestData = (new byte[] { 0x02, 0x27 }).Concat(requestData).ToArray();

            mainWindow.CommunicationDevice(0x42, requestData, (response, responseCode, deviceStatus, commError) =>
            {
            });

            TestOutPutValuemA = TestOutPutInit;

            // Due time 0 fires the observe timer at once, as a single shot.
            observeTimer.Change(0, -1);

            return true;
        }

        /// <summary>
        /// One step of the automatic sweep: moves rangeLimit by percentRange between 0 and 100,
        /// converts it with percentCalc to the output value, writes it and re-arms the timer.
        /// </summary>
        protected override void AutoTestCallback(object state)
        {
            if (functionId == 9)
            {
                base.AutoTestCallback(state);
                return;
            }

            lock (autoTestLock)
            {
            // Drops ticks from a timer that Stop has already disposed or a new start has replaced.
            if (!ReferenceEquals(state, autoTestTimer))
            {
                return;
            }

            try
            {
                var unitRange = percentRange;
                // Direction flips only when rangeLimit lands exactly on 0 or 100; with
                // percentRange 25 the output follows 25, 50, 75, 100, 75, 50, 25, 0, 25 and so on.
                if (rangeLimit == 0.0F)
                {
                    additionalLoop = true;

                }
                else if (rangeLimit == 100.0F)
                {
                    additionalLoop = false;
                }

                if (additionalLoop)
                    rangeLimit += unitRange;
                else
                    rangeLimit -= unitRange;

                TestOutPutValuemA = percentCalc(rangeLimit);

                byte[] requestData = BitConverter.GetBytes((float)TestOutPutValuemA);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(requestData);
                }
                //ループ試験で無限に出力し続けることはないので、マルチコマンド化はしない
                requestData = (new byte[] { 0x02, 0x27 }).Concat(requestData).ToArray();

                mainWindow.CommunicationDevice(0x42, requestData, (response, responseCode, deviceStatus, commError) =>
                {
                    CommunicationErrorCheck(responseCode);
                });
                GetVariableItems(aOValue);

                // Re-armed last, so any exception above skips it and the catch ends the sweep.
                var timer = state as Timer;
                timer.Change(autoTestInterval, -1);
            }
            catch
            {
                // Any failure ends the automatic sweep silently; LoopTestStop still handles the
                // null timer.
                if (autoTestTimer != null)
                {
                    autoTestTimer.Dispose();
                    autoTestTimer = null;
                }
            }
            }
        }
    }
}
