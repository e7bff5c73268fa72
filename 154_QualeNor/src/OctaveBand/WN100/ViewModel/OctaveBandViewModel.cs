/*
 * Drives the octave band screen. It reads packed band data, the measurement time and the
 * measurement period from the instrument, passes them to three child view models (band table,
 * graph and sound level table), and exports their contents to CSV. Initialize must run first,
 * because it creates the communication object and the child view models and hooks the adaptor's
 * close and online-state callbacks. The commands move FunctionState among STOP, START, PAUSE and
 * RUNNING. Start creates a timer that calls GetOctaveBandData repeatedly, while Refresh calls it
 * once. A failed read, or the device going offline, sets ERROR and disposes the timer; coming back
 * online sets PAUSE.
 */
using QualeNor.Common.WN100.Common;
using QualeNor.Common.WN100.DataAccess;
using QualeNor.Common.WN100.DataAccess.Parsers;
using QualeNor.Common.WN100.Models;
using QualeNor.OctaveBand.WN100.Models;
using QualeNor.SoundLevel.WN100.ViewModel;
using QualeNor.WN100.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using QualeNor.Common.WN100.Resources;
using System.Windows;

namespace QualeNor.OctaveBand.WN100.ViewModel
{
    public class OctaveBandViewModel : ObservableObject
    {
        /// <summary>
        /// At most one timer exists at a time. StartAutoRefresh disposes any old timer before
        /// creating a new one, and OnCloseFunction disposes the timer and nulls this field.
        /// </summary>
        private Timer autoRefreshTimer;
        private WN100QualeNorCommunication WN100QualeNorCommunication;
        private FunctionState functionState;
        private IList<int> autoRefreshIntervalList;
        private OctaveBandTableViewModel octaveBandTableViewModel;
        private OctaveBandGraphViewModel octaveBandGraphViewModel;
        private OctaveBandSoundLevelTableViewModel octaveBandSoundLevelTableViewModel;
        private IList<PackedData> packedDataList;
        private int autoRefreshInterval = SettingsConst.AutoRefreshInterval;
        private string communicationMessage=string.Empty;
        /// <summary>
        /// Starts at 0. A null assigned through the setter is turned back into 0 by the getter.
        /// </summary>
        private ushort? measurementPeriod = 0;

        private IFunctionAdaptor FunctionAdaptor { get; set; }
        
        public FunctionState FunctionState 
        {
            get { return functionState; } 
            set 
            { 
                functionState = value;
                // Each assignment rewrites CommunicationMessage: RUNNING shows the busy text, and
                // every other state, including STOP and START, shows the CommunicationError
                // resource text. InvalidateRequerySuggested makes WPF re-run the commands'
                // CanExecute checks, so buttons enable or disable for the new state.
                if (functionState == FunctionState.RUNNING)
                {
                    CommunicationMessage = QualeNor.Common.WN100.Resources.DisplayParResource.CommunicationBusy;
                }
                else 
                {
                    CommunicationMessage = QualeNor.Common.WN100.Resources.DisplayParResource.CommunicationError;
                }
                CommandManager.InvalidateRequerySuggested();
                RaisePropertyChanged("FunctionState");
            } 
        }

        public int AutoRefreshInterval
        {
            get { return this.autoRefreshInterval; }
            set
            {
                this.autoRefreshInterval = value;
                RaisePropertyChanged("AutoRefreshInterval");
            }
        }

        public string CommunicationMessage
        {
            get { return this.communicationMessage; }
            set
            {
                this.communicationMessage = value;
                RaisePropertyChanged("CommunicationMessage");
            }
        }
   
        public IList<int> AutoRefreshIntervalList
        {
            get
            {
                // Built on first read by copying each value of
                // SettingsConst.AutoRefreshIntervalList into a new list, so later Adds to this
                // list leave the settings list unchanged.
                if (this.autoRefreshIntervalList == null)
                {
                    this.autoRefreshIntervalList = new List<int>();
                    foreach (var item in SettingsConst.AutoRefreshIntervalList)
                    {
                        this.autoRefreshIntervalList.Add(item);
                    }
                }

                return this.autoRefreshIntervalList;
            }
            set
            {
                this.autoRefreshIntervalList = value;
                RaisePropertyChanged("AutoRefreshIntervalList");
            }
        }

