/*
 * Drives the loop test for devices whose commands are described by a
 * LoopTestCommunicationDataModel taken from static data. It loads a device-specific assembly,
 * builds view models for the process value, percent and analog output, and writes test output
 * values to the device. Starting a test pauses the observe timer, switches the device into test
 * mode when needed, and then either writes one manual value or starts a one-shot timer that sweeps
 * the output up and down in percent steps. Stopping disposes that timer under a lock, restores the
 * previous value and mode, and resumes observing. Percent is read from the device, or, when
 * DictPVPercent holds a dummy_percent_range entry, computed as the process value divided by a
 * range variable. LoadData has to run before a test starts, because the command lookups and the
 * periodic reads use the data model and view models it sets up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Fdt.Dtm.Infrastructure;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using Welbetor.Dds.Hart;
using Welbetor.DragonX.Hart;

namespace Welbetor.Dtm.QualeNor.LoopTestGeneric
{
    /// <summary>
    /// This ViewModel class handles all types of QualeNor.LoopTest HART7 devices.
    /// </summary>
    public class LoopTestViewModel : Welbetor.Dtm.QualeNor.LoopTestViewModel
    {
        /// <summary>
        /// Set by LoadData from static data. Every command lookup and every take-back decision goes
        /// through it, so methods that use it need LoadData to have run.
        /// </summary>
        protected LoopTestCommunicationDataModel _communicationDataModel;
        /// <summary>
        /// Chooses the data model type in CreateInstance and is also passed to that model's
        /// constructor.
        /// </summary>
        private int _functionId;
        /// <summary>
        /// Serialises AutoTestCallback with LoopTestStop, so a sweep step and the timer's disposal
        /// never interleave.
        /// </summary>
        private readonly object _autoTestLock = new object();

        public LoopTestViewModel(int functionId)
        {
            _functionId = functionId;
        }

        /// <summary>
        /// Load assembly used to LoopTest
        /// </summary>
        /// <param name="model"></param>
        /// <param name="deviceType">ex. "0x3714", "3714"</param>
        /// <param name="deviceRev">ex. "1.0", "00_15"</param>
        /// <returns>True: Success False: Fail</returns>
        public override bool LoadAsm(string model, string deviceType, string deviceRev)
        {   //Setting assembly to be loaded
            string hartDiFolderName = @"Config\HART\000037";
            UInt32 deviceTypeInt;
            //Load only the DLL other managed DLLs would break npumad.asm dll
            string curAssemblyFile = Assembly.GetExecutingAssembly().Location;
            string curAssemblyFilename = Assembly.GetExecutingAssembly().ManifestModule.Name;
            // Removing the module file name from its full path leaves the directory with its
            // trailing separator, and the assembly path below is appended to it.
            string curAssemblyDir = curAssemblyFile.Replace(curAssemblyFilename, "");

            // Base-16 parsing accepts both forms shown above: "0x3714" and "3714" both give
            // 0x3714, which x4 formats back as "3714". Text that is not hex throws
            // FormatException, which is not caught here.
            deviceTypeInt = Convert.ToUInt32(deviceType, 16);
            string fileName = @"Welbetor.Dtm.QualeNor._" + deviceTypeInt.ToString("x4") + deviceRev;
            // For type "3714" and revision "00_15" this gives
            // Config\HART\000037\3714\Welbetor.Dtm.QualeNor._371400_15.dll under that directory.
            // fileName is also the module name and type-name prefix used in CreateInstance.
            string asmPath = curAssemblyDir.Trim() + hartDiFolderName + @"\" + deviceTypeInt.ToString("x4") + @"\" + fileName + ".dll";

            try
            {
                asm = Assembly.LoadFrom(asmPath);
            }
            catch (FileNotFoundException)
            {
                // Only a missing file is reported as false; other load errors propagate to the
                // caller.
                return false;
            }

            //Create instance of Device Data Model for LoopTest
            deviceDataModel = CreateInstance(asm, fileName);
            return true;
        }

        /// <summary>
        /// Load variable data to display
        /// </summary>
        /// <param name="callbackAction">callback action of Drag&Drop DTM</param>
        public override void LoadData(Action callbackAction = null)
        {   //Getting data model to be loaded
            // The as-cast yields null when the stored object is of another type, and every later
            // call on the data model would then throw.
            _communicationDataModel = LoadStaticData("LoopTestCommunicationDataModel") as LoopTestCommunicationDataModel;
            TitleLabel = (string)LoadStaticData("Title");
            MinValue = (System.Double)LoadStaticData("MinAxis");
            MaxValue = (System.Double)LoadStaticData("MaxAxis");
            OutPutUnit = (string)LoadStaticData("OutPutUnit");
            TestOutPutInit = (float)LoadStaticData("TestOutPutInit");
            ProcessVariableLabel = (string)LoadStaticData("ProcessVariableLabel");
            TestOutPutValuemA = TestOutPutInit;

            SetPercentCalc();

            Dictionary<string, string> preReadVar = (Dictionary<string, string>)LoadStaticData("PreReadVariable");
            int varCode = 0;

            // Everything that depends on the variable code runs inside this read callback.
            mainWindow.GetItemValue(preReadVar.Values.ToList(), (response, responseCodes, deviceStatuses, commError) =>
            {
                // The data model extracts the variable code from the response. It stays 0 unless
                // that call sets it, which selects the first DictPVValue entry.
                _communicationDataModel.GetVariableCode(response, ref varCode);

                tasks = new List<Task>();
                Task task = Task.Factory.StartNew(() =>
                {
                    tokenSource.Token.ThrowIfCancellationRequested();

                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    // ElementAt selects by position in DictPVValue, so the entry order must match
                    // the variable code numbering. A code past the end faults this task, though
                    // the continuations still run.
                    var item = ((Dictionary<string, string>)LoadStaticData("DictPVValue")).ElementAt(varCode);
                    dict.Add(item.Key, item.Value);

                    List<IItemBaseInformation> eddlItemInfoList;
                    mainWindow.ReadEddlItemInformation(dict.Values.ToArray(), out eddlItemInfoList);
                    foreach (var eddlVar in eddlItemInfoList)
                    {
                        foreach (var kv in dict)
                        {
                            if (eddlVar.sym_name == kv.Value)
                            {
                                var factory = new ClassFactoryEddlViewModel();
                                IEddlBaseItem current = factory.CreateInstance(eddlVar);
                                ContentControl owner = mainWindow as ContentControl;
                                current.Create(ref mainWindow, ref owner);
                                ((EddlVariableViewModelBase)current).ItemValue = ((IValueAccessable)eddlVar).value;
                                current.Upload(true);
                                pVValue = current as EddlNumericVariableViewModel;
                            }
                        }
                    }
                    OnPropertyChanged("PVValue");
                }, tokenSource.Token);

                Task task2 = task.ContinueWith((result) =>
                {
                    tokenSource.Token.ThrowIfCancellationRequested();

                    Dictionary<string, string> dict = (Dictionary<string, string>)LoadStaticData("DictPVPercent");
                    // The dummy key marks devices whose percent is computed rather than read.
                    // CalcPercentRange issues its own read and sets pVPercent later from a
                    // background task, so the notification below fires before that value exists,
                    // and CalcPercentRange raises it again once it does.
                    if (dict.ContainsKey("dummy_percent_range"))
                    {   //calculate PV Percent
                        CalcPercentRange(varCode);
                    }
                    else
                    {
                        List<IItemBaseInformation> eddlItemInfoList;
                        mainWindow.ReadEddlItemInformation(dict.Values.ToArray(), out eddlItemInfoList);
                        foreach (var eddlVar in eddlItemInfoList)
                        {
                            foreach (var kv in dict)
                            {
                                if (eddlVar.sym_name == kv.Value)
                                {
                                    var factory = new ClassFactoryEddlViewModel();
                                    IEddlBaseItem current = factory.CreateInstance(eddlVar);
                                    ContentControl owner = mainWindow as ContentControl;
                                    current.Create(ref mainWindow, ref owner);
                                    ((EddlVariableViewModelBase)current).ItemValue = ((IValueAccessable)eddlVar).value;
                                    current.Upload(true);
                                    pVPercent = current as EddlNumericVariableViewModel;
                                }
                            }
                        }
                    }
                    OnPropertyChanged("PVPercent");
                }, tokenSource.Token);

                task2.ContinueWith((result) =>
                {
                    tokenSource.Token.ThrowIfCancellationRequested();

                    Dictionary<string, string> dict = (Dictionary<string, string>)LoadStaticData("DictAOValue");
                    List<IItemBaseInformation> eddlItemInfoList;
                    mainWindow.ReadEddlItemInformation(dict.Values.ToArray(), out eddlItemInfoList);

                    foreach (var item in eddlItemInfoList)
                    {
                        foreach (var kv in dict)
                        {
                            if (item.sym_name == kv.Value)
                            {
                                var factory = new ClassFactoryEddlViewModel();
                                IEddlBaseItem current = factory.CreateInstance(item);
                                ContentControl owner = mainWindow as ContentControl;
                                current.Create(ref mainWindow, ref owner);
                                ((EddlVariableViewModelBase)current).ItemValue = ((IValueAccessable)item).value;
                                current.Upload(true);
                                aOValue = current as EddlNumericVariableViewModel;
                            }
                        }
                    }
                    OnPropertyChanged("AOValue");
                }, tokenSource.Token);

                // This check runs right after the tasks are scheduled, without waiting for them.
                // When it fails, the observe timer is disposed and both buttons are hidden, so
                // only the message remains on screen.
                if (!_communicationDataModel.IsValidCondition(response))
                {
                    if (observeTimer != null)
                    {
                        observeTimer.Dispose();
                    }
                    LoopTestStartButton = Visibility.Collapsed;
                    LoopTestStopButton = Visibility.Collapsed;
                    UserMessage = "You can not use this feature with the current settings.";
                }

                // The callback fires before the three tasks finish.
                if (callbackAction != null)
                {
                    callbackAction();
                }
                return;

            }, true);
        }

        /// <summary>
        /// Start LoopTest Mode.
        /// Define wether the process is manual or automatic.
        /// </summary>
        /// <param name="isManualTest">true:manual test</param>
        /// <param name="callbackAction">callback action of Drag&Drop DTM</param>
        /// <returns>True: Success False: Fail</returns>
        /// Refer to sequences #5,6,7
        public override bool LoopTestStart(bool isManualTest = true, Action<bool> callbackAction = null)
        {
            ExecuteVisiblity = Visibility.Visible;

            // Stop the Observe timmer while in LoopTest mode to avoid communications conflicts
            observeTimer.Change(Timeout.Infinite, Timeout.Infinite);

            // This is done before any test value is written, because the device may first need
            // switching into test mode. Any switch made there is flagged so TakeBackTestValue can
            // restore the mode when the test stops.
            PreActionForStartLoopTest(callbackAction);

            //Manual Test Mode
            if (isManualTest)
            {   //set Manual test flag
                // Manual mode writes whatever TestOutPutValuemA currently holds, then reads back
                // the analog output so the screen shows what the device reports.
                ApplyButtonVisibility = Visibility.Visible;
                //Apply flow meter 0%
                SetTestValue(BitConverter.GetBytes((Single)TestOutPutValuemA), callbackAction);
                //Get AOValue
                GetVariableItems(aOValue);
            }//Auto Test Mode
            else
            {   //all 4-20mA
                // Auto mode always writes the initial value first, before the timer takes over the
                // stepping.
                TestOutPutValuemA = TestOutPutInit;
                //Set 4mA
                SetTestValue(BitConverter.GetBytes((Single)TestOutPutValuemA), callbackAction);

                //Get AOValue
                GetVariableItems(aOValue);
                //Setup timer for AutoTest
                autoTestTimer = new Timer(new TimerCallback(AutoTestCallback));
                // Created without an explicit state, the Timer passes itself as the callback
                // state, which AutoTestCallback compares with autoTestTimer. The timer is one-shot
                // and each callback re-arms it, so steps never overlap. The method returns true
                // without checking any write result.
                autoTestTimer.Change(autoTestInterval, Timeout.Infinite);
            }
            return true;
        }

        /// <summary>
        /// Stop LoopTest Mode
        /// </summary>
        /// <returns></returns>
        public override bool LoopTestStop()
        {   
            ExecuteVisiblity = Visibility.Collapsed;
            //for autotest, dispose timer
            lock (_autoTestLock)
            {
                // Inside the lock, nulling the field makes any callback already queued for this
                // timer fail its reference check and return without writing. Resetting rangeLimit
                // makes the next auto test start from the bottom of the range.
                if (autoTestTimer != null)
                {
                    rangeLimit = 0; // set 0 for beginning of the autotest
                    autoTestTimer.Dispose();
                    autoTestTimer = null;
                }
            }
            //Reset manual test value.
            TestOutPutValuemA = TestOutPutInit;

            // The device is restored before the observe timer is restarted, so observing resumes
            // against the restored state.
            TakeBackTestValue();

            // Start the Observe timmer after LoopTest mode to continue Observe DTM
            observeTimer.Change(0, Timeout.Infinite);
            return true;
        }

        public override void TakeBackTestValue()
        {   
            // This writes only when the data model flags it. InitValue goes through SetTestValue,
            // so it gets the same byte-order handling as test values.
            if (_communicationDataModel.NeedTakeBackTestValue)
            {
                SetTestValue(BitConverter.GetBytes(_communicationDataModel.InitValue), null);
            }
            if (_communicationDataModel.NeedTakeBackTestMode)
            {
                // The mode is switched back off only when the device was not in test mode before
                // the test; a device that was already in test mode is left in it.
                bool testMode = _communicationDataModel.IsPreviousTestModeState();
                if (true != testMode)
                {
                    SetTestMode(testMode, null);
                }
            }
        }
        /// <summary>
        /// Test Mode Region
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// Refer to sequences #5,6,7
        protected override void bwGetItemValue(object sender, DoWorkEventArgs e)
        {
            // The periodic read does nothing until LoadData's tasks have created all three view
            // models.
            if (pVValue == null || pVPercent == null || aOValue == null)
            {
                return;
            }

            //get PV value
            GetVariableItems(pVValue);

            var dic = (Dictionary<string, string>)LoadStaticData("DictPVPercent");
            // For dummy-range devices the percent is recomputed on every cycle. CalcPercentRange()
            // first re-reads the variable code, so a changed selection is picked up.
            if (dic.ContainsKey("dummy_percent_range"))
            {
                CalcPercentRange();
            }
            else
            {   //get PV Percent
                GetVariableItems(pVPercent);
            }
            //get Aovalue
            GetVariableItems(aOValue);
        } 

        /// <summary>
        /// Timer for autotest execution.
        /// Set timer to call this method to increase the output current.
        /// Interval will be setting file "LoopTest.xml" at AutoTestInterval element.
        /// </summary>
        /// <param name="state"></param>
        protected override void AutoTestCallback(object state)
        {
            // The lock pairs with LoopTestStop. The reference check drops a callback from a timer
            // that has since been disposed or replaced.
            lock (_autoTestLock)
            {
            if (!ReferenceEquals(state, autoTestTimer))
            {
                return;
            }

            try
            {
                float percentInterval = percentRange;

                // The sweep forms a triangle between 0 and 100 percent. With percentRange 25 the
                // steps are 25, 50, 75, 100, then 75, 50, 25, 0, and up again. The direction flips
                // only on exact equality, so percentRange has to land on 0 and 100 exactly.
                if (rangeLimit == 0f)
                {
                    additionalLoop = true;
                }
                else if (rangeLimit == 100f)
                {
                    additionalLoop = false;
                }
                if (additionalLoop)
                {
                    rangeLimit += percentInterval;
                }
                else
                {
                    rangeLimit -= percentInterval;
                }
                // percentCalc turns the current percent into the output value that is then written
                // and shown.
                TestOutPutValuemA = percentCalc(rangeLimit);


                SetTestValue(BitConverter.GetBytes((Single)TestOutPutValuemA), null);


                GetVariableItems(aOValue);
                Timer timer = state as Timer;

                // state is the same timer object, so re-arming it here schedules the next step
                // only after this one has written its value and read back.
                timer.Change(autoTestInterval, Timeout.Infinite);
            }
            catch
            {
                // Any failure in a step ends the sweep by disposing the timer. LoopTestStop then
                // finds no timer and skips its rangeLimit reset.
                if (autoTestTimer != null)
                {
                    autoTestTimer.Dispose();
                    autoTestTimer = null;
                }
            }
            }
        }

        /// <summary>
        /// Create instance of each types in assembly
        /// </summary>
        /// <param name="asm">assemnbly</param>
        /// <param name="fileName">file to be created instance</param>
        /// <returns>object which is cretation of instance</returns>
        protected virtual object CreateInstance(Assembly asm, string fileName)
        {
            var module = asm.GetModule(fileName + ".dll");
            Type type;
            // Function 10 uses LoopTest2DataModel; 5, 9 and every other id fall through to
            // LoopTestDataModel. Type names are built from fileName, so the types must sit under a
            // namespace equal to the file name.
            switch (_functionId)
            {
                case 5:
                case 9:
                default:
                    type = module.GetType(fileName + ".LoopTestDataModel");
                    break;
                case 10:
                    type = module.GetType(fileName + ".LoopTest2DataModel");
                    break;
            }
            // If the module or type lookup finds nothing, creation fails with an exception instead
            // of returning null.
            return Activator.CreateInstance(type, _functionId);
        }

        /// <summary>
        /// Execute the pre process required for start Loop Test mode
        /// </summary>
        /// <param name="callbackAction">action which is executed after receive response</param>
        protected virtual void PreActionForStartLoopTest(Action<bool> callbackAction = null)
        {
            // The device is queried only when the data model does not already report test mode.
            // Only a device found outside test mode is switched, and NeedTakeBackTestMode makes
            // LoopTestStop switch it back.
            if (!_communicationDataModel.IsCurrentTestModeState())
            {
                bool result = CheckTestMode(callbackAction);
                if (!result)
                {   // Change TestMode Start
                    _communicationDataModel.NeedTakeBackTestMode = true;
                    SetTestMode(true, callbackAction);
                    // Change TestMode End
                }
            }
        }

        /// <summary>
        /// Check whether device is in test mode.
        /// </summary>
        /// <param name="callbackAction">action which is executed after receive response</param>
        /// <returns>True: device is in test mode / False : device isn't in test mode</returns>
        protected virtual bool CheckTestMode(Action<bool> callbackAction = null)
        {
            ILoopTestCommunicationData commData = null;
            if (!_communicationDataModel.GetCommunicationData(LoopTestCommunicationDataModel.KeyReadTestMode, ref commData))
            {
                // With no read command configured, the device is treated as already in test mode,
                // so no switch is attempted.
                return true;
            }

            bool result = false;
            // result is read right after this call returns, so it reflects the response only if
            // the callback has run by then; otherwise it stays false and the caller switches the
            // device into test mode.
            mainWindow.CommunicationDevice(commData.Cmd, commData.Data, (response, responseCode, deviceStatus, commError) =>
            {
                result = CommunicationErrorCheck(responseCode);
                if (result)
                {
                    result = commData.CheckResponseData(response);
                }
                if (callbackAction != null)
                {
                    callbackAction(result);
                }
            });
            if (result)
            {
                // A good response is not enough: the data model must also report the current test
                // mode state.
                result = _communicationDataModel.IsCurrentTestModeState();
            }
            return result;
        }

        /// <summary>
        /// Send request for setting test mode.
        /// </summary>
        /// <param name="testMode">Test Mode begin:true end:false</param>
        /// <param name="callbackAction">action which is executed after receive response</param>
        protected bool SetTestMode(bool testMode, Action<bool> callbackAction = null)
        {
            ILoopTestCommunicationData commData = null;
            if (!_communicationDataModel.GetCommunicationData(LoopTestCommunicationDataModel.KeyWriteTestMode, ref commData))
            {
                return false;
            }
            // BitConverter turns the flag into one byte, 1 for true and 0 for false, which becomes
            // the request payload.
            commData.CreateRequestData(BitConverter.GetBytes(testMode));
            bool result = false;
            mainWindow.CommunicationDevice(commData.Cmd, commData.Data, (response, responseCode, deviceStatus, commError) =>
            {
                result = CommunicationErrorCheck(responseCode);
                if (callbackAction != null)
                {
                    callbackAction(result);
                }
            });
            // As in CheckTestMode, the returned value is whatever the callback has set by the time
            // the call returns.
            return result;
        }

        /// <summary>
        /// Send request for setting TestOutput.
        /// </summary>
        /// <param name="requestData">TestOutputValue</param>
        /// <param name="callbackAction">action which is executed after receive response</param>
        protected bool SetTestValue(byte[] requestData, Action<bool> callbackAction = null)
        {
            // The float is sent most significant byte first: 4.0f is 00 00 80 40 on a
            // little-endian host and goes out as 40 80 00 00. The caller's array is reversed in
            // place, even when no write command is configured.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(requestData);
            }
            ILoopTestCommunicationData commData = null;
            if (!_communicationDataModel.GetCommunicationData(LoopTestCommunicationDataModel.KeyWriteTestValue, ref commData))
            {
                return false;
            }
            commData.CreateRequestData(requestData);
            bool result = false;
            mainWindow.CommunicationDevice(commData.Cmd, commData.Data, (response, responseCode, deviceStatus, commError) =>
            {
                result = CommunicationErrorCheck(responseCode);
                if (callbackAction != null)
                {
                    callbackAction(result);
                }
            });
            return result;
        }

        /// <summary>
        /// create EddValue from IItemBaseInformation.
        /// </summary>
        /// <param name="item">IItemBaseInformation</param>
        /// <returns>IEddlBaseItem</returns>
        protected IEddlBaseItem CreateEddlViewModel(IItemBaseInformation item)
        {
            // These are the same steps LoadData performs inline: build from the item, attach to
            // the main window, load the read value, and upload.
            var factory = new ClassFactoryEddlViewModel();
            IEddlBaseItem eddlItem = factory.CreateInstance(item);
            ContentControl owner = mainWindow as ContentControl;
            eddlItem.Create(ref mainWindow, ref owner);
            ((EddlVariableViewModelBase)eddlItem).ItemValue = ((IValueAccessable)item).value;
            eddlItem.Upload(true);
            return eddlItem;
        }

        /// <summary>
        /// catch exception
        /// fetch the percent range from the device to use correctly
        /// </summary>
        protected void CalcPercentRange()
        {
            //fetch pre-read variables from device
            var preReadVar = (Dictionary<string, string>)LoadStaticData("PreReadVariable");
            int varCode = 0;

            // The pre-read variables are re-read so the variable code reflects the current
            // selection before the percent is computed.
            mainWindow.GetItemValue(preReadVar.Values.ToList(), (response, responseCodes, deviceStatuses, commError) =>
            {
                _communicationDataModel.GetVariableCode(response, ref varCode);
                CalcPercentRange(varCode);
            }, false);
        }
    

        /// <summary>
        /// fetch the percent range from the device to use correctly
        /// </summary>
        protected void CalcPercentRange(int varCode)
        {   //preload variables for calculate percent
            var preReadVarForCalcPercentRange = (Dictionary<string, string>)LoadStaticData("PreReadVariableForCalcPercentRange");

            mainWindow.GetItemValue(preReadVarForCalcPercentRange.Values.ToList(), (response, responseCodes, deviceStatuses, commError) =>
            {
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        //get target variable
                        double varCalcArg2Value = BitConverter.ToSingle(pVValue.ItemValue, 0) * pVValue.Misc.scale;

                        // Empty keys are left out of the item lookup. modifyKeyArrayWithDummy then
                        // puts null placeholders back at their positions, so list indexes line up
                        // with the response keys again.
                        ArrayList alCode = new ArrayList();
                        foreach (string code in response.Keys.ToArray())
                        {
                            if (code != "")
                                alCode.Add(code);
                        }
                        List<IItemBaseInformation> varCalclist;
                        mainWindow.ReadEddlItemInformation((string[])alCode.ToArray(typeof(string)), out varCalclist);

                        //ensure index of symbolname correct with dummy variable
                        modifyKeyArrayWithDummy(response.Keys.ToArray(), varCalclist);

                        // The variable code picks the range variable by position. Landing on a
                        // null placeholder throws further on, and the catch below absorbs it.
                        var p = varCalclist.ElementAt(varCode);

                        EddlNumericVariableViewModel eddlCalcArg1Var = CreateEddlViewModel(p) as EddlNumericVariableViewModel;
                        // The value comes from this read's response, matched by symbol name. With
                        // no match, Value is null and ToSingle throws into the catch.
                        eddlCalcArg1Var.ItemValue = response.FirstOrDefault(r => r.Key == eddlCalcArg1Var.SymName).Value;
                        double varCalcArg1Value = BitConverter.ToSingle(eddlCalcArg1Var.ItemValue, 0) * eddlCalcArg1Var.Misc.scale;

                        //calc percent range
                        float calcedPercent = (float)(varCalcArg2Value / varCalcArg1Value) * 100.0f;

                        // Example: a process value of 2.5 over a range value of 10 gives 25
                        // percent. A range value of 0 does not throw; the double division yields
                        // infinity or NaN, which is stored as is.
                        var dict = (Dictionary<string, string>)LoadStaticData("DictPVPercent");

                        //create dummy var_percent for storing calculated percent
                        var dummy = dict.FirstOrDefault(kv => kv.Key == "dummy_percent_range");

                        List<IItemBaseInformation> retList;
                        mainWindow.ReadEddlItemInformation(new string[] { dummy.Value }, out retList);
                        // item is null if no description matches the dummy name, and building the
                        // view model from it then throws into the catch.
                        var item = retList.FirstOrDefault(i => i.sym_name == dummy.Value);


                        EddlNumericVariableViewModel dummyVar = CreateEddlViewModel(item) as EddlNumericVariableViewModel;
                        
                        //cast temporarily data to Byte[] 
                        var tempVal = BitConverter.GetBytes(calcedPercent);

                        // The computed percent is stored in host byte order, without the reversal
                        // SetTestValue applies to writes.
                        dummyVar.ItemValue = tempVal;
                        dummyVar.Upload(true);
                        // Because pVPercent is replaced here, the dummy branch in LoadData and
                        // bwGetItemValue never reads the percent from the device.
                        pVPercent = dummyVar ;
                        OnPropertyChanged("PVPercent");
                    }
                    catch(Exception)
                    {
                    }
                });
            }, false);
        }

        /// <summary>
        /// modify array of symbolname
        /// </summary>
        /// <param name="keysWithDummy"></param>
        /// <param name="varCalclist"></param>
        protected void modifyKeyArrayWithDummy(string[] keysWithDummy, List<IItemBaseInformation> varCalclist)
        {
            // This relies on varCalclist following the order of the keys. Example: keys "", "a",
            // "b" with items a, b; index 0 finds no match, so a null is inserted, giving null, a,
            // b, and each key index now points at its own item.
            for (int idx = 0; idx < keysWithDummy.Length; idx++)
            {
                if (!isSameIBISymName(keysWithDummy[idx], varCalclist))
                {
                    // Inserted nulls never match a name, so they cannot satisfy a later key.
                    varCalclist.Insert(idx, default(IItemBaseInformation));
                }
            }
        }
        
        /// <summary>
        /// compare for within same symbole name
        /// </summary>
        /// <param name="label">symName of searching target</param>
        /// <param name="ibis">DD variables list</param>
        /// <returns></returns>
        private bool isSameIBISymName(string label, List<IItemBaseInformation> ibis)
        {
            var IsSame = false;
            // The whole list is scanned even after a match, and the result is true when any
            // element matches.
            foreach (var ibi in ibis)
            {
                if(isSameIBISymName(label, ibi))
                {
                    IsSame = true;
                }
            }
            return IsSame;
        }
        /// <summary>
        /// compare for within same symbole name
        /// </summary>
        /// <param name="label">symName</param>
        /// <param name="ibi">DD Variable</param>
        /// <returns></returns>
        private bool isSameIBISymName(string label, IItemBaseInformation ibi)
        {
            // This skips the null placeholders that modifyKeyArrayWithDummy inserts.
            if (ibi == null) return false;

            if (label != ibi.sym_name) return false;
            

            return true;
        }
    }
    
}
