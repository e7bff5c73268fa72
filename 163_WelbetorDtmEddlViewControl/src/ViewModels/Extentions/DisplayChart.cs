/*
 * Builds the view model behind a real-time chart of EDDL wave sources. It supplies the X axis, Y
 * axes and data series that a bound Chart control reads, and exposes commands for axis zones, info
 * display, a value grid, CSV export, range zoom and auto scaling. Each source in EeddlWaveSources
 * provides its own Y axis, data series and display items, and the collection getters merge these
 * into cached observable collections on every read, reordering them around the selected item.
 * State changes funnel into OnRefresh, which queues a data refresh, property notifications and a
 * redraw on the chart's dispatcher, so nothing is redrawn until ChartCtrlBehavior is attached to a
 * Chart. While range selection is on, data refresh is skipped and the zone and auto-scale commands
 * are disabled.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Welbetor.Dtm.EddlViewControl.Charting;
    using Welbetor.Dtm.EddlViewControl.Common;
    using Welbetor.Dtm.EddlViewControl.DashBoard;

    public class DisplayChart : DisplayEddlBase
    {
        #region Field

        /// <summary>
        /// Shared by all instances; each constructor increments it, so chartNum counts from 1 in
        /// creation order.
        /// </summary>
        private static int ChartCount = 0;

        private int chartNum;

        /// <summary>
        /// Milliseconds; 60 * 1000 gives a default window of 60 seconds.
        /// </summary>
        private double displayTimeLength = 60 * 1000;

        private DisplayChartType chartType = DisplayChartType.STRIP;

        /// <summary>
        /// Created lazily by ChartCtrlBehavior; its AttachedObject is the live Chart used for
        /// dispatching, refreshing and zone release.
        /// </summary>
        private AttachedBehavior<Chart> chartCtrlBehavior;

        private bool showPCTime = true;

        /// <summary>
        /// Carries StartTime once InitializeStartTime runs and is passed to whichever X axis type
        /// gets created.
        /// </summary>
        private ChartDateTimeAxisData xAxisDataConverter;

        /// <summary>
        /// X axis.
        /// </summary>
        private LinearRealTimeXAxis xAxis = null;

        /// <summary>
        /// X axes.
        /// </summary>
        ObservableCollection<Axis> xAxes;

        /// <summary>
        /// Y axis [First, Second...]
        /// </summary>
        ObservableCollection<Axis> yAxes;

        /// <summary>
        /// Y axis [First, Second...Selected]
        /// </summary>
        ObservableCollection<Axis> displayYAxes;

        /// <summary>
        /// Current yaxis Series [Selected, Second]
        /// </summary>
        List<DataSeries> currentSeries = new List<DataSeries>();

        /// <summary>
        /// Data series source that create from
        /// </summary>
        ObservableCollection<DataSeries> dataSeriesSources = null;

        /// <summary>
        /// Display series iems.
        /// </summary>
        ObservableCollection<IDisplaySeriesItem> displaySeriesItems = null;

        /// <summary>
        /// Selected display series item.
        /// </summary>
        IDisplaySeriesItem selectedDisplaySeriesItem;

        /// <summary>
        /// Eddl wave sources.
        /// </summary>
        ObservableCollection<DisplayChartSource> eeddlWaveSources = new ObservableCollection<DisplayChartSource>();

        /// <summary>
        /// Selected eeddl wave source.
        /// </summary>
        DisplayChartSource selectedEeddlWaveSource;

        /// <summary>
        /// Start time initialized.
        /// </summary>
        private bool startTimeInitialized = false;

        /// <summary>
        /// Created lazily in SetZoneCommand; it is disabled while range selection is active.
        /// </summary>
        private Dtm.EddlViewControl.Common.RelayCommand setZoneCommand;

        /// <summary>
        /// Chart zone.
        /// </summary>
        AxisZoneTypes chartZone = AxisZoneTypes.None;

        /// <summary>
        /// Display info command.
        /// </summary>
        private Dtm.EddlViewControl.Common.RelayCommand displayInfoCommand;

        /// <summary>
        /// Display info.
        /// </summary>
        DisplayInfoTypes displayInfo = DisplayInfoTypes.YAXISINFO;

        /// <summary>
        /// Is display chart or values.
        /// True,display values.
        /// False,display chart.
        /// </summary>
        private bool isDisplayValues = false;

        /// <summary>
        /// Chart data table.
        /// </summary>
        DataTable chartDataTable;

        /// <summary>
        /// Non-null only while values are shown: OnDisplayValues builds it when the view switches
        /// to values and clears it when switching back.
        /// </summary>
        GridValueDataViewModel<object> gridDataTable;

        /// <summary>
        /// Display values command.
        /// </summary>
        private Dtm.EddlViewControl.Common.RelayCommand displayValuesCommand;

        /// <summary>
        /// Export to csv command.
        /// </summary>
        private Dtm.EddlViewControl.Common.RelayCommand exportToCSVCommand;

        /// <summary>
        /// Return default command.
        /// </summary>
        private Dtm.EddlViewControl.Common.RelayCommand returnDefaultCommand;

        /// <summary>
        /// Select range command.
        /// </summary>
        private Dtm.EddlViewControl.Common.RelayCommand selectRangeCommand;

        /// <summary>
        /// Is select range enable.
        /// </summary>
        private bool isSelectRangeEnable = false;

        /// <summary>
        /// Adorner.
        /// </summary>
        ChartAreaAdorner adorner = null;

        /// <summary>
        /// Stop select range command.
        /// </summary>
        private Dtm.EddlViewControl.Common.RelayCommand stopSelectRangeCommand;

        /// <summary>
        /// Auto scale command.
        /// </summary>
        private Dtm.EddlViewControl.Common.RelayCommand autoScaleCommand = null;

        /// <summary>
        /// Guards InitializeStartTime so that only the first caller sets the start time, even when
        /// several threads race to it.
        /// </summary>
        object lockObject = new object();

        private bool isChart = true;

        #endregion

        #region Contructor

        /// <summary>
        /// Contructor.
        /// </summary>
        public DisplayChart()
        {
            // Pre-increment, so the first chart gets 1 and the second gets 2.
            chartNum = ++ChartCount;
        }

        #endregion

        #region Public Property

        /// <summary>
        /// Display time length
        /// count of per milliseconds.
        /// </summary>
        public double DisplayTimeLength
        {
            get
            {
                return displayTimeLength;
            }
            set
            {
                displayTimeLength = value;
            }
        }

        /// <summary>
        /// Chart type.
        /// </summary>
        public DisplayChartType ChartType
        {
            get
            {
                return chartType;
            }
            set
            {
                chartType = value;
            }
        }

        /// <summary>
        /// Chart control behavior.
        /// </summary>
        public AttachedBehavior<Chart> ChartCtrlBehavior
        {
            get
            {
                if (chartCtrlBehavior == null)
                {
                    // The behavior hooks Loaded and Unloaded when a Chart binds and unhooks them
                    // when it unbinds; Chart_Loaded is what creates the selection adorner.
                    chartCtrlBehavior = new AttachedBehavior<Chart>
                    {
                        OnBinding = (c) =>
                        {
                            c.Loaded += Chart_Loaded;
                            c.Unloaded += Chart_UnLoaded;
                        },
                        OnUnbinding = (c) =>
                        {
                            c.Loaded -= Chart_Loaded;
                            c.Unloaded -= Chart_UnLoaded;
                        }
                    };
                }
                return chartCtrlBehavior;
            }
        }

        /// <summary>
        /// Null until the behavior is attached to a Chart; every chart-dependent step checks this
        /// first.
        /// </summary>
        private Chart ChartContorl
        {
            get
            {
                if (chartCtrlBehavior == null || chartCtrlBehavior.AttachedObject == null)
                    return null;
                return chartCtrlBehavior.AttachedObject;
            }
        }

        private Dispatcher ChartContorlDispatcher
        {
            get
            {
                if (ChartContorl == null)
                    return null;
                return ChartContorl.Dispatcher;
            }
        }

        /// <summary>
        /// BeginInvoke queues the action asynchronously on the chart's thread. When no chart is
        /// attached the action is dropped, not deferred, so a refresh requested before the chart
        /// loads never runs.
        /// </summary>
        private void DispatcherExcuteAction(Action act)
        {
            if (ChartContorlDispatcher != null)
            {
                ChartContorlDispatcher.BeginInvoke(act);
            }
        }

        /// <summary>
        /// X axis data converter.
        /// </summary>
        public ChartDateTimeAxisData XAxisDataConverter
        {
            get 
            {
                if (xAxisDataConverter == null)
                {
                    xAxisDataConverter = new ChartDateTimeAxisData();
                }
                return xAxisDataConverter;
            }
        }

        /// <summary>
        /// Display PC time or device time.
        /// True,is PC time.
        /// False,is device time.
        /// </summary>
        public bool ShowPCTime
        {
            get
            {
                return showPCTime;
            }
            set
            {
                showPCTime = value;
            }
        }
        /// <summary>
        /// Get time format X axis.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        string FormatReadTimeXAxisLabel(object value)
        {
            return FormatReadTimeXAxisLabel(value,ShowPCTime);
        }
        /// <summary>
        /// Get time format X axis.
        /// True,show Pc Time.
        /// False,Show Device Time.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        string FormatReadTimeXAxisLabel(object value,bool showpctime)
        {
            // Labels are relative to a start time. PC mode adds the span to StartTime and prints a
            // clock time; device mode prints elapsed whole seconds, truncated. For example, a span
            // of 90.7 s gives "90". A value that is not a ChartDateTime gets an empty label.
            if (value is ChartDateTime)
            {
                ChartDateTime cdt = (ChartDateTime)value;
                if (showpctime)
                {
                    return (cdt.StartTime + cdt.TimeSpan).ToLongTimeString();
                }
                // Device time shows the total whole seconds of the elapsed span.
                return ((long)cdt.TimeSpan.TotalSeconds).ToString();
            }
            return "";
        }

        private double? GetMinMayorTickInterval()
        {
            // Expressed in ticks: one second is 10,000,000 ticks, which sets the smallest spacing
            // between major ticks to one second.
            return TimeSpan.FromSeconds(1).Ticks;
        }

        /// <summary>
        /// X axis.
        /// </summary>
        public LinearRealTimeXAxis XAxis
        {
            get
            {
                // The axis class is chosen from ChartType only on the first read; changing
                // ChartType afterwards keeps the existing axis.
                if (xAxis == null)
                {
                    switch (ChartType)
                    {
                        case DisplayChartType.SCOPE:
                            xAxis = new ScopeLinearXAxis(XAxisDataConverter) { CustomFormatter = FormatReadTimeXAxisLabel, MinMajorTickInterval = GetMinMayorTickInterval() };
                            break;

                        case DisplayChartType.STRIP:
                            xAxis = new StripLinearXAxis(XAxisDataConverter) { CustomFormatter = FormatReadTimeXAxisLabel, MinMajorTickInterval = GetMinMayorTickInterval() };
                            break;
                        case DisplayChartType.SWEEP:
                            xAxis = new SweepLinearXAxis(XAxisDataConverter) { CustomFormatter = FormatReadTimeXAxisLabel, MinMajorTickInterval = GetMinMayorTickInterval() };
                            break;

                        default:
                            xAxis = new StripLinearXAxis(XAxisDataConverter) {  CustomFormatter = FormatReadTimeXAxisLabel, MinMajorTickInterval = GetMinMayorTickInterval(), ShowMinorTick = false };
                            break;
                    }
                }

                // Styling below is reapplied on every read, so changes to DisplayTimeLength or
                // ShowPCTime take effect the next time XAxis is read. There are 10,000 ticks per
                // millisecond, so the default 60,000 ms becomes 600,000,000 ticks, or 60 seconds.
                xAxis.DisplayLength = new TimeSpan((long)(DisplayTimeLength * 10000));
                xAxis.Title = GetXAxisTitle().Caption;
                xAxis.TitlePen = new Pen(new SolidColorBrush(Color.FromRgb(111, 134, 152)), 1);
                xAxis.TitleFontSize = ChartDisplaySize.GetDisplayXAxisTitleFontSize();
                xAxis.TickBaseLinePen = ChartDisplaySize.GetTickPen();
                xAxis.TickPen = ChartDisplaySize.GetTickPen();
                xAxis.TickLabelPen = new Pen(new SolidColorBrush(Color.FromRgb(111, 134, 152)), 1);
                xAxis.TickLabelFontSize = ChartDisplaySize.GetDisplayXAxisTickLabelFontSize();
                xAxis.ShowMinorTick = false;
                xAxis.MajorTickLength = ChartDisplaySize.GetXAxisMayorTickLength();
                return xAxis;
            }
        }

        private GridValueCaption GetXAxisTitle()
        {
            // The caption follows the label mode: "Time" for clock labels and "Time[s]" for
            // elapsed seconds. GetValues also uses it as the grid column caption.
            return new GridValueCaption() { Caption = ShowPCTime ? "Time" : "Time[s]",Brush=null  };
        }

        /// <summary>
        /// X axes.
        /// </summary>
        public ObservableCollection<Axis> XAxes
        {
            get
            {
                if (xAxes == null)
                {
                    xAxes = new ObservableCollection<Axis>();
                }
                // Reading XAxis here also reapplies its display length and styling each time the
                // chart re-reads XAxes.
                if (!xAxes.Contains(XAxis))
                {
                    xAxes.Add(XAxis);
                }
                return xAxes;
            }
        }

        /// <summary>
        /// Y axes.
        /// </summary>
        public ObservableCollection<Axis> YAxes
        {
            get
            {
                // The cached collection grows but never shrinks here; each read adds the Y axis of
                // any source not yet present.
                if (yAxes == null)
                {
                    yAxes = new ObservableCollection<Axis>();
                }
                //add every eeddl wave source yaxis
                foreach (var wave in EeddlWaveSources)
                {
                    Axis yaxis = wave.YAxis;
                    if (!yAxes.Contains(yaxis))
                    {
                        // Axes are inserted at the front, so with new sources A then B the first
                        // read yields [B, A].
                        yAxes.Insert(0, yaxis);
                    }
                }
                return yAxes;
            }
        }

        public ObservableCollection<Axis> DisplayYAxes
        {
            get
            {
                // This is the same collection instance as YAxes, so the Move below also reorders
                // YAxes itself.
                displayYAxes = YAxes;
                var destYaxis = SelectedDisplayYAxis;
                // Outside the Y axis zone, the selected item's axis is moved to the end. For
                // example, [B, A] with A selected stays [B, A], and with B selected becomes [A,
                // B].
                if (ChartZone != AxisZoneTypes.YAxis && destYaxis != null)
                {
                    int index = displayYAxes.IndexOf(destYaxis);
                    if (index >= 0 && index < displayYAxes.Count)
                    {
                        displayYAxes.Move(index, displayYAxes.Count - 1);
                    }
                }
                return displayYAxes;
            }
        }

        private ObservableCollection<DataSeries> GetDataSeriesSources()
        {
            if (dataSeriesSources == null)
            {
                dataSeriesSources = new ObservableCollection<DataSeries>();
            }
            // currentSeries is rebuilt on every call. It collects the series, old and new, whose Y
            // axis equals the selected item's axis.
            currentSeries = new List<DataSeries>();
            var destYaxis = SelectedDisplayYAxis;
            foreach (var wave in EeddlWaveSources)
            {
                // Each source is asked to create its series for the current chart type on every
                // call; only series not yet in the cache are given the shared X axis and added.
                wave.CreateDataSeriesSource(ChartType);
                foreach (var series in wave.DataSeries)
                {
                    if (!dataSeriesSources.Contains(series))
                    {
                        series.XAxis = XAxis;
                        dataSeriesSources.Add(series);
                    }
                    if (series.YAxis == destYaxis)
                    {
                        currentSeries.Add(series);
                    }
                }
            }
            return dataSeriesSources;
        }

        /// <summary>
        /// Data series sources.
        /// </summary>
        public ObservableCollection<DataSeries> DataSeriesSources
        {
            get 
            {
                GetDataSeriesSources();
                // count is read after the merge, so each series on the selected axis is moved to
                // the last slot in turn and these series end up at the tail of the collection.
                int count = dataSeriesSources.Count;
                currentSeries?.ForEach(s =>
                {
                    int index = dataSeriesSources.IndexOf(s);
                    if (index >= 0 && index < count)
                    {
                        dataSeriesSources.Move(index, count - 1);
                    }
                });
                
                return dataSeriesSources;
            }
        }

        public ObservableCollection<IDisplaySeriesItem> DisplaySeriesItems
        {
            get
            {
                if (displaySeriesItems == null)
                {
                    displaySeriesItems = new ObservableCollection<IDisplaySeriesItem>();
                }
                
                foreach (var wave in EeddlWaveSources)
                {
                    foreach (var item in wave.ChartItems)
                    {
                        // The Contains check ensures each item is subscribed to PropertyChanged
                        // only once, however often this getter is read.
                        if (!displaySeriesItems.Contains(item))
                        {
                            item.PropertyChanged += item_PropertyChanged;
                            displaySeriesItems.Add(item);
                        }
                    }
                }
                return displaySeriesItems;
            }
        }

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to IsShowGraph matters here; it recomputes Y axis visibility for every
            // source against the current zone and selected axis, then refreshes.
            if (e.PropertyName == "IsShowGraph")
            {
                foreach (var wave in EeddlWaveSources)
                {
                     wave.UpdateShowYAxisVisible(ChartZone,SelectedDisplayYAxis);
                }
                OnRefresh();
            }
        }

        public IDisplaySeriesItem SelectedDisplaySeriesItem
        {
            get
            {
                // The first read after items exist picks the first item and resets grid lines. The
                // change handler is not run on this path, so no refresh is triggered.
                if (selectedDisplaySeriesItem == null)
                {
                    if (DisplaySeriesItems != null && DisplaySeriesItems.Count > 0)
                    {
                        selectedDisplaySeriesItem = DisplaySeriesItems[0];
                        InitializeSourceAxisStatus();
                    }
                }
                return selectedDisplaySeriesItem;
            }
            set 
            {
                selectedDisplaySeriesItem = value;
                OnSelectedDisplaySeriesItemChanged();
            }
        }

        public Axis SelectedDisplayYAxis
        {
            get
            {
                // Null when no item is selected or the item has no series. Callers then skip axis
                // reordering, and no series goes into currentSeries unless its YAxis is also null.
                if (SelectedDisplaySeriesItem != null && SelectedDisplaySeriesItem.Series != null)
                {
                    return SelectedDisplaySeriesItem.Series.YAxis;
                }
                return null;
            }
        }

        private void InitializeSourceAxisStatus()
        {
            int count = eeddlWaveSources.Count;
            for (int i = 0; i < count;i++)
            {
                var eddlWave = eeddlWaveSources[i];
                if (eddlWave != null && eddlWave.YAxis != null)
                {
                    // Only the first source's Y axis draws grid lines; with three sources the
                    // flags become true, false, false.
                    eddlWave.YAxis.ShowGridLine = i == 0 ? true : false;
                }
            }
        }

        private void OnSelectedDisplaySeriesItemChanged()
        {
            if (displaySeriesItems != null)
            {
                foreach (var item in displaySeriesItems)
                {
                    // Every item is told which item is now selected. Both flags passed in are true
                    // only in the Y axis zone.
                    item.ActiveSeriesItem(selectedDisplaySeriesItem,ChartZone == AxisZoneTypes.YAxis,ChartZone==AxisZoneTypes.YAxis);
                }
            }
            foreach (var wave in EeddlWaveSources)
            {
                wave.UpdateShowYAxisVisible(ChartZone, SelectedDisplayYAxis);
            }
            OnRefresh();
        }

        /// <summary>
        /// Eeddl wave sources.
        /// </summary>
        public ObservableCollection<DisplayChartSource> EeddlWaveSources
        {
            get 
            {
                return eeddlWaveSources;
            }
            set
            {
                eeddlWaveSources = value;
            }
        }

        public DisplayChartSource SelectedEeddlWaveSource
        {
            get
            {
                // Lazily defaults to the first source when one exists.
                if (selectedEeddlWaveSource == null && eeddlWaveSources != null && eeddlWaveSources.Count > 0)
                {
                    selectedEeddlWaveSource = eeddlWaveSources[0];
                }
                return selectedEeddlWaveSource;
            }
            set
            {
                // Clearing the old flag before setting the new one keeps IsSelected true on at
                // most one source that passes through this setter.
                if (selectedEeddlWaveSource != null)
                {
                    selectedEeddlWaveSource.IsSelected = false;
                }

                selectedEeddlWaveSource = value;

                if (selectedEeddlWaveSource != null)
                {
                    selectedEeddlWaveSource.IsSelected = true;
                }

                RaisePropertyChanged("SelectedEeddlWaveSource");
            }
        }

        public Welbetor.Dtm.EddlViewControl.Charting.Orientation Orientation
        {
            get
            {
                return Welbetor.Dtm.EddlViewControl.Charting.Orientation.Vertical;
            }
        }

        #endregion

        #region Public method

        public override void OnRefresh()
        {
            base.OnRefresh();

            // Everything after base.OnRefresh is queued on the chart dispatcher. The data reload
            // happens before the notifications, so bindings re-read the collection getters after
            // fresh data arrives.
            DispatcherExcuteAction(()=>
                {
                    RefreshDatas();
                    RaisePropertyChanged("XAxes");
                    RaisePropertyChanged("YAxes");
                    RaisePropertyChanged("DisplayYAxes");
                    RaisePropertyChanged("DataSeriesSources");
                    RaisePropertyChanged("IsYAxesAutoScale");
                    RaisePropertyChanged("DisplaySeriesItems");
                    RaisePropertyChanged("SelectedDisplaySeriesItem");
                    ChartCtrlBehavior.AttachedObject.Refresh();
                });
        }

        private void RefreshDatas()
        {
            // While a selected range is shown, live data is not reloaded, so the zoomed view stays
            // fixed.
            if (!IsSelectRangeEnable)
            {
                if (EeddlWaveSources != null && EeddlWaveSources.Count > 0)
                {
                    foreach (var wave in EeddlWaveSources)
                    {
                        // Each source reloads the window that starts at StartTime and lasts
                        // DisplayTimeLength milliseconds.
                        wave.RefreshDatas(StartTime,TimeSpan.FromMilliseconds(DisplayTimeLength));
                    }
                }
            }
        }

        public DateTime StartTime { get; private set; }

        public void InitializeStartTime(DateTime time)
        {
            lock (lockObject)
            {
                // Only the first call takes effect; later calls are ignored, even with a different
                // time, so the time origin of labels and data never moves.
                if (!startTimeInitialized)
                {
                    StartTime = time;
                    XAxisDataConverter.StartTime = StartTime;
                    startTimeInitialized = true;
                    OnRefresh();
                }
            }
        }

        public void StoreValues()
        {
            if (EeddlWaveSources != null && EeddlWaveSources.Count > 0)
            {
                foreach (var wave in EeddlWaveSources)
                {
                    // Each source stores its values relative to the shared StartTime.
                    wave.StoreValues(StartTime);
                }
            }
        }

        public ICommand SetZoneCommand
        {
            get
            {
                if (setZoneCommand == null)
                {
                    setZoneCommand = new Dtm.EddlViewControl.Common.RelayCommand(OnSetZone, OnCanSetZone);
                }
                return setZoneCommand;
            }
        }

        public bool OnCanSetZone(object parameter)
        {
            return !IsSelectRangeEnable;
        }

        private void OnSetZone(object parameter)
        {
            // The parameter must be an AxisZoneTypes name, matched ignoring case. It is parsed
            // before the range-selection check, so a bad value throws even when the command would
            // otherwise do nothing.
            var zone = (AxisZoneTypes)Enum.Parse(typeof(AxisZoneTypes), parameter.ToString(), true);
            if (IsSelectRangeEnable)
            {
                return;
            }
            // The ChartZone setter already runs the selection-change logic and a refresh; the
            // OnRefresh call that follows queues a second refresh.
            ChartZone = zone;
            OnRefresh();
        }

        public AxisZoneTypes ChartZone
        {
            get
            {
                return chartZone;
            }
            set
            {
                // Setting the zone re-marks the selected source and re-applies item activation and
                // axis visibility, because both depend on whether the zone is YAxis.
                chartZone = value;
                UpdateSourceToShowSelected();
                RaisePropertyChanged("ChartZone");
            }
        }
        private void UpdateSourceToShowSelected()
        {
            foreach (var wave in eeddlWaveSources)
            {
            }
            if (SelectedEeddlWaveSource != null && !SelectedEeddlWaveSource.IsSelected)
            {
                SelectedEeddlWaveSource.IsSelected = true;
            }
            OnSelectedDisplaySeriesItemChanged();
        }

        private void OnReleaseChartZone()
        {
            // This resets the view model zone and then the chart's own Y axis zone; the chart step
            // is skipped when no chart is attached.
            ChartZone = AxisZoneTypes.None;
            if (ChartContorl != null)
            {
                ChartContorl.ReleaseYAxisZone();
            }
        }

        public ICommand DisplayInfoCommand
        {
            get
            {
                if (displayInfoCommand == null)
                {
                    displayInfoCommand = new Dtm.EddlViewControl.Common.RelayCommand(OnChangeDisplayInfo);
                }
                return displayInfoCommand;
            }
        }

        private void OnChangeDisplayInfo(object parameter)
        {
            // The parameter must be a DisplayInfoTypes name, matched ignoring case. DisplayInfo is
            // always updated, but the sources get the new type and a refresh only when a chart is
            // attached.
            var info = (DisplayInfoTypes)Enum.Parse(typeof(DisplayInfoTypes), parameter.ToString(),true);
            DisplayInfo = info;
            if (ChartContorl != null)
            {
                foreach (var wave in EeddlWaveSources)
                {
                    wave.InfoType = info;
                }
                OnRefresh();
            }
        }

        public DisplayInfoTypes DisplayInfo
        {
            get
            {
                return displayInfo;
            }
            set
            {
                displayInfo = value;
                RaisePropertyChanged("DisplayInfo");
            }
        }

        private void OnReleaseDisplayInfo()
        {
            // This does not refresh; OnReturnDefault refreshes after all of its reset steps.
            DisplayInfo = DisplayInfoTypes.YAXISINFO;
            foreach (var wave in EeddlWaveSources)
            {
                wave.InfoType = DisplayInfoTypes.YAXISINFO;
            }
        }

        public bool IsChart
        {
            get
            {
                return isChart;
            }
            set
            {
                isChart = value;
                RaisePropertyChanged("IsChart");
            }
        }

        public bool IsDisplayValues
        {
            get
            {
                return isDisplayValues;
            }
            set
            {
                isDisplayValues = value;
                RaisePropertyChanged("IsDisplayValues");
            }
        }

        public DataTable ChartDataTable
        {
            get
            {
                return chartDataTable;
            }
            private set
            {
                chartDataTable = value;
                RaisePropertyChanged("ChartDataTable");
            }
        }

        public GridValueDataViewModel<object> GridDataTable
        {
            get
            {
                return gridDataTable;
            }
            private set
            {
                gridDataTable = value;
                RaisePropertyChanged("GridDataTable");
            }
        }

        public ICommand DisplayValuesCommand
        {
            get
            {
                if (displayValuesCommand == null)
                {
                    displayValuesCommand = new Dtm.EddlViewControl.Common.RelayCommand(OnDisplayValues);
                }
                return displayValuesCommand;
            }
        }

        private void OnDisplayValues(object parameter)
        {
            // This toggles the view. Turning values on builds a grid snapshot of the current data,
            // and turning them off drops it; the grid does not update while shown.
            IsDisplayValues = !IsDisplayValues;
            if (IsDisplayValues)
            {
                GridDataTable = CreateGridDataTable();
            }
            else
            {
                GridDataTable = null;
            }
        }

        private GridValueDataViewModel<object> CreateGridDataTable()
        {
            // The local gridDataTable shadows the field; the result is only stored through the
            // GridDataTable setter in OnDisplayValues.
            GridValueDataViewModel<object> gridDataTable = new GridValueDataViewModel<object> ();

            gridDataTable.Datas = new List<GridValueData<object>>();
           
            // X cells show the same time label as the axis: the sample's Time is paired with
            // StartTime and formatted in the current PC or device mode. Anything else shows an
            // empty string.
            gridDataTable.XDisplayFormator = new Func<object, IValueFormat, string>((xv, xvalueFormat) =>
                {
                    if (xv is EDDLChartDataValue)
                    {
                       return FormatReadTimeXAxisLabel(new ChartDateTime(StartTime, ((EDDLChartDataValue)xv).Time));
                    }   
                    return string.Empty;
                });
            // Y cells use the column's value format when one is set, otherwise the plain value
            // text.
            gridDataTable.YDisplayFormator = new Func<object, IValueFormat, string>((yv, yvalueFormat) => 
                {
                    if (yv is EDDLChartDataValue)
                    {
                        if (yvalueFormat != null)
                        {
                            return yvalueFormat.GetFormatValue(((EDDLChartDataValue)yv).Value);
                        }
                        return string.Format("{0}", ((EDDLChartDataValue)yv).Value);
                    }
                    return string.Empty;
                });

            var gridvaluelist = GetValues();

            foreach (var gridvalue in gridvaluelist)
            {
                var newd = new GridValueData<object>();
                newd.XCaption = gridvalue.XCaption;
                newd.YCaption = gridvalue.YCaption;
                newd.XValueFormat = gridvalue.XValueFormat;
                newd.YValueFormat = gridvalue.YValueFormat;
                // Values are copied one by one into a new GridValueData<object>, widening the
                // element type for the object-typed grid without sharing the source list.
                if (gridvalue.Values != null && gridvalue.Values.Count > 0)
                {
                    gridvalue.Values.ForEach(v =>
                    {
                        newd.Values.Add(v);
                    });
                }

                gridDataTable.Datas.Add(newd);
            }

            return gridDataTable;
        }

        private DataTable CreateChartDataTable()
        {
            var gridvaluelist = GetValues();

            // Unlike the grid, a Y value without a format is passed through unformatted as the raw
            // value, not as text.
            return GridValueDataUtility.CreateDataTable(gridvaluelist,
                (xv, xvalueFormat) =>
                {
                    return FormatReadTimeXAxisLabel(new ChartDateTime(StartTime, xv.Time));
                },
                (yv, yvalueFormat) =>
                {
                    if (yvalueFormat != null)
                    {
                        return yvalueFormat.GetFormatValue(yv.Value);
                    }
                    return yv.Value;
                });
        }

        private List<GridValueData<EDDLChartDataValue>> GetValues()
        {
            List<GridValueData<EDDLChartDataValue>> valuelist = new List<GridValueData<EDDLChartDataValue>>();
            foreach (var wave in eeddlWaveSources)
            {
                // The rows from all sources are concatenated in source order.
                valuelist.AddRange(wave.GetGridValueData());
            }
            foreach (var widv in valuelist)
            {
                // Every X caption is overwritten with the current time title, so it matches the
                // label mode.
                widv.XCaption = GetXAxisTitle();
            }

            return valuelist;
        }

        public ICommand ExportToCSVCommand
        {
            get
            {
                if (exportToCSVCommand == null)
                {
                    exportToCSVCommand = new Dtm.EddlViewControl.Common.RelayCommand(OnExportToCSV);
                }
                return exportToCSVCommand;
            }
        }

        private void OnExportToCSV(object parameter)
        {
            // The export table is rebuilt from current data each time, and the result is also
            // exposed through ChartDataTable.
            ChartDataTable = CreateChartDataTable();
            if (ChartDataTable != null)
            {
                DataTableSaveAsCSV.SaveAsCSV(ChartDataTable);
            }
        }

        public ICommand ReturnDefaultCommand
        {
            get
            {
                if (returnDefaultCommand == null)
                {
                    returnDefaultCommand = new Dtm.EddlViewControl.Common.RelayCommand(OnReturnDefault);
                }
                return returnDefaultCommand;
            }
        }

        private void OnReturnDefault(object parameter)
        {
            // Range selection is released first, because RefreshDatas skips loading while it is
            // on; the later refreshes then reload live data. OnReleaseAutoScale queues a refresh
            // of its own before the final one.
            OnReleaseSelectRange();
            OnReleaseChartZone();
            OnReleaseDisplayInfo();
            OnReleaseAutoScale();
            OnShowAllWaves();
            OnRefresh();
        }

        private void OnShowAllWaves()
        {
            if (EeddlWaveSources != null && EeddlWaveSources.Count > 0)
            {
                foreach (var wave in EeddlWaveSources)
                {
                    wave.ShowAllGraphs();
                }
            }
        }

        public ICommand SelectRangeCommand
        {
            get
            {
                if (selectRangeCommand == null)
                {
                    selectRangeCommand = new Dtm.EddlViewControl.Common.RelayCommand(OnSelectRange, OnCanSelectRange);
                }
                return selectRangeCommand;
            }
        }

        /// <summary>
        /// The adorner only exists after Chart_Loaded, so before that this flag changes without any
        /// visible effect.
        /// </summary>
        public bool IsSelectRangeEnable
        {
            get
            {
                return isSelectRangeEnable;
            }
            set
            {
                isSelectRangeEnable = value;
                if (isSelectRangeEnable)
                {
                    if (adorner != null)
                    {
                        adorner.Visibility = System.Windows.Visibility.Visible;
                    }
                }
                else
                {
                    if (adorner != null)
                    {
                        adorner.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
                RaisePropertyChanged("IsSelectRangeEnable");
            }
        }

        private void Chart_Loaded(object sender, RoutedEventArgs e)
        {
            Chart chart = sender as Chart;
            if (chart != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(chart.PlotterArea); 
                if (layer != null)
                {
                    // The adorner is created once per load and starts collapsed; its controls bind
                    // to this view model through DataContext.
                    if (adorner == null)
                    {
                        adorner = new ChartAreaAdorner(chart.PlotterArea);
                        adorner.ZoomRangeCompleted += OnSelectRangeCompleted;
                        adorner.ZoomRangeFinished += OnSelectRangeFinished;
                        layer.Add(adorner);
                        adorner.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    adorner.AdornerContol.DataContext = this;
                }
            }
        }

        public void Chart_UnLoaded(object sender, RoutedEventArgs e)
        {
            Chart chart = sender as Chart;
            if (chart != null && adorner != null)
            {
                adorner.ZoomRangeCompleted -= OnSelectRangeCompleted;
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(chart.PlotterArea);
                if (layer != null)
                {
                    if (adorner != null)
                    {
                        layer.Remove(adorner);
                    }
                    adorner.AdornerContol.DataContext = this;
                }
            }
            // The adorner is cleared even when no chart was passed, so the next Loaded builds a
            // new one.
            adorner = null;
        }

        private bool OnCanSelectRange(object parameter)
        {
            // Range selection is unavailable while the Y axis zone is active.
            return ChartZone != AxisZoneTypes.YAxis;
        }

        private void OnSelectRange(object parameter)
        {
            if (ChartZone == AxisZoneTypes.YAxis)
            {
                return;
            }
            // This command toggles: the first use enables selection, and the next releases the
            // fixed ranges and refreshes with live data.
            if (IsSelectRangeEnable)
            {
                OnReleaseSelectRange();
                OnRefresh();
            }
            else
            {
                IsSelectRangeEnable = true;
            }
        }

        private void OnReleaseSelectRange()
        {
            foreach (var wave in EeddlWaveSources)
            {
                wave.ReleaseSelectedRange();
            }
            if (xAxis != null)
            {
                xAxis.ReleaseFixRange();
            }
            IsSelectRangeEnable = false;
        }

        private void OnSelectRangeFinished(object sender, EventArgs e)
        {
            // This goes through the same toggle as the command, so finishing while selection is on
            // releases the fixed ranges and turns selection off.
            OnSelectRange(null);
        }

        private void OnSelectRangeCompleted(object sender, ZoomRangeEventArgs e)
        {
            // The drag must span at least 5 pixels in both directions, otherwise it is ignored.
            // For example, a 100 by 3 pixel drag changes nothing.
            if (Math.Abs(e.Start.X - e.End.X) >= 5 && Math.Abs(e.Start.Y - e.End.Y) >= 5)
            {
                SetYAxisSelectRange(e.Start.Y,e.End.Y);
                SetXAxisSelectRange(e.Start.X, e.End.X);
                OnRefresh();
            }
        }

        private void SetXAxisSelectRange(double xStart, double xEnd)
        {
            if (xAxis != null)
            {
                // Pixels are ordered so the smaller one becomes the range start; a drag from 300
                // to 120 fixes the range from FromPixels(120) to FromPixels(300).
                var start = xAxis.FromPixels((xStart > xEnd) ? xEnd : xStart);
                var end = xAxis.FromPixels((xStart > xEnd) ? xStart : xEnd);

                xAxis.FixRangeTo(start, end);
            }
        }

        private void SetYAxisSelectRange(double yStart, double yEnd)
        {
            // Only axes that are AdaptiveRangeAxis get a fixed range; others reach
            // SetSelectedRange as null and are skipped.
            foreach (var yaxis  in YAxes)
            {
                SetSelectedRange(yStart, yEnd, yaxis as AdaptiveRangeAxis);
            }
        }

        private void SetSelectedRange(double yStart,double yEnd, AdaptiveRangeAxis yaxis)
        {
            if (yaxis != null)
            {
                // The larger pixel is passed as the start, the reverse of the X axis ordering. WPF
                // screen Y grows downward, so the larger pixel is the lower edge of the drag box.
                var start = yaxis.FromPixels((yEnd>yStart)?yEnd:yStart);
                var end = yaxis.FromPixels((yEnd > yStart) ? yStart : yEnd);
                yaxis.FixRangeTo(start, end);
            }
        }

        public ICommand StopSelectRangeCommand
        {
            get
            {
                if (stopSelectRangeCommand == null)
                {
                    stopSelectRangeCommand = new Dtm.EddlViewControl.Common.RelayCommand(OnstopSelectRangeCommand);
                }
                return stopSelectRangeCommand;
            }
        }

        private void OnstopSelectRangeCommand(object parameter)
        {
            OnReleaseSelectRange();
            OnRefresh();
        }

        public ICommand AutoScaleCommand
        {
            get
            {
                if (autoScaleCommand == null)
                {
                    autoScaleCommand = new Dtm.EddlViewControl.Common.RelayCommand(OnAutoScaleChanged, OnCanAutoScale);
                }
                return autoScaleCommand;
            }
        }

        public bool IsYAxesAutoScale
        {
            get
            {
                bool isAouScale = false;
                // True when any source auto-scales and false when none do, including when there
                // are no sources.
                foreach (var wave in eeddlWaveSources)
                {
                    isAouScale = wave.IsYAxisAutoScale;
                    if (isAouScale)
                    {
                        break;
                    }
                }
                return isAouScale;
            }
        }

        public bool OnCanAutoScale(object parameter)
        {
            return ! IsSelectRangeEnable;
        }

        private void OnAutoScaleChanged(object parameter)
        {
            var currentautoscale = IsYAxesAutoScale;
            foreach (var wave in eeddlWaveSources)
            {
                // Every source gets the same new state. With sources [on, off] the current value
                // is true, so both are switched off.
                wave.ChangeYAxisToAutoScale(!currentautoscale);
            }
            OnRefresh();
            RaisePropertyChanged("IsYAxesAutoScale");
        }

        private void OnReleaseAutoScale()
        {
            foreach (var wave in eeddlWaveSources)
            {
                // Each source restores its default Y scaling; the refresh and notification update
                // the chart and the auto-scale toggle state.
                wave.ReleaseYAxisAutoScale();
            }
            OnRefresh();
            RaisePropertyChanged("IsYAxesAutoScale");
        }

        #endregion
    }

}