        public ushort? MeasurementPeriod
        {
            get
            {
                // Null is replaced by 0 here without a change notice.
                if (null == this.measurementPeriod)
                {
                    measurementPeriod = 0;
                }
                return this.measurementPeriod;
            }
            set
            {
                this.measurementPeriod = value;
                RaisePropertyChanged("MeasurementPeriod");
            }
        }

        public OctaveBandTableViewModel OctaveBandTableViewModel
        {
            get { return this.octaveBandTableViewModel; }
            set
            {
                this.octaveBandTableViewModel = value;
                RaisePropertyChanged("OctaveBandTableViewModel");
            }
        }

        public OctaveBandGraphViewModel OctaveBandGraphViewModel
        {
            get { return this.octaveBandGraphViewModel; }
            set
            {
                this.octaveBandGraphViewModel = value;
                RaisePropertyChanged("OctaveBandGraphViewModel");
            }
        }

        public OctaveBandSoundLevelTableViewModel OctaveBandSoundLevelTableViewModel
        {
            get { return this.octaveBandSoundLevelTableViewModel; }
            set
            {
                this.octaveBandSoundLevelTableViewModel = value;
                RaisePropertyChanged("OctaveBandSoundLevelTableViewModel");
            }
        }

        public IList<PackedData> PackedDataList
        {
            get
            {
                if (this.packedDataList == null)
                {
                    this.packedDataList = new List<PackedData>();
                }
                return this.packedDataList;
            }
            set
            {
                this.packedDataList = value;
                RaisePropertyChanged("PackedDataList");
            }
        }

        public ICommand StartCommand
        {
            get
            {
                // A new RelayCommand is built on each read. Its CanExecute allows starting only
                // from STOP or PAUSE, so START, RUNNING and ERROR all block it.
                return new RelayCommand(obj =>
                {
                    this.StartAutoRefresh();
                }, arg =>
                {
                    return this.FunctionState == FunctionState.STOP || this.FunctionState == FunctionState.PAUSE;
                });
            }
        }

        private void StartAutoRefresh()
        {
            // Stops and disposes any existing timer first, so two timers never poll at once.
            if (this.autoRefreshTimer != null)
            {
                this.autoRefreshTimer.Change(-1, -1);
                this.autoRefreshTimer.Dispose();
                this.autoRefreshTimer = null;
            }

            this.FunctionState = FunctionState.START;
            // A due time of 0 fires the first read immediately. The period is AutoRefreshInterval
            // times SettingsConst.TimeUnitConvertCoef milliseconds; for example, an interval of 2
            // with a coefficient of 1000 would read every 2000 ms. The callback runs on a
            // thread-pool thread, not on the UI thread.
            this.autoRefreshTimer = new Timer(
                (obj) =>
                {
                    GetOctaveBandData();
                }, null, 0, AutoRefreshInterval * SettingsConst.TimeUnitConvertCoef);
        }

