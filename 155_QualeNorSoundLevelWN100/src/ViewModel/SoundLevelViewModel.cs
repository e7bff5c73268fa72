/*
 * Runs the sound level screen: it polls the device for packed readings, keeps a bounded history of
 * them and pushes that history into the bar, trend and table view models. A System.Threading.Timer
 * calls GetSoundLevelData on thread-pool threads, and the Refresh command calls it directly. Each
 * call reads three parameters with retries, appends the result under packedDataListLock and hands
 * the list to the child view models. FunctionState drives the command enable rules and the status
 * message, and entering ERROR stops polling. An Initialize overload must run first, and only the
 * one taking an adaptor creates the communication object that Start and Refresh require.
 */
using System;
using QualeNor.Common.WN100.Common;
using QualeNor.Common.WN100.Models;
using QualeNor.SoundLevel.WN100.Models;
using QualeNor.WN100.Interface;
using QualeNor.Common.WN100.Resources;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using QualeNor.Common.WN100.DataAccess;
using QualeNor.Common.WN100.DataAccess.Parsers;
using System.Threading;
using Welbetor.Dtm.EddlViewControl.Charting;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;

namespace QualeNor.SoundLevel.WN100.ViewModel
{
    public class SoundLevelViewModel : ObservableObject
    {
        #region public properties

        /// <summary>
        /// Set only by Initialize(IFunctionAdaptor), which also points the adaptor's close and
        /// online-state callbacks back at this class.
        /// </summary>
        private IFunctionAdaptor FunctionAdaptor { get; set; }

        /// <summary>
        /// Gets or sets the function state.
        /// </summary>
        public FunctionState FunctionState
        {
            get
            {
                return this.functionState;
            }

            // There is no equality check, so every assignment rewrites the message, raises the
            // change and makes WPF re-query CanExecute on all commands. Setting ERROR also stops
            // the polling timer, so callers that set ERROR need not stop it themselves.
            set
            {
                functionState = value;
                if (functionState == FunctionState.BUSY)
                {
                    CommunicationMessage = DisplayParResource.CommunicationBusy;
                }
                else if (functionState == FunctionState.ERROR)
                {
                    StopAutoFreshTimer();
                    CommunicationMessage = DisplayParResource.CommunicationError;
                }
                else
                {
                    CommunicationMessage = string.Empty;
                }

                CommandManager.InvalidateRequerySuggested();
                this.RaisePropertyChanged("FunctionState");
            }
        }

        /// <summary>
        /// Gets or sets the communication message.
        /// </summary>
        public string CommunicationMessage
        {
            get
            {
                return communicationMessage;
            }
            set
            {
                communicationMessage = value;
                this.RaisePropertyChanged("CommunicationMessage");
            }
        }

        /// <summary>
        /// Gets or sets the auto refresh interval.
        /// </summary>
        public int AutoRefreshInterval
        {
            get
            {
                return autoRefreshInterval;
            }
            set
            {
                autoRefreshInterval = value;
                this.RaisePropertyChanged("AutoRefreshInterval");
            }
        }

        /// <summary>
        /// Gets or sets the auto refresh interval list.
        /// </summary>
        public IList<int> AutoRefreshIntervalList
        {
            get
            {
                // Built once, on first read, as a copy of the configured choices. The setter
                // replaces the whole list.
                if (autoRefreshIntervalList == null)
                {
                    autoRefreshIntervalList = new List<int>();
                    foreach (int i in SettingsConst.AutoRefreshIntervalList)
                    {
                        autoRefreshIntervalList.Add(i);
                    }
                }
                return autoRefreshIntervalList;
            }
            set
            {
                autoRefreshIntervalList = value;
                this.RaisePropertyChanged("AutoRefreshIntervalList");
            }
        }

        /// <summary>
        /// Gets or sets the measurement period.
        /// </summary>
        public ushort? MeasurementPeriod
        {
            get
            {
                // A null value is turned into 0 on read and stored, so bindings never see null
                // even after null was assigned.
                if (!measurementPeriod.HasValue)
                {
                    measurementPeriod = 0;
                }

                return measurementPeriod;
            }
            set
            {
                measurementPeriod = value;
                this.RaisePropertyChanged("MeasurementPeriod");
            }
        }

