/*
 * Loop test for devices that need a test mode: before writing test outputs it reads the device's
 * test mode with command 0x86 and switches it on with 0x9A when it was off, then writes each
 * output value with command 0x99. On stop it writes 0.0 and switches the mode back off only if
 * this class switched it on. Loading, the function 10 support check and the automatic sweep follow
 * the base class pattern, with a different support rule. Function 9 defers to the base class in
 * start, stop, the tick and TakeBackTestValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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

namespace Welbetor.Dtm.QualeNor.LoopTestRCCT4
{
    public class LoopTestViewModel : Dtm.QualeNor.LoopTestRCCT3.LoopTestViewModel
    {
        /// <summary>
        /// Set when LoopTestStart found test mode 0 and turned it on, so TakeBackTestValue knows to
        /// write 0 again; a mode of 1 clears it.
        /// </summary>
        private bool _need_TakeBack_TEST_AO_TRIM_test_mode_Zero = false;

        public LoopTestViewModel(int _functionId)
            : base(_functionId)
        {
        }

        /// <summary>
        /// Same flow as the base LoadData, except that the function 10 check reads a single
        /// CONFIG_AT_SHIP_io_type code.
        /// </summary>
        public override void LoadData(Action callbackAction = null)
        {
            //DataModelの値を各プロパティに割り当てる
            TitleLabel = (string)LoadStaticData("Title");
            MinValue = (double)LoadStaticData("MinAxis");
            MaxValue = (double)LoadStaticData("MaxAxis");
            OutPutUnit = (string)LoadStaticData("OutPutUnit");
            TestOutPutInit = (float)LoadStaticData("TestOutPutInit");
            ProcessVariableLabel = (string)LoadStaticData("ProcessVariableLabel");
            TestOutPutValuemA = TestOutPutInit;
            SetPercentCalc();

            Dictionary<string, string> preReadVar = (Dictionary<string, string>)LoadStaticData("PreReadVariable");
            int varCode = 0;
            mainWindow.GetItemValue(preReadVar.Values.ToList(), (response, responseCodes, deviceStatuses, commError) =>
            {
                try
                {
                    string key = preReadVar["variable_code"];
                    byte[] respData = response[key];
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
                // The PV, PV percent and AO view models are built in that order on worker tasks;
                // each matching item is created against mainWindow, seeded with its current value
                // and uploaded.
                Task task = Task.Factory.StartNew(() =>
                {
                    tokenSource.Token.ThrowIfCancellationRequested();
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    // varCode indexes DictPVValue by enumeration position; e.g. 0 selects its
                    // first entry.
                    var elem = ((Dictionary<string, string>)LoadStaticData("DictPVValue")).ElementAt(varCode);
                    dict.Add(elem.Key, elem.Value);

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
                                pVValue = eddlBaseItem as EddlNumericVariableViewModel;
                            }
                        }
                    }
                    OnPropertyChanged("PVValue");
                }, tokenSource.Token);

                // Each continuation runs even if the previous task faulted, but not once the token
                // is cancelled.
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

                // A missing CONFIG_AT_SHIP_io_type key or reply throws here, after the tasks
                // started, and the callback below is skipped.
                if (functionId == 10)
                {
                    var key1 = preReadVar["CONFIG_AT_SHIP_io_type"];
                    byte[] respData1 = response[key1];
                    string respString1 = ConvertBytesToEnum(1, "", ref respData1);
                    int varCode1 = int.Parse(respString1);//0x02,0x03,0x08,0x0B,0x0E,0x0F,0x10,0x11 の場合に進む

                    // Any other io type, e.g. 4, marks the function unsupported, disposes
                    // observation and hides both buttons.
                    if (varCode1 == 2 || varCode1 == 3 || varCode1 == 8 || varCode1 == 11 || varCode1 == 14 || varCode1 == 15 || varCode1 == 16 || varCode1 == 17)
                        isSupportedFunction = true;
                    else
                    {
                        isSupportedFunction = false;
                        if (observeTimer != null)
                        {
                            observeTimer.Dispose();
                        }
                        LoopTestStartButton = System.Windows.Visibility.Collapsed;
                        LoopTestStopButton = System.Windows.Visibility.Collapsed;
                        UserMessage = "You can not use this feature with the current settings.";

                    }

                }


                // Invoked without waiting for the view model tasks.
                if (callbackAction != null)
                {
                    callbackAction();
                }

            }, true);
        }

        /// <summary>
        /// Outside function 9, suspends observation, makes sure test mode is on, then writes the
        /// test output; returns true whatever the device answers.
        /// </summary>
        public override bool LoopTestStart(bool isManualTest = true, Action<bool> callbackAction = null)
        {
            if (functionId == 9)
            {
                return base.LoopTestStart(isManualTest, callbackAction);
            }

            ExecuteVisiblity = System.Windows.Visibility.Visible;
            // Observation stays suspended until LoopTestStop restarts it.
            observeTimer.Change(-1, -1);

            /// CUSTOM 3-7. 試験ﾓｰﾄﾞ設定
            byte test_mode = 0x00;
            // If the read's callback has not run when this returns, test_mode stays 0 and the mode
            // is switched on again.
            GetTEST_AO_TRIM_test_mode(ref test_mode, callbackAction);
            // callbackAction is handed to the read, the mode write and the value write, so one
            // start can invoke it up to three times.
            switch (test_mode)
            {
                case 0x00: //試験ﾓｰﾄﾞ=0(試験ﾓｰﾄﾞOFF)
                    SetTEST_AO_TRIM_test_mode(0x01, callbackAction);//1(試験ﾓｰﾄﾞON) 
                    _need_TakeBack_TEST_AO_TRIM_test_mode_Zero = true;
                    break;
                case 0x01: //試験ﾓｰﾄﾞ=1(試験ﾓｰﾄﾞON)
                    // Mode already on: leave it on after the test. Values other than 0 and 1 leave
                    // the flag as an earlier start set it.
                    _need_TakeBack_TEST_AO_TRIM_test_mode_Zero = false;
                    break;

            }

            if (isManualTest)
            {
                /// CUSTOM 3-8. 試験出力値設定
                ApplyButtonVisibility = System.Windows.Visibility.Visible;
                // BitConverter gives host byte order; SetTEST_AO_TRIM_ao2_test reorders it to
                // big-endian.
                SetTEST_AO_TRIM_ao2_test(BitConverter.GetBytes((float)TestOutPutValuemA), callbackAction);

                GetVariableItems(aOValue);
            }
            else
            {
                // The sweep starts from TestOutPutInit, not the last entered value.
                TestOutPutValuemA = TestOutPutInit;

                /// CUSTOM 3-8. 試験出力値設定
                SetTEST_AO_TRIM_ao2_test(BitConverter.GetBytes((float)TestOutPutValuemA), callbackAction);

                GetVariableItems(aOValue);
                // One-shot timer re-armed by each tick in AutoTestCallback.
                autoTestTimer = new Timer(AutoTestCallback);
                autoTestTimer.Change(autoTestInterval, -1);
            }

            return true;
        }
        /// <summary>
        /// Ends the sweep under the lock before clearing, so no tick writes a new value after
        /// TakeBackTestValue; then restarts observation at once.
        /// </summary>
        public override bool LoopTestStop()
        {
            if (functionId == 9)
            {
                return base.LoopTestStop();
            }

            ExecuteVisiblity = System.Windows.Visibility.Collapsed;
            lock (autoTestLock)
            {
                if (autoTestTimer != null)
                {
                    // Next automatic run starts again from 0 percent.
                    rangeLimit = 0.0F;
                    autoTestTimer.Dispose();
                    autoTestTimer = null;
                }
            }

            TestOutPutValuemA = TestOutPutInit;

            // Runs with the sweep timer already gone and before observation resumes.
            TakeBackTestValue();

            observeTimer.Change(0, -1);
            return true;
        }

        /// <summary>
        /// Writes 0.0 as the test output and, only when LoopTestStart switched test mode on,
        /// switches it back to 0; neither write reports its result.
        /// </summary>
        public override void TakeBackTestValue()
        {
            if (functionId == 9)
            {
                base.TakeBackTestValue();
                return;
            }
            /// CUSTOM 3-9. 試験出力ｸﾘｱ
            SetTEST_AO_TRIM_ao2_test(BitConverter.GetBytes((float)0.000), null);

            /// CUSTOM 3-10. 試験後ｸﾘｱ
            if (_need_TakeBack_TEST_AO_TRIM_test_mode_Zero == true)
            {
                SetTEST_AO_TRIM_test_mode(0x00, null);//試験ﾓｰﾄﾞ=0(試験ﾓｰﾄﾞOFF)
            }
        }

        /// <summary>
        /// Same sweep as the base tick, writing each value with command 0x99 instead; e.g.
        /// percentRange 20 gives 20, 40, 60, 80, 100, 80 and so on.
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
            // Ticks queued from a disposed or replaced timer return here.
            if (!ReferenceEquals(state, autoTestTimer))
            {
                return;
            }

            try
            {
                // rangeLimit and additionalLoop are shared with LoopTestStop and are only touched
                // under autoTestLock.
                var unitRange = percentRange;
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

                /// CUSTOM 3-8. 試験出力値設定
                SetTEST_AO_TRIM_ao2_test(BitConverter.GetBytes((float)TestOutPutValuemA), null);

                GetVariableItems(aOValue);

                // Re-armed as the last step, so a failure above ends the sweep in the catch.
                var timer = state as Timer;
                timer.Change(autoTestInterval, -1);
            }
            catch
            {
                // The timer is dropped, leaving the test mode and last output as they are until
                // LoopTestStop.
                if (autoTestTimer != null)
                {
                    autoTestTimer.Dispose();
                    autoTestTimer = null;
                }
            }
            }
        }

        #region CUSTOM 3-8. 試験出力値設定

        /// <summary>
        /// Reverses the caller's array in place before sending, so it must be a fresh host-order
        /// array; e.g. 4.0 becomes the payload 75 49 40 80 00 00, with 0x49 being 'I'.
        /// </summary>
        private void SetTEST_AO_TRIM_ao2_test(byte[] requestData, Action<bool> callbackAction = null)
        {
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(requestData);
            }
            //ループ試験で無限に出力し続けることはないので、マルチコマンド化はしない
            requestData = (new byte[] { 0x75, (byte)'I' }).Concat(requestData).ToArray();

            // callbackAction gets the CommunicationErrorCheck result for this write.
            mainWindow.CommunicationDevice(0x99, requestData, (response, responseCode, deviceStatus, commError) =>
            {
                var bResult = CommunicationErrorCheck(responseCode);
                if (callbackAction != null)
                {
                    callbackAction(bResult);
                }
            });
        }

        #endregion CUSTOM 3-8. 試験出力値設定

        #region CUSTOM 3-6. 試験ﾓｰﾄﾞ設定

        /// <summary>
        /// Three-byte payload: 0x75, 'D' and the mode byte, where the callers use 1 for on and 0
        /// for off.
        /// </summary>
        private void SetTEST_AO_TRIM_test_mode(byte data, Action<bool> callbackAction = null)
        {
            byte[] requestData = new byte[3];
            requestData[0] = 0x75;
            requestData[1] = (byte)'D';
            requestData[2] = data;

            mainWindow.CommunicationDevice(0x9A, requestData, (response, responseCode, deviceStatus, commError) =>
            {
                var bResult = CommunicationErrorCheck(responseCode);
                if (callbackAction != null)
                {
                    callbackAction(bResult);
                }
            });
        }
        #endregion CUSTOM 3-6. 試験ﾓｰﾄﾞ設定

        #region CUSTOM 3-7. 試験ﾓｰﾄﾞ読込

        /// <summary>
        /// Sends 0x75 and 'D' with command 0x86 and on success takes the mode from the response;
        /// returns false on failure or when the reply has not arrived before the call returns.
        /// </summary>
        private bool GetTEST_AO_TRIM_test_mode(ref byte test_mode, Action<bool> callbackAction = null)
        {
            byte[] requestData = new byte[2];
            requestData[0] = 0x75;
            requestData[1] = (byte)'D';

            bool ret = false;
            byte tmp = 0;

            mainWindow.CommunicationDevice(0x86, requestData, (response, responseCode, deviceStatus, commError) =>
            {
                ret = CommunicationErrorCheck(responseCode);
                if (ret)
                {
                    // Byte 4 of the response holds the mode, so a successful response must be at
                    // least five bytes long.
                    tmp = response[4];
                }
                if (callbackAction != null)
                {
                    callbackAction(ret);
                }
            });

            // Both results fall back to 0 and false if the callback has not run yet.
            test_mode = tmp;
            return ret;
        }
        #endregion CUSTOM 3-7. 試験ﾓｰﾄﾞ読込
    }
}