        public ICommand PauseCommand
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    this.PauseAutoRefresh();
                }, arg =>
                {
                    // Pause is offered only while auto refresh is in START.
                    return this.functionState == FunctionState.START;
                });
            }
        }

        private void PauseAutoRefresh()
        {
            // Disposing through StopAutoFreshTimer leaves the timer field null, so a later Start
            // creates a fresh timer.
            this.FunctionState = FunctionState.PAUSE;
            this.StopAutoFreshTimer();
        }

        public ICommand RefreshCommand
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    this.ManualRefresh();
                }, arg =>
                {
                    // A manual refresh is allowed only from STOP or PAUSE; in START the timer is
                    // already reading.
                    return (this.functionState == FunctionState.STOP || this.functionState == FunctionState.PAUSE)
                    && this.functionState != FunctionState.ERROR;
                });
            }
        }

        /// <summary>
        /// Reads synchronously on the calling thread. RUNNING is set first so the commands disable
        /// during the read. Afterwards the state falls back to STOP unless the read set ERROR, so a
        /// refresh started from PAUSE ends in STOP.
        /// </summary>
        private void ManualRefresh()
        {
            this.FunctionState = FunctionState.RUNNING;
            this.GetOctaveBandData();

            if (this.FunctionState != FunctionState.ERROR)
            {
                this.FunctionState = FunctionState.STOP;
            }
        }

        public ICommand SaveToCSVCommand
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    this.ExportCSV();
                }, arg =>
                {
                    // Export is blocked during a manual read and after a communication error.
                    return this.FunctionState != FunctionState.RUNNING
                    && this.functionState != FunctionState.ERROR;
                });
            }
        }

        /// <summary>
        /// The file object is filled from the current tables before the dialog opens; if the user
        /// cancels, nothing is written. If SaveToCSV returns false, a message box shows the
        /// resource message followed by the file's ErrorMessage.
        /// </summary>
        private void ExportCSV()
        {
            OctaveBandDataFile file = new OctaveBandDataFile();
            this.GetOctaveBandDataFile(ref file);

            string filename = string.Empty;
            if (file.SaveFileDialog(out filename))
            {
                if (!file.SaveToCSV(filename))
                {
                    string strTemp = QualeNor.Common.WN100.Resources.DisplayParResource.ErrorMsgFailedToSaveCSVFile + file.ErrorMessage;
                    MessageBox.Show(strTemp);
                }
            }
        }

        /// <summary>
        /// Builds one OctaveBandData per table row, the left list first and then the right list, so
        /// the CSV band columns follow that order. Each entry takes LAeq, LCeq and LCpeak from the
        /// last row of the sound level table, and Last() throws if that table is empty. The dashes
        /// in the timestamp are replaced with slashes, giving the yyyy/MM/dd HH:mm:ss form that
        /// SaveBandDatas splits at the space.
        /// </summary>
        private void GetOctaveBandDataFile(ref OctaveBandDataFile dataFile)
        {
            foreach (OctaveBandTableData tableLeft in this.octaveBandTableViewModel.OctaveBandTableDataListLeft)
            {
                OctaveBandData data = new OctaveBandData
                {
                    Label = tableLeft.OctaveBandCenter,
                    OctaveBandDisplayValue = tableLeft.SoundLevel,
                    TimeStamp = tableLeft.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss").Replace("-", "/"),
                    LaeqTDisplayValue = this.OctaveBandSoundLevelTableViewModel.SoundLevelTableDataList.Last().LaeqTDisplayValue,
                    LceqTDisplayValue = this.OctaveBandSoundLevelTableViewModel.SoundLevelTableDataList.Last().LceqTDisplayValue,
                    LcpeakDisplayValue = this.OctaveBandSoundLevelTableViewModel.SoundLevelTableDataList.Last().LcpeakDisplayValue
                };
                dataFile.OctaveBandDatas.Add(data);
            }

            foreach (OctaveBandTableData tableRight in this.octaveBandTableViewModel.OctaveBandTableDataListRight)
            {
                OctaveBandData data = new OctaveBandData
                {
                    Label = tableRight.OctaveBandCenter,
                    OctaveBandDisplayValue = tableRight.SoundLevel,
                    TimeStamp = tableRight.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss").Replace("-", "/"),
                    LaeqTDisplayValue = this.OctaveBandSoundLevelTableViewModel.SoundLevelTableDataList.Last().LaeqTDisplayValue,
                    LceqTDisplayValue = this.OctaveBandSoundLevelTableViewModel.SoundLevelTableDataList.Last().LceqTDisplayValue,
                    LcpeakDisplayValue = this.OctaveBandSoundLevelTableViewModel.SoundLevelTableDataList.Last().LcpeakDisplayValue
                };
                dataFile.OctaveBandDatas.Add(data);
            }
        }

        /// <summary>
        /// Must run before any command or refresh, because it creates the communication object and
        /// the child view models that GetOctaveBandData and the export rely on. The adaptor's close
        /// and online-state callbacks are pointed at this instance. The state starts at STOP, so
        /// Start and Refresh are enabled.
        /// </summary>
        public void Initialize(IFunctionAdaptor functionAdaptor)
        {
            this.FunctionAdaptor = functionAdaptor;
            this.WN100QualeNorCommunication = new WN100QualeNorCommunication(this.FunctionAdaptor);
            this.FunctionAdaptor.OnClose = this.OnCloseFunction;
            this.FunctionAdaptor.OnOnlineStateChanged = this.OnOnlineStateChanged;
            this.FunctionState = FunctionState.STOP;

            this.OctaveBandTableViewModel = new OctaveBandTableViewModel();
            this.OctaveBandTableViewModel.Initial();

            this.OctaveBandGraphViewModel = new OctaveBandGraphViewModel();
            this.OctaveBandGraphViewModel.Initial();

            this.OctaveBandSoundLevelTableViewModel = new OctaveBandSoundLevelTableViewModel();
            this.OctaveBandSoundLevelTableViewModel.Initial();
        }

        /// <summary>
        /// Each attempt reads three parameters joined with &amp;&amp;, which short-circuits: if the
        /// packedData read fails, the other two reads are skipped. The timestamp is converted and
        /// all three child view models are updated only after every read succeeds.
        /// </summary>
        private void GetOctaveBandData()
        {
            // Create values
            PackedData packedData = new PackedData();
            DateTime? measurementTime = null;
            ushort? tmpMeasurementPeriod = null;

            // Get values
            bool readStatus = this.WN100QualeNorCommunication.ReadParameter<PackedData>(new PackedDataParser(), @"packedData", out packedData)
                           && this.WN100QualeNorCommunication.ReadParameter<DateTime?>(new DateTimeParser(), @"measurementTime", out measurementTime)
                           && this.WN100QualeNorCommunication.ReadParameter<ushort?>(new UInt16Parser(), @"measurementPeriod", out tmpMeasurementPeriod);
            if (!readStatus)
            {
                // After the first failed attempt, up to SettingsConst.RetryTimes more attempts
                // follow; for example, a value of 3 allows four attempts in total.
                for (int i = 0; i < SettingsConst.RetryTimes; i++)
                {
                    readStatus = this.WN100QualeNorCommunication.ReadParameter<PackedData>(new PackedDataParser(), @"packedData", out packedData)
                              && this.WN100QualeNorCommunication.ReadParameter<DateTime?>(new DateTimeParser(), @"measurementTime", out measurementTime)
                              && this.WN100QualeNorCommunication.ReadParameter<ushort?>(new UInt16Parser(), @"measurementPeriod", out tmpMeasurementPeriod);
                    if (readStatus)
                    {
                        break;
                    }
                }
            }

            // Check communication error
            if (!readStatus)
            {
                // After all attempts fail, ERROR disables Start, Refresh and Save, and disposing
                // the timer ends polling until OnOnlineStateChanged sets PAUSE.
                this.FunctionState = FunctionState.ERROR;
                this.StopAutoFreshTimer();
                return;
            }

            // Set values
            this.MeasurementPeriod = tmpMeasurementPeriod;
            // A successful read is taken to carry a measurement time, since Value throws if the
            // parsed time is null. The time is stored in the same yyyy/MM/dd HH:mm:ss form that
            // the export uses.
            packedData.TimeStamp = measurementTime.Value.ToString("yyyy-MM-dd HH:mm:ss").Replace("-", "/");
            // All three child view models receive the same PackedData object before any of them
            // refreshes, so the views redraw from one read.
            this.OctaveBandTableViewModel.SetPackedData(packedData);
            this.OctaveBandGraphViewModel.SetPackedData(packedData);
            this.OctaveBandSoundLevelTableViewModel.SetPackedData(packedData);

            // Refresh view
            this.RefreshView();
        }

        private void StopAutoFreshTimer()
        {
            // The result of OnCloseFunction is discarded here.
            this.OnCloseFunction();
        }

        private void RefreshView()
        {
            this.OctaveBandTableViewModel.RefreshView();
            this.OctaveBandGraphViewModel.RefreshView();
            this.OctaveBandSoundLevelTableViewModel.RefreshView();
        }

        /// <summary>
        /// Also serves as the adaptor's close callback. Change(-1, -1) stops further callbacks
        /// before Dispose, and nulling the field lets StartAutoRefresh and OnOnlineStateChanged see
        /// that no timer exists. Returns true whether or not a timer existed.
        /// </summary>
        public bool OnCloseFunction()
        {
            if (this.autoRefreshTimer != null)
            {
                this.autoRefreshTimer.Change(-1, -1);
                this.autoRefreshTimer.Dispose();
                this.autoRefreshTimer = null;
            }

            return true;
        }

        public bool OnOnlineStateChanged(bool onlineState)
        {
            // Going offline sets ERROR and disposes any timer. Coming online sets PAUSE, which
            // clears ERROR and enables Start and Refresh again. Every path returns true.
            if (!onlineState)
            {
                this.FunctionState = FunctionState.ERROR;
                if (this.autoRefreshTimer == null)
                {
                    return true;
                }
                else
                {
                    this.StopAutoFreshTimer();
                }
            }
            else
            {
                this.FunctionState = FunctionState.PAUSE;
            }

            return (true);
        }
    }
}
