/*
 * Presents a device's condensed status bits to a WPF view. It builds a flat list and a one-level
 * tree of status entries from the model, then keeps them current from three dispatcher timers that
 * refresh the status map, the alarm bits and the process variables on pool threads. The
 * constructor wires the model's simulation event and the timers, then calls Initialize, whose
 * first background load runs RefreshMapping before RefreshAlarm and starts the timers afterwards.
 * RefreshAlarm copies the device's status byte array into each tree node's Alarm flag and derives
 * the simulation modes, the four overall flags and, through ErrorString, the alarm-number text.
 * The IsChecked flags filter that text, and each timer tick is skipped while the model reports a
 * user request in progress.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Collections.Generic;
using CondensedStatus.BL;
using Welbetor.Dtm.CondensedStatus.Infrastructure;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace CondensedStatus.UI
{
    /// <summary>
    /// Raises PropertyChanged by name string for every bindable property; DiagList and DiagData are
    /// created once in the constructor and filled by Initialize.
    /// </summary>
    public class CondensedStatusObserveViewModel : INotifyPropertyChanged
    {
        #region  | Event 

        /// <summary>
        /// Backing delegate for PropertyChanged; the explicit add and remove accessors combine and
        /// remove handlers on it directly.
        /// </summary>
        private PropertyChangedEventHandler m_PropertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { this.m_PropertyChanged += value; }
            remove { this.m_PropertyChanged -= value; }
        }

        /// <summary>
        /// Raises PropertyChanged with the given name when at least one handler is attached; with
        /// none attached the call does nothing.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.m_PropertyChanged != null)
            {
                m_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Members

        private CondensedStatusModel condensedStatusModel;
        /// <summary>
        /// Flat list of composites built from the model in Initialize, one per entry whose map is
        /// neither Reserved nor NotDefined; its order sets the order of the top-level DiagData
        /// nodes.
        /// </summary>
        public ObservableCollection<CondensedStatusComposite> DiagList { get; set; }
        /// <summary>
        /// Root of the status tree; every DiagList entry becomes a top-level node here, and
        /// ErrorString, GetAlarm, RefreshMapping and RefreshAlarm look only at these top-level
        /// nodes, never at their children.
        /// </summary>
        public DiagComponent DiagData { get; set; }

        #endregion

        #region Public Properties

        public CondensedStatusModel CondensedStatusModel
        {
            get { return condensedStatusModel; }
            private set { condensedStatusModel = value; }
        }

        bool loadingVisibility = true;
        /// <summary>
        /// Raises a change on every set, even when the value is unchanged; Initialize sets it true
        /// before the first load and false after it.
        /// </summary>
        public bool LoadingVisibility
        {
            get { return loadingVisibility; }
            set 
            { 
                loadingVisibility = value;
                this.OnPropertyChanged("LoadingVisibility");
            }
        }

        SimulationEnum statusSimulationEnum;
        /// <summary>
        /// Raises a change only when the value differs; it is set both by the model's simulation
        /// event in the constructor and by RefreshAlarm.
        /// </summary>
        public SimulationEnum StatusSimulationEnum
        {
            get { return statusSimulationEnum; }
            set 
            {
                if (this.statusSimulationEnum != value)
                {
                    this.statusSimulationEnum = value;
                    this.OnPropertyChanged("StatusSimulationEnum");
                }
            }
        }

        SimulationEnum variableSimulationEnum;
        public SimulationEnum VariableSimulationEnum
        {
            get { return variableSimulationEnum; }
            set 
            {
                if (this.variableSimulationEnum != value)
                {
                    this.variableSimulationEnum = value;
                    this.OnPropertyChanged("VariableSimulationEnum");
                }
            }
        }

        ObservableCollection<CondensedStatusProcessVariables> processVariables;
        /// <summary>
        /// The setter always raises a change, so RefreshProcessVariable replacing the collection
        /// makes the view rebind to the new one.
        /// </summary>
        public ObservableCollection<CondensedStatusProcessVariables> ProcessVariables
        {
            get { return processVariables; }
            set 
            { 
                    this.processVariables = value;
                    this.OnPropertyChanged("ProcessVariables");
            }
        }

        /// <summary>
        /// 제어기 상태 문구 표출
        /// </summary>
        string errorString;
        /// <summary>
        /// The getter rebuilds the text on every read: it walks the top-level DiagData nodes, keeps
        /// those with Alarm set, a non-empty alarm number and a checked map group, and joins the
        /// distinct numbers with single spaces in first-seen order. For example, alarmed nodes
        /// numbered A, B and A give "A B"; with none the result is an empty string. Raising
        /// ErrorString is therefore what refreshes the text in the view.
        /// </summary>
        public string ErrorString
        {
            get 
            {
                errorString = "";
                List<string> alarmNo = new List<string>();

                foreach (DiagComponent orig in DiagData)
                {
                    if ( orig.Alarm == false || string.IsNullOrEmpty(orig.AlarmNoString))
                        continue;

                    else
                    {
                        // Each unchecked group drops its entries; a map other than F, C, S, M or 0
                        // is never filtered and always contributes.
                        if ( this.isCheckedF == false && orig.Map == StatusMap.F )
                            continue;

                        if ( this.isCheckedC == false && orig.Map == StatusMap.C )
                            continue;

                        if ( this.isCheckedS == false && orig.Map == StatusMap.S )
                            continue;

                        if ( this.isCheckedM == false && orig.Map == StatusMap.M )
                            continue;

                        // IsCheckedN starts false, so entries with map 0 are left out until it is
                        // checked.
                        if ( this.isCheckedN == false && orig.Map == 0 )
                            continue;
                    }

                    // Contains keeps each alarm number once even when several nodes share it.
                    if ( !alarmNo.Contains ( orig.AlarmNoString ))
                    {
                        alarmNo.Add ( orig.AlarmNoString );
                    }
                }

                string result = string.Empty;
                foreach (string x in alarmNo)
                {
                    result += x;
                    result += " ";
                }

                // Trim removes the trailing space added after the last number.
                errorString = result.Trim();

                return errorString;
            }
            set
            {
                errorString = value;
                OnPropertyChanged("ErrorString");
            }
        }

        /// <summary>
        /// 제어기 상태 상태창 BG 처리용
        /// </summary>
        public bool OverAllNoError
        {
            // True only when none of the four overall flags is set; there is no backing field, so
            // each OverAll setter raises this name as well.
            get
            {
                return !overAllF && !overAllC && !OverAllS && !OverAllM  ;
            }
        }

        bool overAllF;
        /// <summary>
        /// Each OverAll setter raises a change on every set, plus OverAllNoError, since that value
        /// depends on it.
        /// </summary>
        public bool OverAllF
        {
            get { return overAllF; }
            set { 
                overAllF = value;
                this.OnPropertyChanged("OverAllF");
                this.OnPropertyChanged("OverAllNoError");
            }
        }

        bool overAllC;
        public bool OverAllC
        {
            get { return overAllC; }
            set { 
                overAllC = value;
                this.OnPropertyChanged("OverAllC");
                this.OnPropertyChanged("OverAllNoError");
            }
        }

        bool overAllS;
        public bool OverAllS
        {
            get { return overAllS; }
            set { 
                overAllS = value;
                this.OnPropertyChanged("OverAllS");
                this.OnPropertyChanged("OverAllNoError");
            }
        }

        bool overAllM;
        public bool OverAllM
        {
            get { return overAllM; }
            set 
            {
                overAllM = value;
                this.OnPropertyChanged("OverAllM");
                this.OnPropertyChanged("OverAllNoError");
            }
        }

        bool isCheckedF = true;
        /// <summary>
        /// The IsChecked flags filter ErrorString by map group, and each setter also raises
        /// ErrorString so the text is rebuilt with the new filter. F, C, S and M start checked.
        /// </summary>
        public bool IsCheckedF
        {
            get { return isCheckedF; }
            set 
            { 
                isCheckedF = value;
                this.OnPropertyChanged("IsCheckedF");
                this.OnPropertyChanged("ErrorString");
            }
        }
        bool isCheckedC = true;
        public bool IsCheckedC
        {
            get { return isCheckedC; }
            set 
            { 
                isCheckedC = value;
                this.OnPropertyChanged("IsCheckedC");
                this.OnPropertyChanged("ErrorString");
            }
        }
        bool isCheckedS = true;
        public bool IsCheckedS
        {
            get { return isCheckedS; }
            set 
            { 
                isCheckedS = value;
                this.OnPropertyChanged("IsCheckedS");
                this.OnPropertyChanged("ErrorString");
            }
        }
        bool isCheckedM = true;
        public bool IsCheckedM
        {
            get { return isCheckedM; }
            set 
            { 
                isCheckedM = value;
                this.OnPropertyChanged("IsCheckedM");
                this.OnPropertyChanged("ErrorString");
            }
        }

        bool isCheckedN;
        public bool IsCheckedN
        {
            get { return isCheckedN; }
            set 
            { 
                isCheckedN = value;
                this.OnPropertyChanged("IsCheckedN");
                this.OnPropertyChanged("ErrorString");
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// The model must be non-null: its simulation event is subscribed first, then the
        /// collections and timers are created before Initialize, which uses all of them.
        /// </summary>
        public CondensedStatusObserveViewModel(CondensedStatusModel model)
        {
            CondensedStatusModel = model;
            CondensedStatusModel.StatusSimulationBitChanged += ( statusSim ) =>
                {
                    // ON maps to Simulation and any other value to Actual.
                    StatusSimulationEnum = statusSim == SimulationStatusEnum.ON ? SimulationEnum.Simulation : SimulationEnum.Actual;
                };

            DiagList = new ObservableCollection<CondensedStatusComposite>();
            DiagData = new DiagComponent();

            // Alarms refresh every 10 s, process variables every 20 s and the status map every 30
            // s; none of the timers starts until the first background load in Initialize ends.
            this.alarmUpdateTimer = new DispatcherTimer();
            this.alarmUpdateTimer.Interval = TimeSpan.FromMilliseconds(10000);
            this.alarmUpdateTimer.Tick += new EventHandler(AlarmUpdateTimer);

            this.mapUpdateTimer = new DispatcherTimer();
            this.mapUpdateTimer.Interval = TimeSpan.FromMilliseconds(30000);
            this.mapUpdateTimer.Tick += new EventHandler(MapUpdateTimer);

            this.processVariableUpdateTimer = new DispatcherTimer();
            this.processVariableUpdateTimer.Interval = TimeSpan.FromMilliseconds(20000);
            this.processVariableUpdateTimer.Tick += new EventHandler(this.processVariableUpdateTimer_Tick);

            this.Initialize();
        }

        /// <summary>
        /// Runs once from the constructor: builds DiagList, then DiagData, then starts the first
        /// full read in the background.
        /// </summary>
        private void Initialize()
        {
            foreach (Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus modelItem in CondensedStatusModel.CondensedStatusList)
            {
                // Reserved and NotDefined entries are left out, so they never appear in the list,
                // tree, alarm refresh or simulation requests.
                if (modelItem.Map == StatusMap.Reserved || modelItem.Map == StatusMap.NotDefined)
                    continue;

                CondensedStatusComposite item = new CondensedStatusComposite(modelItem);

                // Checking simulation on an entry forwards it to the model as a simulation request
                // for that status bit.
                item.SimulationCheckChanged += (CondensedStatusComponent component) =>
                {
                    CondensedStatusModel.SimulateStatusBit(component);
                };

                DiagList.Add(item);
            }

            // 자식을 가지는 놈들을 위해서..
            // 부모 객체 정보를 확인하고 (parentByte, parentBit가 1이 아닌 것
            // 만약 있다면 parentByte와 parentBit가 같은 항목을 찾아서 자식으로 설정을 해준다.
            // 결과가 없다면.. 본인 추가...
            foreach (var item in DiagList)
            {
                // Children are found in one of two ways. An entry with ParentInfo takes as
                // children every entry whose ParentInfo list holds a parent byte and bit equal to
                // its own, and a child with several matching ParentInfo rows is added once per
                // match. Otherwise, children are entries whose ParentByte and ParentBit equal this
                // entry's byte and bit.
                if (item.ParentInfo != null)
                {
                    var parent = DiagList.Where(child => child.ParentInfo != null).SelectMany(child => child.ParentInfo, (child, info) => new { child, info }).Where(e => item.StatusByte == e.info.ParentByte && item.StatusBit == e.info.ParentBit).Select(e => e.child);

                    DiagComponent fchild = new DiagComponent(item);

                    foreach (CondensedStatusComposite cci in parent)
                    {
                        fchild.Children.Add(new DiagComponent(cci));
                    }

                    // Every entry is added at the top level whether or not it is also another
                    // entry's child, so a child appears both here and under its parent as separate
                    // DiagComponent objects.
                    DiagData.Add(fchild);
                }
                else
                {
                    var children = DiagList.Where(child => item.StatusByte == child.ParentByte && item.StatusBit == child.ParentBit);

                    DiagComponent fchild = new DiagComponent(item);

                    foreach (CondensedStatusComposite cci in children)
                    {
                        fchild.Children.Add(new DiagComponent(cci));
                    }

                    DiagData.Add(fchild);
                }
            }

            // Raised once, after the whole tree is built.
            this.OnPropertyChanged("DiagData");

            // 처음이고, 모두 읽어온다. 로딩화면 보여주고
            // alarm, map table, process vairable 읽어온다.
            Task.Factory.StartNew(() =>
            {
                // RefreshMapping runs before RefreshAlarm. If either throws, the error is traced
                // and the finally block still starts the timers and clears the loading state.
                // Process variables are not read here; their first read comes on the first 20 s
                // tick.
                try
                {
                    LoadingVisibility = true;

                    // first time
                    RefreshMapping(CondensedStatusMapTriggerType.Initialize);
                    RefreshAlarm();
                    

                }
                catch (System.Exception ex)
                {
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                }
                finally
                {
                    // The IsEnabled checks keep a timer that is already running from being started
                    // again.
                    if (!alarmUpdateTimer.IsEnabled)
                    {
                        alarmUpdateTimer.Start();
                    }

                    if (!mapUpdateTimer.IsEnabled)
                    {
                        mapUpdateTimer.Start();
                    }

                    if (!processVariableUpdateTimer.IsEnabled)
                    {
                        processVariableUpdateTimer.Start();
                    }

                    LoadingVisibility = false;
                }
            });

        }

        #endregion

        #region  | Dispatcher Event
        /// <summary>
        /// Public fields; the tick handlers stop and restart mapUpdateTimer and alarmUpdateTimer
        /// themselves.
        /// </summary>
        public DispatcherTimer mapUpdateTimer;
        public DispatcherTimer alarmUpdateTimer;
        public DispatcherTimer processVariableUpdateTimer;

        /// <summary>
        /// 알람만 갱신합니다.
        /// 사용자가 프로퍼티 중에서 상태를 초기화했을 때 중복으로 콜 되지 않도록 체크
        /// </summary>
        private void AlarmUpdateTimer(object sender, EventArgs e)
        {
            if (CondensedStatusModel.IsUserRequestOperating == true) // Do Not Update Alarm when User reading data or Reset Request
                return;

            // The timer is stopped before the background refresh and restarted only after it, so
            // two alarm refreshes from this timer never overlap; the timer is restarted even if
            // RefreshAlarm throws.
            alarmUpdateTimer.Stop();

            Task.Factory.StartNew(() =>
            {
                try
                {
                    RefreshAlarm();
                }
                catch (System.Exception ex)
                {
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                }

                alarmUpdateTimer.Start();
            });
        }

        /// <summary>
        /// 상태 표 갱신
        /// </summary>
        private void MapUpdateTimer(object sender, EventArgs e)
        {
            // As with the alarm tick, the timer is stopped while the map refresh runs on a pool
            // thread and started again after RefreshMapping returns.
            if ( CondensedStatusModel.IsUserRequestOperating == true ) // Do Not Update Alarm when User reading data or Reset Request
                return;

            mapUpdateTimer.Stop();

            Task.Factory.StartNew(() =>
            {
                RefreshMapping(CondensedStatusMapTriggerType.Update);

                mapUpdateTimer.Start();
            });
        }

        /// <summary>
        /// 제어기 변수 갱신
        /// </summary>
        private void processVariableUpdateTimer_Tick(object sender, EventArgs e)
        {
            // This timer is not stopped, so it keeps ticking every 20 s while each read runs on a
            // pool thread.
            if (CondensedStatusModel.IsUserRequestOperating == true) // Do Not Update Alarm when User reading data or Reset Request
                return;

            Task.Factory.StartNew(() =>
            {
                RefreshProcessVariable();
            });
        }
        #endregion

        #region  Method
        /// <summary>
        /// Returns the component Alarm of the first top-level DiagData node with this byte index
        /// and bit mask, or false when no node matches.
        /// </summary>
        private bool GetAlarm(uint statusByte, uint statusBit)
        {
            bool result = false;
            var mappingSim = DiagData.Where(data => data.Component.StatusByte == statusByte && data.Component.StatusBit == statusBit);

            if (mappingSim.Count() > 0)
            {
                result = mappingSim.First().Component.Alarm;
            }

            return result;
        }

        private void ShowMessageIfChangeSimulation2Actual ( SimulationEnum before, SimulationEnum after)
        {
            // Shows the message only on a change away from Simulation, such as Simulation to
            // Actual; Actual to Simulation, or no change, shows nothing. ShowMessage blocks until
            // the message call ends.
            if ( before == SimulationEnum.Simulation && before != after )
            {
                string message = "Status simulation Mode is released.";
                this.ShowMessage(message);
            }
        }

        /// <summary>
        /// 제어기의 현재 상태를 읽어서, 상태 매핑 테이블을 갱신한다.
        /// <para>trigger : 상태 매핑 테이블을 어떤 경우로 갱신할 것인지 확인합니다. (화면 최초 로딩, 타이머 틱, User Setting에 의한 경우)</para>
        /// </summary>
        public void RefreshMapping(CondensedStatusMapTriggerType trigger)
        {            
            // Get 가져와서
            this.condensedStatusModel.ReadCondensedStatusMappingArray(trigger);

            // 제어기로부터 읽어온 Map Status를 읽어서
            // AlarmByte, AlarmBit를 탐색해서 UI 갱신
            var list = this.condensedStatusModel.CondensedStatusList; // CondensedStatusList from Device

            // The mapping array is read first, then every model entry is visited, including
            // Reserved and NotDefined ones that have no node, and the top-level DiagData nodes
            // with the same byte and bit are refreshed.
            foreach (Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus modelItem in this.condensedStatusModel.CondensedStatusList)
            {
                IEnumerable<DiagComponent> matching = DiagData.Where(item => item.Component.StatusByte == modelItem.StatusByte && item.Component.StatusBit == modelItem.StatusBit);

                if (matching != null && matching.Count() != 0)
                {
                    // An exception while refreshing one entry's nodes is swallowed, and the loop
                    // goes on with the next entry.
                    try
                    {
                        bool isMapChanged = false;

                        foreach (DiagComponent orig in matching) // already added
                        {
                            bool tmp = false;
                            // RefreshStatusMap reports through its out flag whether the node's map
                            // changed; one change among an entry's matches raises DiagData once
                            // for that entry.
                            orig.Component.RefreshStatusMap(trigger, out tmp);
                            if ( tmp )
                                isMapChanged = true;
                        }

                        if ( isMapChanged == true )
                            this.OnPropertyChanged("DiagData");
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Reads the device status first, then sets each top-level node's Alarm from
        /// StatusMapArray, using StatusByte as the array index and StatusBit as a bit mask. It runs
        /// on pool threads from Initialize and from the alarm timer.
        /// </summary>
        public void RefreshAlarm()
        {
            // Get 
            this.condensedStatusModel.ReadAdditionalDeviceStatus();
            var list = this.condensedStatusModel.CondensedStatusList; // CondensedStatusList from Device

            bool isAlarmChanged = false;

            foreach (DiagComponent item in DiagData)
            {
                uint byteIndex = item.Component.StatusByte;
                byte[] array = this.condensedStatusModel.StatusMapArray;
                byte targetByte = array[byteIndex];

                // Example: StatusByte 7, StatusBit 32 and array[7] = 40 give 40 & 32 = 32, so the
                // alarm is set, while array[7] = 8 gives 0 and clears it. A StatusByte past the
                // end of the array throws IndexOutOfRangeException, which both callers catch and
                // trace.
                bool targetIsAlarm = (targetByte & item.Component.StatusBit) != 0;
                if ( item.Alarm != targetIsAlarm )
                {
                    item.Alarm = targetIsAlarm;
                    isAlarmChanged = true;
                }
            }

            // DiagData is raised once, and only if some node's Alarm flipped.
            if ( isAlarmChanged == true )
                OnPropertyChanged("DiagData");

            // The previous mode is kept so that the release message fires only on a change from
            // Simulation; that message call blocks this pool thread until it ends.
            SimulationEnum oldStatusSim = this.StatusSimulationEnum;
            StatusSimulationEnum  = GetAlarm(10, 1) == true ? SimulationEnum.Simulation : SimulationEnum.Actual;
            ShowMessageIfChangeSimulation2Actual(oldStatusSim, StatusSimulationEnum);

            VariableSimulationEnum = GetAlarm(9, 1) == true ? SimulationEnum.Simulation : SimulationEnum.Actual;

            // The four overall flags come from byte 7 with masks 8, 32, 1 and 16. Each setter
            // already raises OverAllNoError, and ErrorString is raised so its text is rebuilt from
            // the new Alarm values.
            OverAllF = GetAlarm(7, 8);
            OverAllC = GetAlarm(7, 32);
            OverAllM = GetAlarm(7, 1);
            OverAllS = GetAlarm(7, 16);
            this.OnPropertyChanged("OverAllNoError");
            this.OnPropertyChanged("ErrorString");            
            
        }

        // 제어기 변수 갱신
        public void RefreshProcessVariable()
        {
            // A new collection is filled by the model and then swapped in, so the collection bound
            // to the view is not modified in place.
            ObservableCollection<CondensedStatusProcessVariables> variables = new ObservableCollection<CondensedStatusProcessVariables>();
            this.condensedStatusModel.ReadProcessVariables(ref variables);

            ProcessVariables = variables;
        }

        /// <summary>
        /// 메시지 전송
        /// </summary>
        public void ShowMessage(string message)
        {
            // The flag is written on a pool thread and polled here behind a memory barrier.
            bool isCallback = false;
            // Any exception from the model's ShowMessage is discarded rather than passed to the
            // caller.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    CondensedStatusModel.ShowMessage(message);
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    isCallback = true;
                }
            });

            // The caller blocks until the message call returns or throws.
            while (!isCallback)
            {
                System.Threading.Thread.Sleep(1);
                System.Threading.Thread.MemoryBarrier();
            }
        }

        /// <summary>
        /// 전체 상태맵을 Log File로 뽑아낸다.
        /// </summary>
        public void TestOutputStatusMap (string who ="")  
        {
            // The optional caller label is written first when one is given.
            if (!string.IsNullOrEmpty(who))
                Welbetor.Dtm.CondensedStatus.Infrastructure.Logger.Instance.CSLogger.WriteLine(who);

            // Groups every model entry by Map, Reserved and NotDefined included. Each group gets a
            // header line with its key, followed by one TestOutput line per entry, and the log is
            // flushed at the end.
            var foo = this.CondensedStatusModel.CondensedStatusList.GroupBy(item => item.Map);

            foreach (var f in foo)
            {
                Welbetor.Dtm.CondensedStatus.Infrastructure.Logger.Instance.CSLogger.WriteLine(string.Format("<<<<< {0} >>>>>", f.Key));
                foreach ( var c in f )
                {
                    Welbetor.Dtm.CondensedStatus.Infrastructure.Logger.Instance.CSLogger.WriteLine(c.TestOutput());
                }
            }

            Welbetor.Dtm.CondensedStatus.Infrastructure.Logger.Instance.CSLogger.Flush();
        }
        #endregion
    }
}