        /// <summary>
        /// Set the communication state.
        /// </summary>
        /// <param name="onlineState">device is visited or not</param>
        /// <returns>always return true</returns>
        public bool OnOnlineStateChanged(bool onlineState)
        {
            // Coming online moves to STOP, which enables Start and Refresh. Going offline moves to
            // ERROR, which disables them and already stops the timer through the FunctionState
            // setter. The method always returns true.
            if (onlineState == true)
            {
                FunctionState = FunctionState.STOP;
            }
            else
            {
                FunctionState = FunctionState.ERROR;
                if (autoRefreshTimer != null)
                {
                    StopAutoFreshTimer();
                }
            }
            return true;
        }
        public bool OnCloseFunction()
        {
            if (autoRefreshTimer != null)
            {
                // Change(-1, -1) halts further ticks before Dispose, but a tick already running is
                // not waited for. Clearing the field makes repeat calls do nothing and lets
                // StartAutoRefresh create a fresh timer.
                autoRefreshTimer.Change(-1, -1);
                autoRefreshTimer.Dispose();
                autoRefreshTimer = null;
            }
            return true;
        }

        private void StopAutoFreshTimer()
        {
            OnCloseFunction();
        }

        public SoundLevelBarViewModel SoundLevelBarViewModel
        {
            get
            {
                return soundLevelBarViewModel;
            }
            set
            {
                soundLevelBarViewModel = value;
                this.RaisePropertyChanged("SoundLevelBarViewModel");
            }
        }

        public SoundLevelTrendViewModel SoundLevelTrendViewModel
        {
            get
            {
                return soundLevelTrendViewModel;
            }
            set
            {
                soundLevelTrendViewModel = value;
                this.RaisePropertyChanged("SoundLevelTrendViewModel");
            }
        }

        public SoundLevelTableViewModel SoundLevelTableViewModel
        {
            get
            {
                return soundLevelTableViewModel;
            }
            set
            {
                soundLevelTableViewModel = value;
                this.RaisePropertyChanged("SoundLevelTableViewModel");
            }
        }

        public IList<PackedData> PackedDataList
        {
            get
            {
                // Never returns null, because the list is created on first read. Timer ticks, the
                // Refresh command and the CSV export all reach it, so changes and reads go through
                // packedDataListLock.
                if (packedDataList == null)
                {
                    packedDataList = new List<PackedData>();
                }
                return packedDataList;
            }
            set
            {
                packedDataList = value;
                this.RaisePropertyChanged("PackedDataList");
            }
        }

        #endregion


        #region commands

        /// <summary>
        /// Gets the start command.
        /// </summary>
        public ICommand StartCommand
        {
            get
            {
                // A new command object is returned on every read. Start is enabled only in IDLE or
                // STOP, and only after Initialize(IFunctionAdaptor) has created the communication
                // object.
                return new RelayCommand(
                    obj => this.StartAutoRefresh(),
                    arg => (FunctionState == FunctionState.IDLE || FunctionState == FunctionState.STOP) && FunctionState != FunctionState.ERROR && WN100QualeNorCommunication != null);
            }
        }
        private void StartAutoRefresh()
        {
            // Any existing timer is disposed first, so at most one timer polls at a time. The
            // history is then cleared and the axis window resized before the first tick. A due
            // time of 0 makes the first read happen at once on a thread-pool thread, and later
            // reads follow every AutoRefreshInterval × TimeUnitConvertCoef milliseconds.
            StopAutoFreshTimer();

            FunctionState = FunctionState.ACTIVE;
            UpdateDisplayLength();

            // Create timer
            this.autoRefreshTimer = new System.Threading.Timer(obj =>
            {
                GetSoundLevelData();
            }, null, 0, AutoRefreshInterval * SettingsConst.TimeUnitConvertCoef);
        }

        private void UpdateDisplayLength()
        {
            // The history is cleared so the new run starts from an empty chart.
            lock (packedDataListLock)
            {
                PackedDataList.Clear();
            }
            foreach (DataSeries ds in this.SoundLevelTrendViewModel.DataSeries)
            {
                // The window is interval × coefficient × ScreenPointsCount milliseconds. For
                // example, an interval of 2 with a coefficient of 1000 and 60 points gives 120,000
                // ms, two minutes. All three series share one X axis, so the same value is written
                // to it three times and ResetCurrentScaleValue is called each time.
                TimeSpan interval = TimeSpan.FromMilliseconds(AutoRefreshInterval * SettingsConst.TimeUnitConvertCoef * SettingsConst.ScreenPointsCount);
                (ds.XAxis as StripLinearXAxis).DisplayLength = interval;
                (ds.XAxis as StripLinearXAxis).ResetCurrentScaleValue();
            }
        }

        /// <summary>
        /// Gets the pause command.
        /// </summary>
        public ICommand PauseCommand
        {
            get
            {
                return new RelayCommand(
                    obj => this.PauseAutoRefresh(),
                    arg => (FunctionState == FunctionState.ACTIVE));
            }
        }

