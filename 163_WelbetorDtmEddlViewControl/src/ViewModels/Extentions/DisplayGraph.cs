/*
 * Backs a chart of EDDL waveforms: it holds the waveform list, builds one shared x-axis, and
 * gathers the y-axes and data series the chart binds to, ordered so the selected series' axis and
 * series come last. Commands for zone, display info, auto-scale, value grid, CSV export and reset
 * change the waveforms and then queue a redraw on the dispatcher of the attached Chart control. If
 * no chart is attached, those redraws are skipped rather than deferred. Several collection getters
 * rebuild or extend their contents on every read, so binding reads have side effects. Grid and CSV
 * output both come from each waveform's grid data, concatenated in waveform order.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Timers;
using System.Linq;


using Welbetor.Dtm.EddlViewControl.Charting;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.DashBoard;
using Charting = Welbetor.Dtm.EddlViewControl.Charting;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    /// <summary>
    /// One x/y sample pair used as the element type of the grid data and the CSV table; being a
    /// struct, it is copied by value into each list and boxed when moved into the object-typed
    /// grid.
    /// </summary>
    public struct EDDLGraphDataValue
    {
        double xValue;
        public double XValue { get { return xValue; } set { xValue = value; } }
        double yValue;
        public double YValue { get { return yValue; } set { yValue = value; } }
        public EDDLGraphDataValue(double x , double y)
        {
            this.xValue = x;
            this.yValue = y;
        }
    }

    public class DisplayGraph : DisplayEddlBase
    {
        /// <summary>
        /// Counts every instance ever created and is never decremented, so the first graph gets
        /// number 1, the next 2, and so on.
        /// </summary>
        static int GraphCount = 0;
        int graphNum;

        protected System.Timers.Timer timer;

        public DisplayGraph()
        {
            // Pre-increment makes the first instance's number 1, not 0.
            graphNum = ++DisplayGraph.GraphCount;
        }

        /// <summary>
        /// Range, label and unit source for the x-axis; it is read when the axis is first built and
        /// again on every UpdateXAxis call.
        /// </summary>
        public DisplayEeddlAxis EedllXAxis { get; set; }

        ObservableCollection<DisplayWaveform> eeddlWaveSources = new ObservableCollection<DisplayWaveform>();
        public ObservableCollection<DisplayWaveform> EeddlWaveSources
        {
            get { return eeddlWaveSources; }
            set { eeddlWaveSources = value; }
        }

        DisplayWaveform selectedEeddlWaveSource;
        public DisplayWaveform SelectedEeddlWaveSource
        {
            // With no explicit selection and at least one waveform, the getter picks the first
            // waveform and keeps it; setting null therefore only lasts until the next read.
            get
            {
                if (selectedEeddlWaveSource == null && eeddlWaveSources != null && eeddlWaveSources.Count > 0)
                {
                    selectedEeddlWaveSource = eeddlWaveSources[0];
                }
                return selectedEeddlWaveSource;
            }
            set
            {
                // The old waveform is unmarked before the new one is marked, so at most one
                // waveform set through this setter carries IsSelected.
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

        private AttachedBehavior<Chart> chartCtrlBehavior;

        public AttachedBehavior<Chart> ChartCtrlBehavior
        {
            get
            {
                // Created on first read so that a view can attach the Chart through it;
                // ChartContorl reads the attached control back from the same instance.
                if(chartCtrlBehavior == null)
                {
                    chartCtrlBehavior = new AttachedBehavior<Chart>()
                    {
                        OnBinding = (chart) => { },
                        OnUnbinding = (chart) => { }
                    };
                }
                return chartCtrlBehavior;
            }
        }

        Chart ChartContorl
        {
            get
            {
                // Null until a Chart has been attached through ChartCtrlBehavior, which makes
                // every dispatcher-based refresh a no-op before binding.
                if (chartCtrlBehavior == null || chartCtrlBehavior.AttachedObject == null)
                {
                    return null;
                }
                return chartCtrlBehavior.AttachedObject;
            }
        }

        Dispatcher ChartContorlDispatcher
        {
            get
            {
                if (ChartContorl == null)
                {
                    return null;
                }
                return ChartContorl.Dispatcher;
            }
        }

        /// <summary>
        /// Queues the action asynchronously on the chart's thread; with no chart attached the
        /// action is discarded, so callers can run it whenever they like without checking for a
        /// control first.
        /// </summary>
        void DispatcherExcuteAction(Action act)
        {
            if(ChartContorlDispatcher != null)
            {
                ChartContorlDispatcher.BeginInvoke(act, null);
            }
        }

        IAxisDataType dataConverter;
        public IAxisDataType DataConverter
        {
            get
            {
                // Created lazily and shared, so the x-axis and anything else reading DataConverter
                // use the same double converter.
                if(dataConverter == null)
                {
                    dataConverter = new DoubleAxisData();
                }
                return dataConverter;
            }
        }

        Axis xAxis;
        public Axis XAxis
        {
            get
            {
                // The axis is built only once; if EedllXAxis is assigned after the first read, the
                // axis is not rebuilt, and only UpdateXAxis later copies its range and title.
                if (xAxis == null)
                {
                    if (EedllXAxis != null)
                    {
                        xAxis = new LinearXAxis(DataConverter)
                        {
                            MinValue            = EedllXAxis.MinValue,
                            MaxValue            = EedllXAxis.MaxValue,
                            TickPen             = new Pen(Brushes.Red, 0.5),
                            TickLabelFontSize   = ChartDisplaySize.GetDisplayXAxisTickLabelFontSize(),
                            TitleFontSize       = ChartDisplaySize.GetDisplayXAxisTitleFontSize(),
                            MajorTickLength     = ChartDisplaySize.GetXAxisMayorTickLength()
                        };
                    }
                    else
                    {
                        // Without an EDDL axis description, the axis keeps the range defaults of
                        // LinearXAxis.
                        xAxis = new LinearXAxis(DataConverter)
                        {
                            TickPen             = new Pen(Brushes.Red, 0.5),
                            TickLabelFontSize   = ChartDisplaySize.GetDisplayXAxisTickLabelFontSize(),
                            TitleFontSize       = ChartDisplaySize.GetDisplayXAxisTitleFontSize(),
                            MajorTickLength     = ChartDisplaySize.GetXAxisMayorTickLength()
                        };
                    }
                }

                // Runs on every read, so each binding read reapplies the title and range from
                // EedllXAxis.
                UpdateXAxis();

                return xAxis;
            }
        }

        ObservableCollection<Axis> xAxes;
        public ObservableCollection<Axis> XAxes
        {
            get
            {
                if (xAxes == null)
                {
                    xAxes = new ObservableCollection<Axis>();
                }
                // Reading XAxis here also creates the axis and refreshes it; the Contains check
                // keeps the single shared axis from being added twice.
                if (!xAxes.Contains(XAxis))
                {
                    xAxes.Add(XAxis);
                }
                return xAxes;
            }
        }

        ObservableCollection<Axis> yAxes;
        public ObservableCollection<Axis> YAxes
        {
            get
            {
                if (yAxes == null)
                {
                    yAxes = new ObservableCollection<Axis>();
                }
                // Each new y-axis is inserted at the front, so the order is reversed against the
                // waveform list: waveforms with axes a, b, c give [c, b, a]. Axes already present,
                // including one shared by two waveforms, are skipped, and axes are never removed.
                foreach(DisplayWaveform dw in EeddlWaveSources)
                {
                    Axis axis = dw.YAxis;
                    if (!yAxes.Contains(axis))
                    {
                        yAxes.Insert(0, axis);
                    }
                }
                return yAxes;
            }
        }

        ObservableCollection<Axis> displayYAxes;
        public ObservableCollection<Axis> DisplayYAxes
        {
            get
            {
                if (displayYAxes == null)
                {
                    displayYAxes = new ObservableCollection<Axis>();
                }
                // The same collection instance is cleared and refilled on each read, unless
                // OnSelectedDisplaySeriesItemChanged has dropped it, in which case a new one is
                // made.
                displayYAxes.Clear();

                Axis active = this.SelectedDisplayYAxis;
                // Screen zone inserts each axis at the front, reversing YAxes again: [c, b, a]
                // becomes [a, b, c].
                if (this.ChartZone == AxisZoneTypes.Screen)
                {
                    foreach (Axis axis in this.YAxes)
                    {
                        displayYAxes.Insert(0, axis);
                    }
                }
                else
                {
                    // Other zones keep YAxes order but move the selected series' axis to the end.
                    // With YAxes [c, b, a] and b active, the result is [c, a, b]. With nothing
                    // selected, active is null and the list is just YAxes.
                    foreach (Axis axis in this.YAxes)
                    {
                        if (active != axis)
                        {
                            displayYAxes.Add(axis);
                        }
                    }
                    if (active != null)
                    {
                        displayYAxes.Add(active);
                    }
                }

                return displayYAxes;
            }
        }

        ObservableCollection<DataSeries> dataSeriesSources;
        public ObservableCollection<DataSeries> DataSeriesSources
        {
            get
            {
                if (dataSeriesSources == null)
                {
                    dataSeriesSources = new ObservableCollection<DataSeries>();
                }

                // Series on the selected axis are appended and all others go to the front, so the
                // selected series ends up last in the list. Every read clears the collection and
                // inserts the series again.
                dataSeriesSources.Clear();
                // With no selected series item, active is null, so every series that has a y-axis
                // is inserted at the front and the whole list comes out reversed.
                Axis active = this.SelectedDisplayYAxis;
                foreach (DisplayWaveform dw in EeddlWaveSources)
                {
                    // The waveform's series are (re)created before they are read, so each read of
                    // this property rebuilds them.
                    dw.CreateDataSeriesSource();
                    foreach (Charting.DataSeries ds in dw.DataSeries)
                    {
                        // Every series is tied to the one shared x-axis, which also triggers its
                        // lazy creation and update.
                        ds.XAxis = this.XAxis;

                        // Example with series s1(a), s2(b), s3(a) and active a: s1 is appended to
                        // give [s1], s2 is inserted to give [s2, s1], s3 is appended to give [s2,
                        // s1, s3].
                        if (ds.YAxis != active)
                        {
                            //other axis series to first
                            dataSeriesSources.Insert(0, ds);
                        }
                        else
                        {
                            dataSeriesSources.Add(ds);
                        }
                    }
                }
                return dataSeriesSources;
            }
        }

        ObservableCollection<IDisplaySeriesItem> displaySeriesItems;
        public ObservableCollection<IDisplaySeriesItem> DisplaySeriesItems
        {
            get
            {
                if (displaySeriesItems == null)
                {
                    displaySeriesItems = new ObservableCollection<IDisplaySeriesItem>();
                }
                // Waveforms are only added, never removed, so the list grows to the union of every
                // waveform seen across reads.
                foreach (DisplayWaveform dw in EeddlWaveSources)
                {
                    if (!displaySeriesItems.Contains(dw))
                    {
                        displaySeriesItems.Add(dw);
                    }
                }
                return displaySeriesItems;
            }
        }

        IDisplaySeriesItem selectedDisplaySeriesItem;
        public IDisplaySeriesItem SelectedDisplaySeriesItem
        {
            get { return selectedDisplaySeriesItem; }
            // No equality check, so assigning the same item again still notifies every item and
            // queues a refresh; no change notification is raised for this property.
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
                // Null when nothing is selected or the selected item has no series; the axis and
                // series ordering then treats no axis as active.
                if (this.SelectedDisplaySeriesItem != null && this.SelectedDisplaySeriesItem.Series != null)
                {
                    return this.SelectedDisplaySeriesItem.Series.YAxis;
                }
                return null;
            }
        }

        /// <summary>
        /// Applies a new selection or zone to every series item and drops the cached axis and
        /// series collections so that their next reads build fresh instances.
        /// </summary>
        void OnSelectedDisplaySeriesItemChanged()
        {
            // Items are only notified if DisplaySeriesItems has been read at least once, because
            // the field is filled lazily by that getter.
            if(displaySeriesItems != null)
            {
                foreach(IDisplaySeriesItem item in displaySeriesItems)
                {
                    // The Screen-zone flag is passed as both boolean arguments.
                    item.ActiveSeriesItem(this.selectedDisplaySeriesItem, this.ChartZone == AxisZoneTypes.Screen, this.ChartZone == AxisZoneTypes.Screen);
                }
            }

            // Setting the fields to null makes the getters create new collection objects instead
            // of reusing the cleared ones.
            displayYAxes = null;
            dataSeriesSources = null;

            OnRefresh();
        }

        public override void OnActive()
        {
            base.OnActive();
        }

        protected virtual void OnAutoRefresh(object sender, ElapsedEventArgs e)
        {
            // Skips the refresh until the series list, the waveform list and the chart behavior
            // all exist; dataSeriesSources is null again after every selection or zone change
            // until DataSeriesSources is read.
            if (dataSeriesSources == null || eeddlWaveSources == null || chartCtrlBehavior == null)
            {
                return;
            }

            OnRefreshCompleted(true);
        }

        protected virtual void OnRefreshCompleted(object e)
        {
            // The argument must be a boxed bool, or the unboxing cast throws; false skips the
            // redraw.
            bool isSuccess = (bool)e;
            if (!isSuccess)
            {
                return;
            }

            // Runs on the chart thread: refresh the x-axis, then each waveform, then redraw the
            // chart. Unlike RefreshDatas, it does not check range selection.
            DispatcherExcuteAction(() => {

                UpdateXAxis();
                foreach (DisplayWaveform dw in EeddlWaveSources)
                {
                    dw.Refresh();
                };
                this.chartCtrlBehavior.AttachedObject.Refresh();
            });
        }

        public override void OnRefresh()
        {
            // Both the data refresh and the redraw run inside the dispatcher action, so they
            // happen on the chart's thread and only when a chart is attached at the time of the
            // call.
            DispatcherExcuteAction(() => {
                RefreshDatas();
                this.chartCtrlBehavior.AttachedObject.Refresh();
            });
        }

        void RefreshDatas()
        {
            UpdateXAxis();
            // While range selection is on, waveform data is not refreshed, but the x-axis still
            // is.
            if (!IsSelectRangeEnable)
            {
                if (EeddlWaveSources != null && EeddlWaveSources.Count > 0)
                {
                    foreach (DisplayWaveform dw in EeddlWaveSources)
                    {
                        dw.Refresh();
                    }
                }
            }
        }

        void UpdateXAxis()
        {
            // Does nothing before the XAxis getter has first built the axis.
            if (this.xAxis == null)
            {
                return;
            }

            string unit = string.Empty;
            // Without an EDDL axis, the title falls back to this graph's own Label.
            string txt = this.Label;
            if (this.EedllXAxis != null)
            {
                unit = this.EedllXAxis.Unit;
                // Label "Time" with unit "s" gives "Time[s]"; with an empty or null unit the title
                // is just "Time".
                txt = (string.IsNullOrEmpty(unit) ? string.Format("{0}", this.EedllXAxis.Label) : string.Format("{0}[{1}]", this.EedllXAxis.Label, unit));
            }
            this.xAxis.Title = txt;

            LinearXAxis linearAxis = xAxis as LinearXAxis;
            if (linearAxis != null && EedllXAxis != null)
            {
                double xMin = EedllXAxis.MinValue;
                double xMax = EedllXAxis.MaxValue;
                // The range is applied only when both bounds are numbers; if either is NaN, the
                // axis keeps its previous range.
                if (!double.IsNaN(xMin) && !double.IsNaN(xMax))
                {
                    linearAxis.MinValue = xMin;
                    linearAxis.MaxValue = xMax;
                }
            }
        }

        RelayCommand setZoneCommand;
        public System.Windows.Input.ICommand SetZoneCommand
        {
            get
            {
                if (setZoneCommand == null)
                {
                    setZoneCommand = new RelayCommand(o => OnSetZone(o));
                }
                return setZoneCommand;
            }
        }

        void OnSetZone(object parameter)
        {
            // The parameter is parsed case-insensitively by name before anything else; a null
            // parameter or an unknown name throws here.
            AxisZoneTypes zone = (AxisZoneTypes)Enum.Parse(typeof(AxisZoneTypes), parameter.ToString(), true);
            if (IsSelectRangeEnable)
            {
                return;
            }
            this.ChartZone = zone;

            // Reapplies the selection under the new zone and drops the cached axis and series
            // lists, so the axis order switches between the Screen and non-Screen rules.
            this.OnSelectedDisplaySeriesItemChanged();
            this.OnRefresh();
        }

        AxisZoneTypes chartZone;
        public AxisZoneTypes ChartZone
        {
            get
            {
                return chartZone;
            }
            set
            {
                // The waveform marking runs before the change notification, so bindings see the
                // selected waveform already marked.
                chartZone = value;
                UpdateSourceToShowSelected();
                RaisePropertyChanged("ChartZone");
            }
        }
        void UpdateSourceToShowSelected()
        {
            // Reading SelectedEeddlWaveSource may first pick the first waveform; it is then marked
            // directly without raising a selection change.
            if (SelectedEeddlWaveSource != null && !SelectedEeddlWaveSource.IsSelected)
            {
                SelectedEeddlWaveSource.IsSelected = true;
            }
        }

        void OnReleaseChartZone()
        {
            // The zone is reset in this view model first, and then the attached chart, if any,
            // releases its own y-axis zone.
            ChartZone = AxisZoneTypes.None;
            if (ChartContorl != null)
            {
                ChartContorl.ReleaseYAxisZone();
            }
        }


        RelayCommand displayInfoCommand;
        public System.Windows.Input.ICommand DisplayInfoCommand
        {
            get
            {
                if (displayInfoCommand == null)
                {
                    displayInfoCommand = new RelayCommand(o => OnChangeDisplayInfo(o));
                }
                return displayInfoCommand;
            }
        }

        void OnChangeDisplayInfo(object parameter)
        {
            // Parsing happens before the chart check, so a bad parameter throws even with no chart
            // attached.
            DisplayInfoTypes type = (DisplayInfoTypes)Enum.Parse(typeof(DisplayInfoTypes), parameter.ToString(), true);
            // The info type is applied only when a chart is attached, and only to the waveforms;
            // the DisplayInfo property is left unchanged.
            if (this.ChartCtrlBehavior.AttachedObject != null)
            {
                foreach (DisplayWaveform dw in this.EeddlWaveSources)
                {
                    dw.InfoType = type;
                }
                OnRefresh();
            }
        }

        DisplayInfoTypes displayInfo;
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

        void OnReleaseDisplayInfo()
        {
            // Resets both the graph-level property and each waveform to y-axis info, keeping them
            // in step again.
            DisplayInfo = DisplayInfoTypes.YAXISINFO;
            foreach (DisplayWaveform dw in this.EeddlWaveSources)
            {
                dw.InfoType = DisplayInfoTypes.YAXISINFO;
            }
        }

        bool isChart = false;
        public bool IsChart
        {
            get { return this.isChart; }
            set
            {
                this.isChart = value;
                RaisePropertyChanged("IsChart");
            }
        }

        bool isDisplayValues = false;
        public bool IsDisplayValues
        {
            get { return this.isDisplayValues; }
            set
            {
                this.isDisplayValues = value;
                RaisePropertyChanged("IsDisplayValues");
            }
        }

        DataTable chartDataTable;
        public DataTable ChartDataTable
        {
            get { return this.chartDataTable; }
            private set
            {
                this.chartDataTable = value;
                RaisePropertyChanged("ChartDataTable");
            }
        }

        GridValueDataViewModel<object> gridDataTable;
        public GridValueDataViewModel<object> GridDataTable
        {
            get { return this.gridDataTable; }
            private set
            {
                this.gridDataTable = value;
                RaisePropertyChanged("GridDataTable");
            }
        }

        RelayCommand displayValuesCommand;
        public System.Windows.Input.ICommand DisplayValuesCommand
        {
            get
            {
                if (displayValuesCommand == null)
                {
                    displayValuesCommand = new RelayCommand(o => OnDisplayValues(o));
                }
                return displayValuesCommand;
            }
        }

        void OnDisplayValues(object parameter)
        {
            // Toggles the flag, then builds the grid when it becomes true and drops it when it
            // becomes false. The grid is a snapshot taken at that moment and is not rebuilt by
            // later refreshes.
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

        DataTable CreateChartDataTable()
        {
            // The table comes from the same waveform grid data used by the value grid.
            List<GridValueData<EDDLGraphDataValue>> gridValues = GetValues();
                        
            // Each cell holds the raw double when the column has no format and the formatted value
            // otherwise.
            return GridValueDataUtility.CreateDataTable<EDDLGraphDataValue>(gridValues, (xv, xvalueFormat) => (xvalueFormat == null ? (object)xv.XValue : xvalueFormat.GetFormatValue(xv.XValue)), (yv, yvalueFormat) => (yvalueFormat == null ? (object)yv.YValue : yvalueFormat.GetFormatValue(yv.YValue)));
        }

        GridValueDataViewModel<object> CreateGridDataTable()
        {
            GridValueDataViewModel<object> value = new GridValueDataViewModel<object>();
            value.Datas = new List<GridValueData<object>>();

            // Cells whose value is not an EDDLGraphDataValue display as an empty string; with no
            // format, the number is written with string.Format's default formatting.
            value.XDisplayFormator = (obj, xvalueFormat) =>
            {
                if (obj is EDDLGraphDataValue)
                {
                    EDDLGraphDataValue dv = (EDDLGraphDataValue)obj;
                    if (xvalueFormat == null)
                    {
                        return string.Format("{0}", dv.XValue);
                    }
                    return xvalueFormat.GetFormatValue(dv.XValue);
                }
                return string.Empty;
            };
            value.YDisplayFormator = (obj, yvalueFormat) =>
            {
                if (obj is EDDLGraphDataValue)
                {
                    EDDLGraphDataValue dv = (EDDLGraphDataValue)obj;
                    if (yvalueFormat == null)
                    {
                        return string.Format("{0}", dv.YValue);
                    }
                    return yvalueFormat.GetFormatValue(dv.YValue);
                }
                return string.Empty;
            };

            List<GridValueData<EDDLGraphDataValue>> gridValues = GetValues();
            // Each typed grid entry is copied into an object-typed one with the same captions and
            // formats, and each sample is boxed into it, so the view model can hold it as
            // GridValueDataViewModel<object>.
            foreach (GridValueData<EDDLGraphDataValue> item in gridValues)
            {
                GridValueData<object> newd = new GridValueData<object>();
                newd.XCaption = item.XCaption;
                newd.YCaption = item.YCaption;
                newd.XValueFormat = item.XValueFormat;
                newd.YValueFormat = item.YValueFormat;

                if (item.Values != null && item.Values.Count > 0)
                {
                    item.Values.ForEach(v =>
                    {
                        newd.Values.Add(v);
                    });
                }

                value.Datas.Add(newd);
            };
            return value;
        }

        List<GridValueData<EDDLGraphDataValue>> GetValues()
        {
            List<GridValueData<EDDLGraphDataValue>> gridValues = new List<GridValueData<EDDLGraphDataValue>>();
            // Entries from all waveforms are concatenated in waveform order into one list.
            foreach (DisplayWaveform dw in eeddlWaveSources)
            {
                gridValues.AddRange(dw.GetGridValueData());
            }
            return gridValues;
        }


        RelayCommand exportToCSVCommand;
        public System.Windows.Input.ICommand ExportToCSVCommand
        {
            get
            {
                if (exportToCSVCommand == null)
                {
                    exportToCSVCommand = new RelayCommand(o => OnExportToCSV(o));
                }
                return exportToCSVCommand;
            }
        }
        void OnExportToCSV(object parameter)
        {
            // The new table is stored through the property setter, which raises ChartDataTable's
            // change notification before the save.
            this.ChartDataTable = CreateChartDataTable();
            if (this.ChartDataTable != null)
            {
                DataTableSaveAsCSV.SaveAsCSV(this.ChartDataTable);
            }
        }

        RelayCommand selectRangeCommand;
        public System.Windows.Input.ICommand SelectRangeCommand
        {
            get
            {
                if (selectRangeCommand == null)
                {
                    selectRangeCommand = new RelayCommand(o => OnSelectRange(o));
                }
                return selectRangeCommand;
            }
        }

        void OnSelectRange(object parameter)
        {
            if (IsSelectRangeEnable)
            {
                OnReleaseSelectRange();
                OnRefresh();
            }
            IsSelectRangeEnable = !IsSelectRangeEnable;
        }

        void OnReleaseSelectRange()
        {
            // Clears the selected range on each waveform. The fixed x range is released only when
            // the x-axis is an AdaptiveRangeAxis, and a refresh is queued afterwards.
            foreach (DisplayWaveform dw in EeddlWaveSources)
            {
                dw.ReleaseSelectedRange();
            }

            Charting.AdaptiveRangeAxis xAdaptiveRangeAxis = xAxis as Charting.AdaptiveRangeAxis;
            if (xAdaptiveRangeAxis != null)
            {
                xAdaptiveRangeAxis.ReleaseFixRange();
            }
            OnRefresh();
        }


        void SetXAxisSelectRange(double xStart, double xEnd)
        {
            Charting.AdaptiveRangeAxis xAdaptiveRangeAxis = xAxis as Charting.AdaptiveRangeAxis;
            if (xAdaptiveRangeAxis != null)
            {
                // Pixel positions are ordered first, so dragging right-to-left still gives min
                // below max when FromPixels maps them back to axis values.
                object min = xAxis.FromPixels((xStart > xEnd) ? xEnd : xStart);
                object max = xAxis.FromPixels((xStart > xEnd) ? xStart : xEnd);

                xAdaptiveRangeAxis.FixRangeTo(min, max);
            }
        }

        void SetYAxisSelectRange(double yStart, double yEnd)
        {
            foreach (DisplayWaveform dw in EeddlWaveSources)
            {
                dw.SetSelectedRange(yStart, yEnd);
            }
        }


        public bool IsSelectRangeEnable
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        RelayCommand stopSelectRangeCommand;
        public System.Windows.Input.ICommand StopSelectRangeCommand
        {
            get
            {
                if (stopSelectRangeCommand == null)
                {
                    stopSelectRangeCommand = new RelayCommand(o => OnstopSelectRangeCommand(o));
                }
                return stopSelectRangeCommand;
            }
        }


        void OnstopSelectRangeCommand(object parameter)
        {
            OnReleaseSelectRange();
            OnRefresh();
        }

        RelayCommand returnDefaultCommand;
        public System.Windows.Input.ICommand ReturnDefaultCommand
        {
            get
            {
                if (returnDefaultCommand == null)
                {
                    returnDefaultCommand = new RelayCommand(o => OnReturnDefault(o));
                }
                return returnDefaultCommand;
            }
        }

        /// <summary>
        /// Resets range selection, chart zone, display info and auto-scale in that order. Several
        /// of these queue their own refreshes, and a final one is queued after all of them.
        /// </summary>
        void OnReturnDefault(object parameter)
        {
            OnReleaseSelectRange();
            OnReleaseChartZone();
            OnReleaseDisplayInfo();
            OnReleaseAutoScale();
            OnRefresh();
        }

        void OnShowAllWaves()
        {
            foreach (DisplayWaveform dw in EeddlWaveSources)
            {
                dw.IsShowGraph = true;
                dw.IsShowWave = true;
            }
        }

        static DisplayGraph()
        {
        }

        RelayCommand autoScaleCommand;
        public System.Windows.Input.ICommand AutoScaleCommand
        {
            get
            {
                if(autoScaleCommand == null)
                {
                    autoScaleCommand = new RelayCommand(o => OnAutoScaleChanged(o), p => OnCanAutoScale(p));
                }
                return autoScaleCommand;
            }
        }

        public bool IsYAxesAutoScale
        {
            get
            {
                // True when at least one waveform has auto-scale on, and false when none does or
                // the list is empty; the loop stops at the first true.
                bool value = false;
                foreach(DisplayWaveform dw in eeddlWaveSources)
                {
                    value = dw.IsYAxisAutoScale;
                    if (value)
                    {
                        break;
                    }
                }
                return value;
            }
        }

        public bool OnCanAutoScale(object parameter)
        {
            // The command is enabled only while range selection is off.
            return !IsSelectRangeEnable;
        }

        void OnAutoScaleChanged(object parameter)
        {
            // Toggles as a group: if any waveform auto-scales, all are switched off, otherwise all
            // are switched on. For example, states [true, false] become [false, false].
            bool isAuto = this.IsYAxesAutoScale;
            foreach (DisplayWaveform dw in eeddlWaveSources)
            {
                dw.ChangeYAxisToAutoScale(!isAuto);
            }
            OnRefresh();
            // Raised after the waveforms change, so the binding re-reads the recomputed value.
            RaisePropertyChanged("IsYAxesAutoScale");
        }

        void OnReleaseAutoScale()
        {
            foreach (DisplayWaveform dw in eeddlWaveSources)
            {
                // Each waveform returns its y-axis to its non-auto-scale state, and the aggregate
                // flag is re-announced so its binding updates.
                dw.ReleaseYAxisAutoScale();
            }
            OnRefresh();
            RaisePropertyChanged("IsYAxesAutoScale");
        }
    }
}