        private void PauseAutoRefresh()
        {
            FunctionState = FunctionState.STOP;
            // The timer is only disabled, not disposed; Start later disposes it and builds a new
            // one. Pause is enabled only in ACTIVE, which only StartAutoRefresh sets, right before
            // it creates the timer.
            autoRefreshTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Gets the refresh command.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return new RelayCommand(
                    obj => ManualRefresh(),
                    arg => (FunctionState == FunctionState.IDLE || FunctionState == FunctionState.STOP) && FunctionState != FunctionState.ERROR && WN100QualeNorCommunication != null); ;
            }
        }

        private void ManualRefresh()
        {
            // The read runs synchronously on the thread that executes the command. If
            // GetSoundLevelData failed, it has set ERROR, and that state is kept. Otherwise the
            // state returns to IDLE, so a manual refresh never leaves polling active.
            FunctionState = FunctionState.BUSY;
            GetSoundLevelData();
            if (FunctionState != FunctionState.ERROR)
            {
                FunctionState = FunctionState.IDLE;
            }
        }

        /// <summary>
        /// Gets the SaveToCSV command.
        /// </summary>
        public ICommand SaveToCSVCommand
        {
            get
            {
                // Export is allowed while polling is active; the lock in GetSoundLevelDataFile
                // keeps timer ticks from changing the history mid-copy.
                return new RelayCommand(
                    obj => ExportCSV(),
                    arg => (FunctionState != FunctionState.BUSY && FunctionState != FunctionState.ERROR));
            }
        }

        private void ExportCSV()
        {
            // The rows are copied before the dialog opens, so data arriving while the dialog is
            // shown is not in the file. A failed save shows the resource message followed by the
            // file object's error text, and cancelling the dialog does nothing.
            SoundLevelDataFile sld = new SoundLevelDataFile();
            GetSoundLevelDataFile(ref sld);
            string fileName = string.Empty;
            if (sld.SaveFileDialog(out fileName))
            {
                if (!sld.SaveToCSV(fileName))
                {
                    MessageBox.Show(DisplayParResource.ErrorMsgFailedToSaveCSVFile + sld.ErrorMessage);
                }
            }
        }

        private void GetSoundLevelDataFile(ref SoundLevelDataFile dataFile)
        {
            if (PackedDataList == null)
            {
                return;
            }
            lock (packedDataListLock)
            {
                // Walks from newest to oldest, so the file lists the latest reading first.
                for (int i = PackedDataList.Count - 1; i >= 0; i--)
                {
                    SoundLevelData d = new SoundLevelData();
                    d.TimeStamp = PackedDataList[i].TimeStamp;
                    d.LaeqTDisplayValue = PackedDataList[i].La;
                    d.LceqTDisplayValue = PackedDataList[i].Lc;
                    d.LcpeakDisplayValue = PackedDataList[i].Lcp;
                    dataFile.SoundLevelDataList.Add(d);
                }
            }

        }

        /// <summary>
        /// initial when open no comm dtm
        /// </summary>
        public void Initialize()
        {
            // This overload creates no communication object, so Start and Refresh stay disabled
            // and only the display parts are built.
            FunctionState = FunctionState.IDLE;

            SoundLevelBarViewModel = new SoundLevelBarViewModel();
            SoundLevelBarViewModel.Initial();


            SoundLevelTrendViewModel = new SoundLevelTrendViewModel();
            SoundLevelTrendViewModel.Initial();

            SoundLevelTableViewModel = new SoundLevelTableViewModel();
            SoundLevelTableViewModel.Initial();



        }
        /// <summary>
        /// Initialize the sound level function.
        /// </summary>
        /// <param name="functionAdaptor">The function adaptor</param>
        public void Initialize(IFunctionAdaptor functionAdaptor)
        {
            FunctionAdaptor = functionAdaptor;
            // The communication object wraps the adaptor; once it exists, Start and Refresh can
            // become enabled.
            WN100QualeNorCommunication = new WN100QualeNorCommunication(FunctionAdaptor);

            // After this, closing the function disposes the timer, and online-state changes switch
            // between STOP and ERROR.
            FunctionAdaptor.OnClose = OnCloseFunction;
            FunctionAdaptor.OnOnlineStateChanged = OnOnlineStateChanged;

            FunctionState = FunctionState.IDLE;

            SoundLevelBarViewModel = new SoundLevelBarViewModel();
            SoundLevelBarViewModel.Initial();

            SoundLevelTrendViewModel = new SoundLevelTrendViewModel();
            SoundLevelTrendViewModel.Initial();

            SoundLevelTableViewModel = new SoundLevelTableViewModel();
            SoundLevelTableViewModel.Initial();



        }
        /// <summary>
        /// Get sound level data.
        /// </summary>
        private void GetSoundLevelData()
        {
            PackedData data = new PackedData();
            DateTime? measurementTime = null;
            ushort? measurementPeriod = null;

            // The three reads run in order, and && skips the rest once one fails. After a failed
            // round, up to RetryTimes more full rounds repeat all three reads, so a RetryTimes of
            // 3 allows at most four rounds.
            bool result = WN100QualeNorCommunication.ReadParameter<PackedData>(new PackedDataParser(), "packedData", out data);
            result = result && WN100QualeNorCommunication.ReadParameter<DateTime?>(new DateTimeParser(), "measurementTime", out measurementTime);
            result = result && WN100QualeNorCommunication.ReadParameter<ushort?>(new UInt16Parser(), "measurementPeriod", out measurementPeriod);

            if (result == false)
            {
                for (int i = 0; i < SettingsConst.RetryTimes; i++)
                {
                    result = WN100QualeNorCommunication.ReadParameter<PackedData>(new PackedDataParser(), "packedData", out data);
                    result = result && WN100QualeNorCommunication.ReadParameter<DateTime?>(new DateTimeParser(), "measurementTime", out measurementTime);
                    result = result && WN100QualeNorCommunication.ReadParameter<ushort?>(new UInt16Parser(), "measurementPeriod", out measurementPeriod);
                    if (result == true)
                    {
                        break;
                    }
                }
            }

            if (result == false)
            {
                // Setting ERROR already stops the timer; the history and the child views are left
                // as they were.
                FunctionState = FunctionState.ERROR;
                StopAutoFreshTimer();
                return;
            }

            MeasurementPeriod = measurementPeriod;

            // The timestamp is stored as slash-separated text. The trend view parses it back with
            // Convert.ToDateTime, while the table and the CSV export receive the text as is.
            data.TimeStamp = measurementTime.Value.ToString("yyyy-MM-dd HH:mm:ss").Replace("-", "/");

            // Timer ticks run on thread-pool threads and may overlap one another, a manual
            // refresh or the CSV export, so the history is changed and read under one lock.
            lock (packedDataListLock)
            {
                // Keeps the history at no more than PointsSum entries: at the limit the oldest
                // entry is removed before the new one is added. With a limit of 100 and 100 stored
                // entries, the count stays at 100.
                if (PackedDataList.Count >= SettingsConst.PointsSum)
                {
                    PackedDataList.RemoveAt(0);
                }
                PackedDataList.Add(data);

                // The children are updated inside the lock so they see a list that no other tick
                // is changing. The trend view copies the list before handing its rebuild to the UI
                // thread.
                SoundLevelBarViewModel.SetPackedData(data);
                SoundLevelTrendViewModel.SetPackedData(PackedDataList);
                SoundLevelTableViewModel.SetPackedData(PackedDataList);
            }

            // Redraw requests go out only after the lock is released.
            RefreshView();
        }

        /// <summary>
        /// refresh the progress bar, strip chart and table.
        /// </summary>
        private void RefreshView()
        {
            // Each child redraws from the data set above; the table is reached through its field
            // rather than the property.
            SoundLevelBarViewModel.RefreshView();
            SoundLevelTrendViewModel.RefreshView();

            this.soundLevelTableViewModel.RefreshView();
        }
        #endregion

        #region private fields
        /// <summary>
        /// Null whenever no polling is set up; OnCloseFunction disposes and clears it.
        /// </summary>
        private System.Threading.Timer autoRefreshTimer;
        private WN100QualeNorCommunication WN100QualeNorCommunication;
        private FunctionState functionState;
        private IList<int> autoRefreshIntervalList;
        private SoundLevelBarViewModel soundLevelBarViewModel;
        private SoundLevelTrendViewModel soundLevelTrendViewModel;
        private SoundLevelTableViewModel soundLevelTableViewModel;
        private IList<PackedData> packedDataList;
        /// <summary>
        /// Guards packedDataList across timer ticks, manual refresh, the display-length reset and
        /// the CSV export.
        /// </summary>
        private readonly object packedDataListLock = new object();
        private string communicationMessage = string.Empty;
        /// <summary>
        /// Starts at the configured default; both the timer period and the trend window are derived
        /// from it.
        /// </summary>
        private int autoRefreshInterval = SettingsConst.AutoRefreshInterval;
        private ushort? measurementPeriod = 0;
        #endregion
    }
}
