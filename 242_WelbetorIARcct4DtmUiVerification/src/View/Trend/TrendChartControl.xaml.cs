/*
 * Shows trend data from a TrendChartModel in a chart and lets the user zoom, pan and rescale it by
 * mouse, wheel, touch and menu. On each DataContext change the control moves its event
 * subscriptions to the new model, rebuilds axes and series bound to model properties, and applies
 * ranges taken from data bounds, extendable bounds or stored user bounds. Input handlers branch on
 * ViewActionMode and pass pixel positions to DoZoomChartView, DoScaleChartView or
 * DoTranslateChartView, which turn them into axis values and call ChangeXAxisRange and
 * ChangeYAxisRange, where user-made ranges are recorded. An isExecuting flag stops one view change
 * starting during another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using System.Threading;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View.Trend
{
    /// <summary>
    /// TrendChartControl.xaml 的交互逻辑
    /// </summary>
    public partial class TrendChartControl : UserControl
    {
        /// <summary>
        /// Drag Start Point Filed
        /// </summary>
        private Point dragStartPoint;

        /// <summary>
        /// Drag End Point Filed
        /// </summary>
        private Point dragEndPoint;

        /// <summary>
        /// Settings
        /// </summary>
        public TreandChartSettings Settings { get { return settings; } }

        /// <summary>
        /// Settings Filed
        /// </summary>
        private TreandChartSettings settings = new TreandChartSettings();

        /// <summary>
        /// Lock Object Filed
        /// </summary>
        private object lockObject = new object();

        /// <summary>
        /// User Setting
        /// </summary>
        private ChartUserSetting userSetting = new ChartUserSetting();

        /// <summary>
        /// Adorner Filed
        /// </summary>
        private TrendMenuAdorner adorner = null;

        /// <summary>
        /// IsExecuting Filed
        /// </summary>
        private bool isExecuting = false;

        #region Zoom

        /// <summary>
        /// SelectionRectangle
        /// </summary>
        private RectangleGeometry selectionRectangle = new RectangleGeometry();

        /// <summary>
        /// SelectionRectanglePath
        /// </summary>
        private Path selectionRectanglePath = new Path();

        /// <summary>
        /// PlotStartPoint
        /// </summary>
        private Point plotStartPoint = new Point();

        /// <summary>
        /// PlotEndPoint
        /// </summary>
        private Point plotEndPoint = new Point();

        /// <summary>
        /// Selection Rect Initialized
        /// </summary>
        private bool selectionRectInitialized = false;

        /// <summary>
        /// Start Point
        /// </summary>
        Point StartPoint = new Point();

        /// <summary>
        /// End Point
        /// </summary>
        Point EndPoint = new Point();

        /// <summary>
        /// Is Left Button Down
        /// </summary>
        private bool isLeftButtonDown = false;

        /// <summary>
        /// Is Touch Down
        /// </summary>
        private bool isTouchDown = false;
        #endregion

        /// <summary>
        /// View ActionMode
        /// </summary>
        public UserViewOperationMode ViewActionMode
        {
            // The mode is kept in Settings rather than in a field of this control, and the mouse,
            // touch and menu handlers below all branch on the value read here.
            get { return Settings.ViewActionMode; }
            // Only this control and derived types change the mode, through the context menu
            // handlers.
            protected set
            {
                Settings.ViewActionMode = value;
                // The cursor update is queued with BeginInvoke rather than run inline, so it
                // happens after the current handler returns and then matches the new mode.
                this.Dispatcher.BeginInvoke(new Action(() => ChangeCursorIcon()));
            }
        }

        /// <summary>
        /// View ScaleDirections
        /// </summary>
        public ScaleDirections ViewScaleDirections
        {
            get
            {
                return Settings.ViewScaleDirections;
            }
            set
            {
                // A flag set: DoScaleChartView and DoZoomChartView test the X and Y bits
                // separately, so None leaves both axes fixed under wheel, pinch and box zoom,
                // while panning through DoTranslateChartView does not read it.
                Settings.ViewScaleDirections = value;
            }
        }

        /// <summary>
        /// StartDraging
        /// </summary>
        private bool startDraging = false;

        #region Initialize

        /// <summary>
        /// Constructor of TrendChartControl
        /// </summary>
        public TrendChartControl()
        {
            // InitializeComponent builds myChart and the named menu items that the handlers below
            // reach directly.
            InitializeComponent();

            // The control has no view model property of its own; it finds its TrendChartModel only
            // through DataContextChanged.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(TuhcTrendChart_DataContextChanged);
            this.Loaded += new RoutedEventHandler(TuhcTrendChart_Loaded);
            this.Unloaded += new RoutedEventHandler(TuhcTrendChart_Unloaded);
        }

        /// <summary>
        /// TUHCTrendChart_DataContextChanged
        /// </summary>
        /// <param name="sender">Sender Control</param>
        /// <param name="e">Event Args</param>
        private void TuhcTrendChart_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Detaching from the previous model first means a replaced view model can no longer
            // refresh, move or rescale this chart, and its event lists stop holding this control.
            if (e.OldValue is TrendChartModel)
            {
                TrendChartModel vm = e.OldValue as TrendChartModel;
                vm.RefreshEvent -= TuhcTrendChart_RefreshEvent;
                vm.MoveTrendEvent -= TuhcTrendChart_MoveTrendEvent;
                vm.ChangeXAxisRange -= TuhcTrendChart_ChangeXAxisRange;
                vm.ChangeYAxisRange -= TuhcTrendChart_ChangeYAxisRange;
                vm.PropertyChanged -= TuhcTrendChart_PropertyChanged;
            }
            // The same five handlers go onto the new model; a DataContext that is not a
            // TrendChartModel, including null, leaves the control unsubscribed.
            if (e.NewValue is TrendChartModel)
            {
                TrendChartModel vm = e.NewValue as TrendChartModel;
                vm.RefreshEvent += TuhcTrendChart_RefreshEvent;
                vm.MoveTrendEvent += TuhcTrendChart_MoveTrendEvent;
                vm.ChangeXAxisRange += TuhcTrendChart_ChangeXAxisRange;
                vm.ChangeYAxisRange += TuhcTrendChart_ChangeYAxisRange;
                vm.PropertyChanged += TuhcTrendChart_PropertyChanged;
            }
            // Rebuild comes before the range update because RefreshChartWave looks up the axes
            // that ReCreateSeries creates. With no TrendChartModel the rebuild is skipped and the
            // previous axes and series stay in the chart.
            ReCreateSeries();
            RefreshChartWave();
            // Before Loaded has created the adorner this does nothing; Loaded then copies the
            // context itself.
            UpdateTrendMenuAdorner();
        }

        /// <summary>
        /// Turns a model request to step the view into pixel offsets of 0, 10 or 50 with a sign.
        /// DoTranslateChartView treats them like a mouse drag of that size, so an offset not above
        /// XMinPixels or YMinPixels moves nothing on that axis.
        /// </summary>
        private void TuhcTrendChart_MoveTrendEvent(object sender, TuhcTrendMoveEventArgs e)
        {
            double xOffset = GetMoveOffset(e.HorizontalDirection);
            double yOffset = GetMoveOffset(e.VerticalDirection);
            DoTranslateChartView(xOffset, yOffset);
        }

        private void TuhcTrendChart_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SetShowLinearRegression")
            {

            }
        }

        /// <summary>
        /// The refresh flags are read before the hop to the UI thread, and Dispatcher.Invoke blocks
        /// the raising thread until the chart work has finished.
        /// </summary>
        private void TuhcTrendChart_RefreshEvent(object sender, TuhcTrendRefreshEventArgs e)
        {
            RefreshEnums refreshEnums = e.ToRefresh;
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Create is tested before Refresh, so when both bits are set the ranges are
                // applied to the freshly built axes rather than to ones about to be discarded.
                if ((refreshEnums & RefreshEnums.Create) == RefreshEnums.Create)
                {
                    ReCreateSeries();
                }

                if ((refreshEnums & RefreshEnums.Refresh) == RefreshEnums.Refresh)
                {
                    RefreshChartWave();
                }

            }));
        }

        /// <summary>
        /// Unlike the refresh handler this does not go through the Dispatcher, so it touches the
        /// chart on whichever thread raised the event. The bounds get the same validation as user
        /// zooms and are recorded as user settings.
        /// </summary>
        private void TuhcTrendChart_ChangeXAxisRange(object sender, RangeEventArgs e)
        {
            ChangeXAxisRange(e.Lower, e.Higher);
            // UpdateLayout makes the axis re-measure now, so ActualMinimum, ActualMaximum and
            // pixel conversions read afterwards reflect the new range.
            this.myChart.UpdateLayout();
        }

        /// <summary>
        /// Y counterpart of the X range handler, with the same thread and layout behaviour.
        /// </summary>
        private void TuhcTrendChart_ChangeYAxisRange(object sender, RangeEventArgs e)
        {
            ChangeYAxisRange(e.Lower, e.Higher);
            this.myChart.UpdateLayout();
        }



        /// <summary>
        /// Change X Axis Range
        /// </summary>
        /// <param name="minimum">The minimum value of X Axis</param>
        /// <param name="maximum">The maximum value of X Axis</param>
        private void ChangeXAxisRange(double? minimum, double? maximum, bool userSetting = true)
        {
            // Exceptions from setting the bounds are caught and dropped, so callers get no signal
            // when a range is not applied.
            try
            {
                bool isValidRange = true;

                // A null bound is allowed and leaves that end automatic; each non-null bound needs
                // an absolute value below XMaxValue. Example: with XMaxValue 1000, a range of
                // -20..980 passes, while 0..1000 is rejected as a whole and the axis keeps its old
                // bounds.
                if (minimum != null)
                {
                    isValidRange = IsValidXAxisRange((double)minimum);
                }
                if (isValidRange && maximum != null)
                {
                    isValidRange = IsValidXAxisRange((double)maximum);
                }

                if (isValidRange)
                {
                    // Before the first series build there is no matching axis, and the call then
                    // changes nothing.
                    MarginableLinearAxis axis = this.GetXAxis();
                    if (axis != null)
                    {
                        // Both bounds are cleared before the new pair is written, so the new
                        // Maximum is never applied against an old Minimum above it. Example: going
                        // from 20..30 to 0..10 would otherwise set Maximum 10 while Minimum is
                        // still 20.
                        axis.Maximum = null;
                        axis.Minimum = null;
                        axis.Maximum = maximum;
                        axis.Minimum = minimum;

                        // userSetting is true for zoom, pan, wheel and model range events, and
                        // false when UpdateDefaultAxesRange applies computed bounds; only the true
                        // case marks the axis as user-set and stores the bounds read back from the
                        // axis.
                        if (userSetting)
                        {
                            // Once IsSetted is true, CreateTrendChartSeries and the default branch
                            // of UpdateDefaultAxesRange use these stored bounds instead of the
                            // data bounds whenever the model's UseUserSetting is on.
                            XAxisSetting.IsSetted = true;
                            XAxisSetting.Maximum = axis.Maximum;
                            XAxisSetting.Minimum = axis.Minimum;
                        }
                    }

                }

            }
            catch
            {
            }

        }

        /// <summary>
        /// ChartUserSetting
        /// </summary>
        public ChartUserSetting UserSetting
        {
            // With a TrendChartModel the model's stored user setting is returned, so user ranges
            // follow the model; otherwise a private instance owned by the control takes the
            // writes, so the range methods never meet a null setting.
            get
            {
                if (this.DataContext is TrendChartModel)
                {
                    return (this.DataContext as TrendChartModel).TrendSetting.UserSetting;
                }

                return this.userSetting;
            }
        }

        /// <summary>
        /// XAxisSetting
        /// </summary>
        public AxisSetting XAxisSetting
        {
            get
            {
                // Read on every access rather than cached, so after a DataContext switch later
                // writes go to the new model's settings.
                return UserSetting.XAxis;
            }
        }

        /// <summary>
        /// YAxisSetting
        /// </summary>
        public AxisSetting YAxisSetting
        {
            get
            {
                return UserSetting.YAxis;
            }
        }

        /// <summary>
        /// Change Y Axis Range
        /// </summary>
        /// <param name="minimum">The minimum value of Y Axis</param>
        /// <param name="maximum">The maximum value of Y Axis</param>
        private void ChangeYAxisRange(double? minimum, double? maximum, bool userSetting = true)
        {
            try
            {
                // Same validate, clear, set and record steps as ChangeXAxisRange, using YMaxValue
                // and YAxisSetting.
                bool isValidRange = true;
                if (minimum != null)
                {
                    isValidRange = IsValidYAxisRange((double)minimum);
                }
                if (isValidRange && maximum != null)
                {
                    isValidRange = IsValidYAxisRange((double)maximum);
                }

                if (isValidRange)
                {

                    MarginableLinearAxis axis = this.GetYAxis();
                    if (axis != null)
                    {
                        // Cleared in the same order as the X axis, so a new range lying wholly
                        // below the old one is accepted.
                        axis.Maximum = null;
                        axis.Minimum = null;
                        axis.Maximum = maximum;
                        axis.Minimum = minimum;

                        if (userSetting)
                        {
                            YAxisSetting.IsSetted = true;
                            YAxisSetting.Maximum = axis.Maximum;
                            YAxisSetting.Minimum = axis.Minimum;
                        }
                    }
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// MoveLength 1 gives 10, 2 gives 50 and any other value 0; Down negates the length, while
        /// Up and any other direction keep it positive. A null request yields 0. Example: length 2
        /// with Down returns -50.
        /// </summary>
        private double GetMoveOffset(MoveTrendLength moveTrendLength)
        {
            double length = 0;
            if (moveTrendLength != null)
            {
                switch (moveTrendLength.MoveLength)
                {
                    case 1:
                        length = 10;
                        break;

                    case 2:
                        length = 50;
                        break;
                }

                switch (moveTrendLength.MoveDirection)
                {
                    case MoveTrendDirection.Up:
                        length *= 1.0;
                        break;

                    case MoveTrendDirection.Down:
                        length *= -1;
                        break;
                }

            }

            return length;
        }

        /// <summary>
        /// TuhcTrendChart_Loaded
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void TuhcTrendChart_Loaded(object sender, RoutedEventArgs e)
        {
            // Calling GetPlotAreaGrid here also adds the selection rectangle path to the plot grid
            // the first time; the adorner itself is created only when the field is null.
            TrendChartControl control = sender as TrendChartControl;
            if (control != null)
            {
                // GetAdornerLayer returns null when no adorner layer sits above the grid; then no
                // adorner is made and UpdateTrendMenuAdorner stays a no-op.
                AdornerLayer layout = AdornerLayer.GetAdornerLayer(this.GetPlotAreaGrid());
                if (layout != null)
                {
                    if (this.adorner == null)
                    {
                        this.adorner = new TrendMenuAdorner(this.GetPlotAreaGrid());
                        layout.Add(this.adorner);
                    }

                    // The adorner lives in the adorner layer rather than below this control, so
                    // its content gets the DataContext copied here and again on every context
                    // change.
                    adorner.AdornerContol.DataContext = this.DataContext;
                }
            }
        }

        /// <summary>
        /// TuhcTrendChart_Unloaded
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void TuhcTrendChart_Unloaded(object sender, RoutedEventArgs e)
        {
            TrendChartControl control = sender as TrendChartControl;
            // The field is nulled on every unload, whether or not a layer was found, so the next
            // Loaded always builds a fresh adorner.
            if (control != null && this.adorner != null)
            {
                AdornerLayer layout = AdornerLayer.GetAdornerLayer(this.GetPlotAreaGrid());
                if (layout != null)
                {
                    if (this.adorner != null)
                    {
                        layout.Remove(this.adorner);
                    }

                    // Clearing the adorner content's DataContext drops its link to the model once
                    // it leaves the layer.
                    adorner.AdornerContol.DataContext = null;
                }
            }

            this.adorner = null;

        }

        /// <summary>
        /// Update the menu in adorner.
        /// </summary>
        private void UpdateTrendMenuAdorner()
        {
            // Before Loaded or after Unloaded the field is null, so this does nothing.
            if (this.adorner != null && this.adorner.AdornerContol != null)
            {
                adorner.AdornerContol.DataContext = this.DataContext;
            }
        }

        /// <summary>
        /// Re-Create the Chart and Series 
        /// </summary>
        private void ReCreateSeries()
        {
            // Without a TrendChartModel nothing is rebuilt and the current axes and series stay in
            // place.
            TrendChartModel vm = this.DataContext as TrendChartModel;
            if (vm != null)
            {
                this.CreateTrendChartSeries(vm);
            }
        }

        /// <summary>
        /// the XAxis Title
        /// </summary>
        /// <param name="timeUnit">TimeUnits</param>
        /// <returns>the XAxis Title</returns>
        private string GetXAxisTile(TimeUnits timeUnit)
        {
            // Minute is the default title: only Hour and Day have their own resource strings, and
            // any other unit shows the minute title.
            string xtitle = Properties.Resources.TrendChart_X_Title_Minute;
            switch (timeUnit)
            {
                case TimeUnits.Hour:
                    xtitle = Properties.Resources.TrendChart_X_Title_Hour;
                    break;
                case TimeUnits.Day:
                    xtitle = Properties.Resources.TrendChart_X_Title_Day;
                    break;
            }
            return xtitle;
        }

        /// <summary>
        /// Create TrendChart Series
        /// </summary>
        /// <param name="vm">TrendChartModel</param>
        private void CreateTrendChartSeries(TrendChartModel vm)
        {
            //Clear the chart items
            this.myChart.Axes.Clear();
            // Axes and series are rebuilt from scratch on every Create refresh or context change;
            // the current zoom and pan survive only through the stored user settings read below.
            this.myChart.Series.Clear();

            //Create the Axis
            var yAxis = this.CreateYLinearAxis(!vm.UseUserSetting || !vm.TrendSetting.UserSetting.YAxis.IsSetted ? vm.MinValue : vm.TrendSetting.UserSetting.YAxis.Minimum, !vm.UseUserSetting || !vm.TrendSetting.UserSetting.YAxis.IsSetted ? vm.MaxValue : vm.TrendSetting.UserSetting.YAxis.Maximum);
            // Each bound, for this X axis and the Y axis above, is the model's data bound
            // (MinValue/MaxValue, MinTime/MaxTime) unless UseUserSetting is on and that axis
            // IsSetted, in which case the stored user bound is used. The title follows the model's
            // TimeUnit.
            var xAxis = CreateXLinearAxis(GetXAxisTile(TimeUnit), !vm.UseUserSetting || !vm.TrendSetting.UserSetting.XAxis.IsSetted ? vm.MinTime : vm.TrendSetting.UserSetting.XAxis.Minimum, !vm.UseUserSetting || !vm.TrendSetting.UserSetting.XAxis.IsSetted ? vm.MaxTime : vm.TrendSetting.UserSetting.XAxis.Maximum);
            // The limit lines get their own hidden X axis fixed at 0 to 100, so their Key values
            // are placed on that scale rather than on the time axis, and zooming or panning the
            // time range does not move them.
            var limitXAxis = this.CreateLimitXLinearAxis();
            // A hidden Y axis fixed at -1 to 1 with grid lines off, so it draws nothing visible.
            var referenceValueYAxis = this.CreateReferenceValueYLinearAxis();

            //Create Limit LineSeries
            var upperLimitLineSeries = CreateLimitLineSeries(limitXAxis, "UpperLimitPoints");
            // These strings are binding paths on the inherited DataContext, so each series reads
            // its points from the model property of that name.
            var lowerLimitLineSeries = CreateLimitLineSeries(limitXAxis, "LowerLimitPoints");

            // Inlet and outlet data each get a marker series and a trend line on the main axes;
            // the data point style name picks the marker look from resources.
            var triangleIntletScatterSeries = CreateScatterSeries(xAxis, yAxis, "IntletStiffnessPoints", "trangleDataPointStyle");
            // Both trend lines bind Visibility to the same TrendlineVisibility property, so they
            // show and hide together.
            var lineIntletSeries = CreateLineSeries(xAxis, yAxis, "IntletTrendlinePoints", "TrendlineVisibility", "InletLineSeriesStyle");

            var rectangleOutletScatterSeries = CreateScatterSeries(xAxis, yAxis, "OutletStiffnessPoints", "rectangleDataPointStyle");
            var lineOutletSeries = CreateLineSeries(xAxis, yAxis, "OutletTrendlinePoints", "TrendlineVisibility", "OutletLineSeriesStyle");

            var referenceValuesScatterScatterSeries = CreateScatterSeries(xAxis, yAxis, "ReferenceValuesPoints", "referenceValuesDataPointStyle");

            //Add Axis
            this.myChart.Axes.Add(yAxis);
            // The main Y axis goes into Axes before the reference Y axis, and GetYAxis returns the
            // first matching axis in that collection, so this order decides which axis zoom and
            // pan act on if both match.
            this.myChart.Axes.Add(xAxis);
            this.myChart.Axes.Add(limitXAxis);
            this.myChart.Axes.Add(referenceValueYAxis);

            //Add Series
            this.myChart.Series.Add(upperLimitLineSeries);
            this.myChart.Series.Add(lowerLimitLineSeries);
            this.myChart.Series.Add(lineIntletSeries);
            this.myChart.Series.Add(lineOutletSeries);
            this.myChart.Series.Add(triangleIntletScatterSeries);
            this.myChart.Series.Add(rectangleOutletScatterSeries);
            this.myChart.Series.Add(referenceValuesScatterScatterSeries);

        }

        /// <summary>
        /// Create LinearAxis
        /// </summary>
        /// <param name="minimum">The minimum value of LinearAxis</param>
        /// <param name="maximum">The maximum value of LinearAxis</param>
        /// <returns>the XAxis</returns>
        private LinearAxis CreateXLinearAxis(string xtitle, double? minimum = null, double? maximum = null)
        {
            // A null bound leaves that end of the axis automatic; the X axis stays visible with
            // vertical grid lines at the bottom of the plot.
            var xAxis = new HorizMarginableLinearAxis();
            xAxis.Title = xtitle;
            xAxis.Orientation = AxisOrientation.X;
            xAxis.Location = AxisLocation.Bottom;
            xAxis.ShowGridLines = true;
            xAxis.MajorTickMarkStyle = (Style)this.FindResource("xAxisMajorTickMarkStyle");
            xAxis.GridLineStyle = (Style)this.FindResource("chartVerticalGridLineStyle");
            xAxis.Minimum = minimum;
            xAxis.Maximum = maximum;

            // With ExtendRangeToOrigin set, an automatically computed range is stretched to
            // include zero.
            xAxis.ExtendRangeToOrigin = true;

            // StartPosScale and EndPosScale belong to the marginable axis type; the X axis uses
            // 0.03/0.97 while both Y axes use 0.05/0.95.
            xAxis.StartPosScale = 0.03;
            xAxis.EndPosScale = 0.97;

            return xAxis;
        }

        /// <summary>
        /// Create LinearAxis
        /// </summary>
        /// <param name="minimum">The minimum value of LinearAxis</param>
        /// <param name="maximum">The maximum value of LinearAxis</param>
        /// <returns>the YAxis</returns>
        private LinearAxis CreateYLinearAxis(double? minimum = null, double? maximum = null)
        {
            // The orientation is Y so GetYAxis can find this axis; null bounds again mean
            // automatic.
            var yAxis = new VerticalMarginableLinearAxis();
            yAxis.Title = Properties.Resources.TrendChart_Y_Title;
            yAxis.Orientation = AxisOrientation.Y;
            yAxis.Location = AxisLocation.Left;
            yAxis.ShowGridLines = true;
            yAxis.MajorTickMarkStyle = (Style)this.FindResource("yAxisMajorTickMarkStyle");
            yAxis.GridLineStyle = (Style)this.FindResource("chartHorizontalGridLineStyle");
            yAxis.Minimum = minimum;
            yAxis.Maximum = maximum;
            yAxis.StartPosScale = 0.05;
            yAxis.EndPosScale = 0.95;

            return yAxis;
        }

        /// <summary>
        /// Create LinearAxis
        /// </summary>
        /// <returns>the YAxis</returns>
        private LinearAxis CreateReferenceValueYLinearAxis()
        {
            var yAxis = new VerticalMarginableLinearAxis();
            yAxis.Title = Properties.Resources.TrendChart_Y_Title;
            yAxis.Orientation = AxisOrientation.Y;
            yAxis.Location = AxisLocation.Left;
            yAxis.ShowGridLines = false;
            // The fixed -1 to 1 range and Hidden visibility keep this axis out of sight, and with
            // grid lines off it adds nothing to the plot area.
            yAxis.Minimum = -1;
            yAxis.Maximum = 1;
            yAxis.Visibility = System.Windows.Visibility.Hidden;
            yAxis.MajorTickMarkStyle = (Style)this.FindResource("yAxisMajorTickMarkStyle");
            yAxis.GridLineStyle = (Style)this.FindResource("chartHorizontalGridLineStyle");
            yAxis.StartPosScale = 0.05;
            yAxis.EndPosScale = 0.95;

            return yAxis;
        }

        /// <summary>
        /// Create LimitLinearAxis
        /// </summary>
        /// <returns>the XAxis</returns>
        private LinearAxis CreateLimitXLinearAxis()
        {
            // A plain LinearAxis rather than a marginable one, so GetXAxis, which filters on
            // MarginableLinearAxis, never returns it and zoom and pan leave it at 0 to 100.
            var xAxis = new LinearAxis();
            xAxis.Orientation = AxisOrientation.X;
            xAxis.Location = AxisLocation.Bottom;
            xAxis.ShowGridLines = false;
            xAxis.ExtendRangeToOrigin = true;
            xAxis.Minimum = 0;
            xAxis.Maximum = 100;
            xAxis.Visibility = System.Windows.Visibility.Hidden;
            xAxis.MajorTickMarkStyle = (Style)this.FindResource("xAxisMajorTickMarkStyle");

            return xAxis;
        }

        /// <summary>
        /// the limit line series
        /// </summary>
        /// <param name="xAxis">LinearAxis</param>
        /// <param name="pointsBindingPath">Point Collection BingdingPath</param>
        private LineSeries CreateLimitLineSeries(LinearAxis xAxis, string pointsBindingPath)
        {

            // Only the independent axis is assigned here; unlike the data series, no dependent
            // axis is set.
            var lineSeries = new MarginableLineSeries();
            // Items must expose Key and Value, the X and Y of each point, as KeyValuePair entries
            // do.
            lineSeries.IndependentValuePath = "Key";
            lineSeries.DependentValuePath = "Value";
            lineSeries.Style = (Style)this.FindResource("limitLineSeriesStyle");
            lineSeries.IndependentAxis = xAxis;

            // A path-only binding with no Source resolves against the DataContext the series
            // inherits from the chart.
            Binding itemSourceBinging = new Binding(pointsBindingPath);
            BindingOperations.SetBinding(lineSeries, LineSeries.ItemsSourceProperty, itemSourceBinging);


            return lineSeries;
        }

        /// <summary>
        /// create scatter series
        /// </summary>
        /// <param name="xAxis">LinearAxis</param>
        /// <param name="yAxis">LinearAxis</param>
        /// <param name="pointsBindingPath">Point Collection BingdingPath</param>
        /// <param name="dataPointStyle">Style BingdingPath</param>
        private ScatterSeries CreateScatterSeries(LinearAxis xAxis, LinearAxis yAxis, string pointsBindingPath, string dataPointStyle)
        {

            // Builds marker-only points with the given DataPointStyle, placed on both main axes so
            // zoom and pan move them together with the trend lines.
            var lineSeries = new MarginableScatterSeries();
            lineSeries.IndependentValuePath = "Key";
            lineSeries.DependentValuePath = "Value";
            lineSeries.DataPointStyle = (Style)this.FindResource(dataPointStyle);
            lineSeries.IndependentAxis = xAxis;
            lineSeries.DependentRangeAxis = yAxis;

            Binding itemSourceBinging = new Binding(pointsBindingPath);
            // ItemsSourceProperty is reached through LineSeries but set on this scatter series;
            // the static field is inherited from the shared base series type, so both name the
            // same property.
            BindingOperations.SetBinding(lineSeries, LineSeries.ItemsSourceProperty, itemSourceBinging);


            return lineSeries;
        }

        /// <summary>
        /// Same setup as CreateScatterSeries, differing only in the series type it instantiates.
        /// </summary>
        private ScatterSeries CreateVeritcalLineSeries(LinearAxis xAxis, LinearAxis yAxis, string pointsBindingPath, string dataPointStyle)
        {

            var lineSeries = new VericalLineMarginableScatterSeries();
            lineSeries.IndependentValuePath = "Key";
            lineSeries.DependentValuePath = "Value";
            lineSeries.DataPointStyle = (Style)this.FindResource(dataPointStyle);
            lineSeries.IndependentAxis = xAxis;
            lineSeries.DependentRangeAxis = yAxis;


            Binding itemSourceBinging = new Binding(pointsBindingPath);
            BindingOperations.SetBinding(lineSeries, LineSeries.ItemsSourceProperty, itemSourceBinging);

            return lineSeries;
        }


        /// <summary>
        /// create lineSeries
        /// </summary>
        /// <param name="xAxis">LinearAxis</param>
        /// <param name="yAxis">LinearAxis</param>
        /// <param name="pointsBindingPath">Point Collection BingdingPath</param>
        /// <param name="visibilityBindingPath">Visibility BingdingPath</param>
        /// <param name="lineSeriesStyle">LineSeriesStyle</param>
        /// <returns>LineSeries</returns>
        private LineSeries CreateLineSeries(LinearAxis xAxis, LinearAxis yAxis, string pointsBindingPath, string visibilityBindingPath, string lineSeriesStyle)
        {
            // The look comes from a named Style resource; FindResource throws if that key is not
            // found.
            var lineSeries = new MarginableLineSeries();
            lineSeries.IndependentValuePath = "Key";
            lineSeries.DependentValuePath = "Value";
            lineSeries.Style = (Style)this.FindResource(lineSeriesStyle);
            lineSeries.IndependentAxis = xAxis;
            lineSeries.DependentRangeAxis = yAxis;

            Binding itemSourceBinging = new Binding(pointsBindingPath);
            BindingOperations.SetBinding(lineSeries, LineSeries.ItemsSourceProperty, itemSourceBinging);

            // A second binding drives Visibility from the model; OneWay keeps the series from
            // writing its visibility back.
            itemSourceBinging = new Binding(visibilityBindingPath);
            itemSourceBinging.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(lineSeries, LineSeries.VisibilityProperty, itemSourceBinging);

            return lineSeries;
        }

        /// <summary>
        /// Set Showing Linear Regression or not
        /// </summary>
        /// <param name="toShow">to show the linear regression</param>
        private void SetShowLinearRegression(bool toShow)
        {
            // Writes straight to the model; with no TrendChartModel the call is ignored.
            TrendChartModel vm = this.DataContext as TrendChartModel;
            if (vm != null)
            {
                vm.ShowLinearRegression = toShow;
            }
        }

        /// <summary>
        /// Set Use Default Axes Range
        /// </summary>
        /// <param name="toUse">to use default axes</param>
        private void SetUseDefaultAxesRange(bool toUse)
        {
            TrendChartModel vm = this.DataContext as TrendChartModel;
            if (vm != null)
            {
                // This flag picks which branch UpdateDefaultAxesRange takes on the next refresh.
                vm.UseDefaultAxesRange = toUse;
            }
        }

        /// <summary>
        /// Update DefaultAxesRange
        /// </summary>
        private void UpdateDefaultAxesRange()
        {
            // Ranges applied here pass false, so they are not recorded as user choices. In default
            // mode each axis uses stored user bounds when UseUserSetting is on and that axis
            // IsSetted, else the data bounds; otherwise the model's extendable bounds are used.
            TrendChartModel vm = this.DataContext as TrendChartModel;
            if (vm != null)
            {
                if (vm.UseDefaultAxesRange)
                {
                    // Example: UseUserSetting on, XAxis.IsSetted true with 5..60 stored and data
                    // 0..120 gives an X range of 5..60; with UseUserSetting off it gives 0..120.
                    ChangeXAxisRange(!vm.UseUserSetting || !vm.TrendSetting.UserSetting.XAxis.IsSetted ? vm.MinTime : vm.TrendSetting.UserSetting.XAxis.Minimum, !vm.UseUserSetting || !vm.TrendSetting.UserSetting.XAxis.IsSetted ? vm.MaxTime : vm.TrendSetting.UserSetting.XAxis.Maximum, false);
                    ChangeYAxisRange(!vm.UseUserSetting || !vm.TrendSetting.UserSetting.YAxis.IsSetted ? vm.MinValue : vm.TrendSetting.UserSetting.YAxis.Minimum, !vm.UseUserSetting || !vm.TrendSetting.UserSetting.YAxis.IsSetted ? vm.MaxValue : vm.TrendSetting.UserSetting.YAxis.Maximum, false);
                }
                else
                {
                    // These bounds still pass the XMaxValue and YMaxValue checks; a rejected pair
                    // leaves that axis unchanged.
                    ChangeXAxisRange(vm.ExtendableMinTime, vm.ExtendableMaxTime, false);
                    ChangeYAxisRange(vm.ExtendableMinValue, vm.ExtendableMaxValue, false);
                }
            }
        }

        /// <summary>
        /// Refresh Chart Wave
        /// </summary>
        private void RefreshChartWave()
        {
            // UpdateLayout after the ranges are set makes the axes re-measure before any following
            // code converts pixels to values.
            UpdateDefaultAxesRange();
            this.myChart.UpdateLayout();
        }
        #endregion

        #region Adorner Common Do Methods

        /// <summary>
        /// Do Scale action
        /// </summary>
        /// <param name="px">Starting X position on screen</param>
        /// <param name="py">Starting Y position on screen</param>
        /// <param name="xscale">The scale ratio of X Axis</param>
        /// <param name="yscale">The scale ratio of Y Axis</param>
        /// <returns>IsAvaliable or not</returns>
        private bool DoScaleChartView(double px, double py, double xscale, double yscale)
        {
            // xsa and ysa record whether each axis may still change. An axis whose tick interval
            // is already below its minimum cannot zoom in further (scale of 1 or more), so its
            // scale is forced to 1, while zooming out (scale below 1) stays allowed. If both are
            // blocked, false is returned at once.
            bool xsa = true;
            bool ysa = true;
            if ((this.MeetMinXAxisInterval()) && (xscale >= 1))
            {
                xsa = false;
                xscale = 1;
            }
            if ((this.MeetMinYAxisInterval()) && (yscale >= 1))
            {
                ysa = false;
                yscale = 1;
            }
            if ((!xsa) && (!ysa))
            {
                return false;
            }

            bool completed = false;
            // While another scale, translate or zoom is running this skips all work and returns
            // false; the lock only wraps the writes to the flag.
            if (!this.isExecuting)
            {
                lock (this.lockObject)
                {
                    this.isExecuting = true;
                }

                if (this.isExecuting)
                {
                    // Either lookup may return null before series exist; that axis is then skipped
                    // and its new bounds stay null.
                    var xAxis = this.GetXAxis();
                    var yAxis = this.GetYAxis();

                    double? x1 = null;
                    double? x2 = null;
                    double? y1 = null;
                    double? y2 = null;

                    #region Scale Action

                    if (xAxis != null)
                    {
                        //画布宽度
                        var paSizeX = xAxis.GetActualLength();

                        //图上一点对应的真实值
                        var po = (double)xAxis.GetValueFromPixel(new UnitValue(px, Unit.Pixels));
                        // po is the axis value under the pointer. The new bounds keep po fixed and
                        // divide its distance to each end by xscale. Example: range 0..100, po 40,
                        // xscale 1.2 gives 40 - 40/1.2 = 6.67 and 40 + 60/1.2 = 90, so the span
                        // shrinks from 100 to 83.3 and 40 stays at the same place on screen.
                        double? p1 = po, p2 = po;

                        //画布左边离原点真实值
                        var tox = po - xAxis.ActualMinimum;

                        //按放大比例换算为同样拉伸比例的点
                        var otox = tox / xscale;

                        //换算后的连接原点像素点
                        p1 = po - otox;

                        //画布右边离原点真实值
                        tox = xAxis.ActualMaximum - po;

                        //换算后的连接原点像素点
                        otox = tox / xscale;

                        //换算后的连接原点像素点
                        p2 = po + otox;

                        //换算后的连接原点像素点
                        x1 = p1;
                        // With xscale forced to 1 these bounds equal the current ones, so the axis
                        // can still get a ChangeXAxisRange call that marks it user-set without
                        // moving it.
                        x2 = p2;

                    }

                    // paSizeY - py turns a pointer Y measured down from the top into a distance
                    // from the bottom, where the Y axis counts pixels from. Example: on a
                    // 400-pixel axis, py 100 becomes 300.
                    if (yAxis != null)
                    {
                        //画布宽度
                        var paSizeY = yAxis.GetActualLength();
                        
                        //图上一点对应的真实值
                        var po = (double)yAxis.GetValueFromPixel(new UnitValue(paSizeY - py, Unit.Pixels));
                        // Same fixed-point rule as X with yscale; a yscale below 1 widens the
                        // range. Example: range 0..10, po 5, yscale 1/1.2 gives 5 - 5*1.2 = -1 and
                        // 5 + 5*1.2 = 11.
                        double? p1 = po;
                        double? p2 = po;

                        //画布左边离原点真实值
                        var toy = po - yAxis.ActualMinimum;

                        //按放大比例换算为同样拉伸比例的点
                        var otoy = toy / yscale;

                        //换算后的连接原点像素点
                        p1 = po - otoy;

                        //画布右边离原点真实值
                        toy = yAxis.ActualMaximum - po;

                        //换算后的连接原点像素点
                        otoy = toy / yscale;

                        //换算后的连接原点像素点
                        p2 = po + otoy;

                        //换算后的连接原点像素点
                        y1 = p1;
                        y2 = p2;
                    }

                    #endregion

                    // Only directions enabled in ViewScaleDirections are applied, and only when
                    // the lower bound is strictly below the upper; bounds failing the XMaxValue
                    // check are then dropped inside ChangeXAxisRange.
                    if ((this.ViewScaleDirections & ScaleDirections.X) == ScaleDirections.X)
                    {
                        if (x1 != null && x2 != null && ((double)x1 < (double)x2))
                        {
                            this.ChangeXAxisRange(x1, x2);
                        }
                    }

                    //Y轴
                    if ((this.ViewScaleDirections & ScaleDirections.Y) == ScaleDirections.Y)
                    {
                        if (y1 != null && y2 != null && ((double)y1 < (double)y2))
                        {
                            this.ChangeYAxisRange(y1, y2);
                        }
                    }

                    // completed is set whenever this block ran, even if neither axis changed.
                    completed = true;
                }

                // Clearing the flag lets the next input start a view change.
                lock (this.lockObject)
                {
                    this.isExecuting = false;
                }
            }

            return completed;
        }

        /// <summary>
        /// Do Translate Action
        /// </summary>
        /// <param name="translationX">Starting X position on screen</param>
        /// <param name="translationY">Starting Y position on screen</param>
        /// <returns>IsAvaliable or not</returns>
        private bool DoTranslateChartView(double translationX, double translationY)
        {
            // Returns false only when another view change is running; otherwise true, even if the
            // translation was too small to move either axis.
            bool completed = false;
            if (!this.isExecuting)
            {
                lock (this.lockObject)
                {
                    this.isExecuting = true;
                }

                if (this.isExecuting)
                {
                    double? newXMin = null;
                    double? newXMax = null;
                    double? newYMin = null;
                    double? newYMax = null;

                    MarginableLinearAxis xAxis = this.GetXAxis();
                    MarginableLinearAxis yAxis = this.GetYAxis();
                    // A translation at or below XMinPixels leaves the X axis as it is.
                    if (Math.Abs(translationX) > this.XMinPixels)
                    {
                        if (xAxis != null)
                        {
                            // Pixels become a fraction of the axis length, then a value shift of
                            // that fraction of the visible span; the sign is flipped so the
                            // content follows the pointer. Example: a 500-pixel axis showing
                            // 0..100 dragged right by 50 px gives percent -0.1, move -10 and a new
                            // range of -10..90.
                            double percent = (-1.0 * translationX) / (double)xAxis.GetActualLength();

                            double? interval = xAxis.ActualMaximum - xAxis.ActualMinimum;
                            double? move = percent * interval;

                            newXMin = xAxis.ActualMinimum + move;
                            newXMax = xAxis.ActualMaximum + move;
                        }
                    }
                    if (Math.Abs(translationY) > this.YMinPixels)
                    {
                        if (yAxis != null)
                        {
                            // No sign flip here, because screen Y grows downward while values grow
                            // upward. Example: a 400-pixel axis showing 0..10 dragged down by 40
                            // px gives percent 0.1, move 1 and a new range of 1..11, so the data
                            // appears to move down.
                            double percent = (1.0 * translationY) / (double)yAxis.GetActualLength();

                            double? interval = yAxis.ActualMaximum - yAxis.ActualMinimum;
                            double? move = percent * interval;
                            newYMin = yAxis.ActualMinimum + move;
                            newYMax = yAxis.ActualMaximum + move;
                        }
                    }

                    // Panning writes both bounds through ChangeXAxisRange, so a shift that would
                    // put a bound at or beyond XMaxValue is refused and the view stops there;
                    // ViewScaleDirections does not limit panning.
                    if (newXMin != null && newXMax != null)
                    {
                        this.ChangeXAxisRange(newXMin, newXMax);
                    }

                    if (newYMin != null && newYMax != null)
                    {
                        this.ChangeYAxisRange(newYMin, newYMax);
                    }

                    completed = true;
                }

                lock (this.lockObject)
                {
                    this.isExecuting = false;
                }

            }

            return completed;
        }

        /// <summary>
        /// Do Zoom Action
        /// </summary>
        /// <param name="sxpixels">Starting X position on screen</param>
        /// <param name="sypixels">Starting Y position on screen</param>
        /// <param name="expixels">Ending X position on screen</param>
        /// <param name="eypixels">Ending Y position on screen</param>
        /// <returns>IsAvaliable or not</returns>
        private bool DoZoomChartView(double sxpixels, double sypixels, double expixels, double eypixels)
        {
            // Start and end are in axis pixel space, X measured on the X axis and Y on the Y axis,
            // as the zoom handlers capture them.
            bool completed = false;
            if (!this.isExecuting)
            {
                lock (this.lockObject)
                {
                    this.isExecuting = true;
                }

                if (this.isExecuting)
                {
                    var xAxis = this.GetXAxis();
                    var yAxis = this.GetYAxis();
                    // The drag must exceed 5 pixels in both X and Y; a narrower or flatter
                    // rectangle, or a plain click, changes nothing but still returns true.
                    if (xAxis != null && yAxis != null && (Math.Abs(expixels - sxpixels) > 5) && (Math.Abs(eypixels - sypixels) > 5))
                    {
                        //确定缩小框左上角与右下角的坐标
                        double lTCornerX = sxpixels < expixels ? sxpixels : expixels;
                        // The left and right edges are the smaller and larger X. lTCornerY takes
                        // the larger screen Y (the lower edge) and rBCornerY the smaller;
                        // subtracting from the axis length turns them into the lower and upper
                        // value-space pixels. Example: on a 400-pixel axis a drag from y 100 to y
                        // 300 gives 100 and 300, so newYMin comes from pixel 100 and newYMax from
                        // pixel 300.
                        double rBCornerX = expixels > sxpixels ? expixels : sxpixels;
                        double lTCornerY = sypixels > eypixels ? sypixels : eypixels;
                        double rBCornerY = eypixels < sypixels ? eypixels : sypixels;

                        lTCornerY = yAxis.GetActualLength() - lTCornerY;
                        rBCornerY = yAxis.GetActualLength() - rBCornerY;

                        //根据画布坐标计算获得横纵坐标范围
                        double newXMin = (double)xAxis.GetValueFromPixel(new UnitValue(lTCornerX, Unit.Pixels));
                        // Each corner is mapped through the axis's current range, giving the value
                        // bounds of the selection.
                        double newXMax = (double)xAxis.GetValueFromPixel(new UnitValue(rBCornerX, Unit.Pixels));
                        double newYMin = (double)yAxis.GetValueFromPixel(new UnitValue(lTCornerY, Unit.Pixels));
                        double newYMax = (double)yAxis.GetValueFromPixel(new UnitValue(rBCornerY, Unit.Pixels));

                        // Both X bounds must be within XMaxValue, the span must exceed
                        // XAxisMinInterval, which depends on the time unit, and X must be enabled
                        // in ViewScaleDirections.
                        if (this.IsValidXAxisRange(newXMin) && this.IsValidXAxisRange(newXMax))
                        {
                            if (Math.Abs(newXMin - newXMax) > this.XAxisMinInterval && (this.ViewScaleDirections & ScaleDirections.X) != 0)
                            {
                                this.ChangeXAxisRange(newXMin, newXMax);
                            }
                        }

                        if (this.IsValidYAxisRange(newYMin) && this.IsValidYAxisRange(newYMax))
                        {
                            // Y uses a fixed minimum span of 0.001 here; YAxisMinInterval is read
                            // only by MeetMinYAxisInterval for wheel and pinch zoom-in.
                            if (newYMax - newYMin > 0.001 && (this.ViewScaleDirections & ScaleDirections.Y) != 0)
                            {
                                this.ChangeYAxisRange(newYMin, newYMax);
                            }
                        }
                    }

                    completed = true;
                }

                lock (this.lockObject)
                {
                    this.isExecuting = false;
                }
            }

            return completed;
        }
        #endregion

        #region Create Canvas for Zoom

        /// <summary>
        /// The flag makes repeat calls from GetPlotAreaGrid add the path only once. Zoom handlers
        /// then only change selectionRectangle.Rect, and an empty Rect draws nothing.
        /// </summary>
        private void InitializeSelectionRect(Grid grid)
        {
            if (!this.selectionRectInitialized)
            {
                this.selectionRectInitialized = true;
                this.selectionRectanglePath.Data = this.selectionRectangle;
                this.selectionRectanglePath.Stroke = Brushes.Navy;
                this.selectionRectanglePath.StrokeThickness = 1;
                this.selectionRectanglePath.Fill = new SolidColorBrush(Colors.LightGray) { Opacity = 0.2 };
                this.selectionRectanglePath.StrokeDashArray = new DoubleCollection() { 2, 2, 2, 2 };

                grid.Children.Add(this.selectionRectanglePath);
            }
        }
        #endregion

        /// <summary>
        /// Get Plot Area Grid
        /// </summary>
        /// <returns>Grid</returns>
        private Grid GetPlotAreaGrid()
        {
            // The plot grid is found by name in the chart's applied template; every call also
            // makes sure the selection path is in that grid.
            Grid grid = (this.myChart.Template.FindName("PlotAreaGrid", myChart) as Grid);
            InitializeSelectionRect(grid);

            return grid;
        }


        /// <summary>
        /// GetXAxis
        /// </summary>
        /// <returns>X Axis</returns>
        private MarginableLinearAxis GetXAxis()
        {
            // Returns the first MarginableLinearAxis with X orientation in the chart's Axes, or
            // null when there is none, as before the first rebuild. The hidden limit axis is a
            // plain LinearAxis and never matches.
            return myChart.Axes.FirstOrDefault(x => x is MarginableLinearAxis && x.Orientation == AxisOrientation.X) as MarginableLinearAxis;
        }

        /// <summary>
        /// GetYAxis
        /// </summary>
        /// <returns>Y Axis</returns>
        private MarginableLinearAxis GetYAxis()
        {
            // After CreateTrendChartSeries this is the visible Y axis whenever it matches, since
            // it is added ahead of the reference axis.
            return myChart.Axes.FirstOrDefault(x => x is MarginableLinearAxis && x.Orientation == AxisOrientation.Y) as MarginableLinearAxis;
        }

        /// <summary>
        /// The Time Unit
        /// </summary>
        private TimeUnits TimeUnit
        {
            get
            {
                // Minute is used when no TrendChartModel is attached; the unit picks both the X
                // title and the X minimum interval.
                TrendChartModel vm = this.DataContext as TrendChartModel;
                if (vm != null)
                {
                    return vm.TimeUnit;
                }

                return TimeUnits.Minute;
            }
        }

        /// <summary>
        /// X轴最小区间
        /// </summary>
        public double XAxisMinInterval
        {
            get
            {
                // The minimum X span comes from Settings per time unit, so the zoom limit follows
                // the model's TimeUnit.
                return this.Settings.GetXMinIntervalValue(TimeUnit);
            }
        }

        /// <summary>
        /// Y轴最小区间
        /// </summary>
        public double YAxisMinInterval
        {
            get
            {
                return this.Settings.YMinIntervalValue;
            }
        }

        /// <summary>
        /// The max value of XAxis
        /// </summary>
        public double XMaxValue
        {
            get
            {
                return this.Settings.XMaxValue;
            }
        }

        /// <summary>
        /// The max value of YAxis
        /// </summary>
        public double YMaxValue
        {
            get
            {
                return this.Settings.YMaxValue;
            }
        }

        /// <summary>
        /// Meet the min xaxis Interval
        /// </summary>
        /// <returns>Meet or not</returns>
        private bool MeetMinXAxisInterval()
        {
            var xAxis = this.GetXAxis();
            if (xAxis != null)
            {
                // Compares the axis's current tick spacing, not its full span, with the minimum
                // interval; with no axis it returns false, so zooming in is then not blocked by
                // this check.
                return xAxis.ActualInterval < this.XAxisMinInterval;
            }

            return false;
        }

        /// <summary>
        /// Meet the min yaxis Interval
        /// </summary>
        /// <returns>Meet or not</returns>
        private bool MeetMinYAxisInterval()
        {
            var yAxis = this.GetYAxis();
            if (yAxis != null)
            {
                // Same tick-spacing test as the X axis, against YAxisMinInterval.
                return yAxis.ActualInterval < this.YAxisMinInterval;
            }

            return false;
        }


        /// <summary>
        /// If the X is valid.
        /// </summary>
        /// <param name="x">X value</param>
        /// <returns>Valid or not</returns>
        private bool IsValidXAxisRange(double x)
        {
            // Strict comparison: a bound whose magnitude equals XMaxValue is rejected. Example:
            // XMaxValue 1000 accepts -999.9 and 999.9 but not 1000 or -1000.
            return Math.Abs(x) < this.XMaxValue;
        }

        /// <summary>
        /// If the Y is valid.
        /// </summary>
        /// <param name="y">Y value</param>
        /// <returns>Valid or not</returns>
        private bool IsValidYAxisRange(double y)
        {
            return Math.Abs(y) < this.YMaxValue;
        }



        #region Zoom

        /// <summary>
        /// Zoom View Action MouseLeftButtonDown
        /// </summary>
        /// <param name="e">Mouse Event Args</param>
        private void ZoomView_MouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Two coordinate spaces are captured: plotStartPoint in plot grid coordinates for
            // drawing the rectangle, and StartPoint with X from the X axis and Y from the Y axis
            // for the value conversion in DoZoomChartView.
            this.isLeftButtonDown = true;
            this.plotStartPoint = e.GetPosition(GetPlotAreaGrid());
            StartPoint.X = e.GetPosition(GetXAxis()).X;
            StartPoint.Y = e.GetPosition(GetYAxis()).Y;

            // EndPoint starts equal to StartPoint and is overwritten on button-up before it is
            // used.
            this.EndPoint = StartPoint;
        }

        /// <summary>
        /// Zoom View Action MouseMove
        /// </summary>
        /// <param name="e">Mouse Event Args</param>
        private void ZoomView_MouseMove(MouseEventArgs e)
        {
            // Moving only redraws the rectangle; no range changes until the button is released.
            if (this.isLeftButtonDown && this.ViewActionMode == UserViewOperationMode.ZoomSelection)
            {
                this.plotEndPoint = e.GetPosition(GetPlotAreaGrid());
                selectionRectangle.Rect = new Rect(plotStartPoint, plotEndPoint);
            }
        }

        /// <summary>
        /// Zoom View Action MouseLeftButtonUp
        /// </summary>
        /// <param name="e">Mouse Event Args</param>
        private void ZoomView_MouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // The rectangle is cleared on every button-up, even when no drag is in progress, for
            // example after a wheel turn reset isLeftButtonDown.
            this.selectionRectangle.Rect = new Rect();
            if (this.isLeftButtonDown)
            {
                this.isLeftButtonDown = false;
                this.plotEndPoint = e.GetPosition(GetPlotAreaGrid());
                EndPoint.X = e.GetPosition(GetXAxis()).X;
                EndPoint.Y = e.GetPosition(GetYAxis()).Y;

                // One zoom attempt per release; DoZoomChartView ignores tiny drags and runs
                // nothing while another view change is in progress.
                DoZoomChartView(StartPoint.X, StartPoint.Y, EndPoint.X, EndPoint.Y);
            }
        }

        #endregion

        #region ZoomTouch

        /// <summary>
        /// Zoom View Action Touchdown
        /// </summary>
        /// <param name="e">Touch Event Args</param>
        private void ZoomView_TouchDown(TouchEventArgs e)
        {
            // Touch zoom shares StartPoint, EndPoint and the rectangle with mouse zoom but tracks
            // its own isTouchDown flag.
            this.isTouchDown = true;
            this.plotStartPoint = e.GetTouchPoint(GetPlotAreaGrid()).Position;

            StartPoint.X = e.GetTouchPoint(GetXAxis()).Position.X;
            StartPoint.Y = e.GetTouchPoint(GetYAxis()).Position.Y;

            this.EndPoint = StartPoint;
        }

        /// <summary>
        /// Zoom View Action TouchLeave
        /// </summary>
        /// <param name="e">Touch Event Args</param>
        private void ZoomView_TouchLeave(TouchEventArgs e)
        {
        }

        /// <summary>
        /// Zoom View Action TouchMove
        /// </summary>
        /// <param name="e">Touch Event Args</param>
        private void ZoomView_TouchMove(TouchEventArgs e)
        {
            if (this.isTouchDown && this.ViewActionMode == UserViewOperationMode.ZoomSelection)
            {
                this.plotEndPoint = e.GetTouchPoint(GetPlotAreaGrid()).Position;
                selectionRectangle.Rect = new Rect(plotStartPoint, plotEndPoint);
            }
        }

        /// <summary>
        /// Zoom View Action TouchUp
        /// </summary>
        /// <param name="e">Touch Event Args</param>
        private void ZoomView_TouchUp(TouchEventArgs e)
        {
            // Same release sequence as the mouse: hide the rectangle, then zoom from the
            // axis-space start and end points.
            this.selectionRectangle.Rect = new Rect();
            if (this.isTouchDown)
            {
                this.isTouchDown = false;
                this.plotEndPoint = e.GetTouchPoint(GetPlotAreaGrid()).Position;

                EndPoint.X = e.GetTouchPoint(GetXAxis()).Position.X;
                EndPoint.Y = e.GetTouchPoint(GetYAxis()).Position.Y;

                DoZoomChartView(StartPoint.X, StartPoint.Y, EndPoint.X, EndPoint.Y);
            }
        }
        #endregion

        #region ScaleView
        /// <summary>
        /// _Zoom View Action MouseWheel
        /// </summary>
        /// <param name="e">Mouse Event Args</param>
        private void ZoomView_MouseWheel(MouseWheelEventArgs e)
        {
            // Wheel input cancels any pending box selection, so a later button-up does not zoom.
            this.isLeftButtonDown = false;

            if (e.Delta != 0)
            {

                var xp = e.GetPosition(GetXAxis()).X;
                var yp = e.GetPosition(GetYAxis()).Y;

                // Delta is divided by 120 as an integer, so the factor grows in whole notch steps:
                // 120 gives 1.2 and 240 gives 2.4, and a negative delta uses the reciprocal, so
                // -120 gives about 0.833 and zooms out.
                double scale = Math.Abs(e.Delta / 120);
                scale *= 1.2;
                if (e.Delta < 0)
                {
                    scale = 1.0 / scale;
                }

                // The same factor is passed for both axes; ViewScaleDirections and the
                // minimum-interval checks in DoScaleChartView decide which axes actually change.
                DoScaleChartView(xp, yp, scale, scale);

                this.myChart.UpdateLayout();
            }
        }
        #endregion

        /// <summary>
        /// X Axis Minimum Pixels
        /// </summary>
        public double XMinPixels
        {
            // DoTranslateChartView moves the X axis only when the translation's magnitude is
            // strictly greater than this.
            get
            {
                return this.Settings.XMinPixels;
            }
        }

        /// <summary>
        /// Y Axis Minimum Pixels
        /// </summary>
        public double YMinPixels
        {
            get
            {
                return this.Settings.YMinPixels;
            }
        }

        #region Move View

        /// <summary>
        /// MoveView MouseLeftButtonDown
        /// </summary>
        /// <param name="e">Mouse Event Args</param>
        private void MoveView_MouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The origin is recorded once, in axis pixel space; a repeated button-down while
            // already dragging keeps the first origin.
            if (!startDraging)
            {
                startDraging = true;
                this.dragStartPoint.X = e.GetPosition(GetXAxis()).X;
                this.dragStartPoint.Y = e.GetPosition(GetYAxis()).Y;
            }

        }

        /// <summary>
        /// MoveView MouseMove
        /// </summary>
        /// <param name="e">Mouse Event Args</param>
        private void MoveView_MouseMove(MouseEventArgs e)
        {
            // If the mouse moves with the left button released, dragging ends here even when no
            // button-up arrived.
            if (startDraging && e.LeftButton == MouseButtonState.Pressed)
            {
                #region Move
                this.dragEndPoint.X = e.GetPosition(GetXAxis()).X;
                this.dragEndPoint.Y = e.GetPosition(GetYAxis()).Y;
                // The translation is queued on the dispatcher and reads dragStartPoint and
                // dragEndPoint when it runs, not when it is queued.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (DoTranslateChartView(this.dragEndPoint.X - this.dragStartPoint.X, this.dragEndPoint.Y - this.dragStartPoint.Y))
                    {
                        // After a completed translation the origin moves to the current point, so
                        // each later move applies only the new delta. DoTranslateChartView also
                        // reports completion when the delta was under the pixel threshold, so such
                        // a small delta is consumed without moving the chart.
                        this.dragStartPoint = this.dragEndPoint;
                    }
                }));
                #endregion
            }
            else
            {
                startDraging = false;
            }
        }

        /// <summary>
        /// MoveView MouseLeftButtonUp
        /// </summary>
        /// <param name="e">Mouse Event Args</param>
        private void MoveView_MouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // The next button-down in move mode sets a fresh origin.
            startDraging = false;
        }
        #endregion

        #region Other View Action

        /// <summary>
        /// ViewTransformation_ManipulationDelta
        /// </summary>
        /// <param name="e">ManipulationDeltaEventArgs</param>
        private void ViewTransformation_ManipulationDelta(ManipulationDeltaEventArgs e)
        {
            MarginableLinearAxis xAxis = GetXAxis();
            MarginableLinearAxis yAxis = GetYAxis();

            // Scale
            if ((xAxis != null) && (yAxis != null))
            {
                // A pinch scales only when both scale factors differ from 1.0, centred on the
                // middle of each axis; DoScaleChartView flips the Y pixel, and the midpoint maps
                // to itself.
                if (e.DeltaManipulation.Scale.X != 1.0 && e.DeltaManipulation.Scale.Y != 1.0)
                {
                    DoScaleChartView(xAxis.GetActualLength() / 2.0, yAxis.GetActualLength() / 2.0, e.DeltaManipulation.Scale.X, e.DeltaManipulation.Scale.Y);
                }
                // Translate
                else if (e.DeltaManipulation.Translation.X != 1.0 && e.DeltaManipulation.Translation.Y != 1.0)
                {
                    // Otherwise the delta is applied as a pan unless either translation component
                    // is exactly 1.0; the pixel thresholds in DoTranslateChartView then drop small
                    // components.
                    DoTranslateChartView(e.DeltaManipulation.Translation.X, e.DeltaManipulation.Translation.Y);
                }
            }

            // Layout is updated after every manipulation delta, even when neither branch ran.
            this.myChart.UpdateLayout();
        }
        #endregion

        #region Event Handler Methods

        /// <summary>
        /// Grid_MouseLeftButtonDown
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Mouse Event Args</param>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Mouse buttons are routed by ViewActionMode; in Normal mode presses do nothing, while
            // the wheel scales in every mode.
            switch (this.ViewActionMode)
            {
                case UserViewOperationMode.ZoomSelection:
                    {
                        ZoomView_MouseLeftButtonDown(e);
                    }
                    break;

                case UserViewOperationMode.MovePosition:
                    {
                        MoveView_MouseLeftButtonDown(e);
                    }
                    break;
            }
        }

        /// <summary>
        /// Grid_MouseLeftButtonUp
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Mouse Event Args</param>
        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            switch (this.ViewActionMode)
            {
                case UserViewOperationMode.ZoomSelection:
                    {
                        ZoomView_MouseLeftButtonUp(e);
                    }
                    break;

                case UserViewOperationMode.MovePosition:
                    {
                        MoveView_MouseLeftButtonUp(e);
                    }
                    break;
            }
        }

        /// <summary>
        /// Grid_MouseMove
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Mouse Event Args</param>
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            switch (this.ViewActionMode)
            {
                case UserViewOperationMode.ZoomSelection:
                    {
                        ZoomView_MouseMove(e);
                    }
                    break;

                case UserViewOperationMode.MovePosition:
                    {
                        MoveView_MouseMove(e);
                    }
                    break;
            }
        }

        /// <summary>
        /// Grid_PreviewMouseWheel
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Mouse Wheel Event Args</param>
        private void Grid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
        }

        /// <summary>
        /// Grid_MouseWheel
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Mouse Wheel Event Args</param>
        private void Grid_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The wheel bypasses the mode switch, so wheel scaling works in Normal, zoom and move
            // modes alike.
            ZoomView_MouseWheel(e);
        }


        /// <summary>
        /// Grid_ManipulationStarted
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">ManipulationStartedEventArgs</param>
        private void Grid_ManipulationStarted(object sender, ManipulationStartedEventArgs e)
        {
        }

        /// <summary>
        /// Grid_ManipulationDelta
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">ManipulationDeltaEventArgs</param>
        private void Grid_ManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            // Touch manipulation pans and pinches in every mode except ZoomSelection, where touch
            // draws the zoom rectangle through the plotGridAdorner touch handlers instead.
            if (this.ViewActionMode != UserViewOperationMode.ZoomSelection)
            {
                ViewTransformation_ManipulationDelta(e);
            }
        }

        /// <summary>
        /// Grid_ManipulationCompleted
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">ManipulationCompletedEventArgs</param>
        private void Grid_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
        }

        /// <summary>
        /// The plotGridAdorner_ManipulationBoundaryFeedback
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">ManipulationBoundaryFeedbackEventArgs</param>
        private void plotGridAdorner_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
        }

        /// <summary>
        /// The plotGridAdorner_ManipulationInertiaStarting
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">ManipulationInertiaStartingEventArgs</param>
        private void plotGridAdorner_ManipulationInertiaStarting(object sender, ManipulationInertiaStartingEventArgs e)
        {
        }

        /// <summary>
        /// The plotGridAdorner_ManipulationStarting
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">ManipulationStartingEventArgs</param>
        private void plotGridAdorner_ManipulationStarting(object sender, ManipulationStartingEventArgs e)
        {
        }

        /// <summary>
        /// The plotGridAdorner_TouchDown
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">TouchEventArgs</param>
        private void plotGridAdorner_TouchDown(object sender, TouchEventArgs e)
        {
            // Touch events here act only in ZoomSelection; in other modes touch is handled by the
            // manipulation events.
            if (this.ViewActionMode == UserViewOperationMode.ZoomSelection)
            {
                ZoomView_TouchDown(e);
            }
        }

        /// <summary>
        /// The plotGridAdorner_TouchEnter
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">TouchEventArgs</param>
        private void plotGridAdorner_TouchEnter(object sender, TouchEventArgs e)
        {
        }

        /// <summary>
        /// The plotGridAdorner_TouchLeave
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">TouchEventArgs</param>
        private void plotGridAdorner_TouchLeave(object sender, TouchEventArgs e)
        {
            if (this.ViewActionMode == UserViewOperationMode.ZoomSelection)
            {
                ZoomView_TouchLeave(e);
            }
        }

        /// <summary>
        /// The plotGridAdorner_TouchMove
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">TouchEventArgs</param>
        private void plotGridAdorner_TouchMove(object sender, TouchEventArgs e)
        {
            if (this.ViewActionMode == UserViewOperationMode.ZoomSelection)
            {
                ZoomView_TouchMove(e);
            }
        }

        /// <summary>
        /// The plotGridAdorner_TouchUp
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">TouchEventArgs</param>
        private void plotGridAdorner_TouchUp(object sender, TouchEventArgs e)
        {
            if (this.ViewActionMode == UserViewOperationMode.ZoomSelection)
            {
                ZoomView_TouchUp(e);
            }
        }

        /// <summary>
        /// ContextMenu_Loaded
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Routed Event Args</param>
        private void ContextMenu_Loaded(object sender, RoutedEventArgs e)
        {
            // Check marks are refreshed each time the context menu loads, so they match a mode
            // changed elsewhere.
            UpdateMenuStatus();
        }

        /// <summary>
        /// MenuItem_ZoomSelection_Click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Routed Event Args</param>
        private void MenuItem_ZoomSelection_Click(object sender, RoutedEventArgs e)
        {
            // The ViewActionMode setter also queues the cursor change.
            this.ViewActionMode = UserViewOperationMode.ZoomSelection;
            UpdateMenuStatus();
        }

        /// <summary>
        /// MenuItem_MovePosition_Click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Routed Event Args</param>
        private void MenuItem_MovePosition_Click(object sender, RoutedEventArgs e)
        {
            this.ViewActionMode = UserViewOperationMode.MovePosition;
            UpdateMenuStatus();
        }

        /// <summary>
        /// MenuItem_ScaleXY_Click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Routed Event Args</param>
        private void MenuItem_ScaleXY_Click(object sender, RoutedEventArgs e)
        {
            // The scale direction items do not get check marks updated; UpdateMenuStatus reflects
            // only the action mode.
            this.ViewScaleDirections = ScaleDirections.X | ScaleDirections.Y;
            UpdateMenuStatus();
        }

        /// <summary>
        /// MenuItem_ScaleX_Click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Routed Event Args</param>
        private void MenuItem_ScaleX_Click(object sender, RoutedEventArgs e)
        {
            this.ViewScaleDirections = ScaleDirections.X;
            UpdateMenuStatus();
        }

        /// <summary>
        /// MenuItem_ScaleY_Click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Routed Event Args</param>
        private void MenuItem_ScaleY_Click(object sender, RoutedEventArgs e)
        {
            this.ViewScaleDirections = ScaleDirections.Y;
            UpdateMenuStatus();
        }

        /// <summary>
        /// MenuItem_ScaleNone_Click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Routed Event Args</param>
        private void MenuItem_ScaleNone_Click(object sender, RoutedEventArgs e)
        {
            this.ViewScaleDirections = ScaleDirections.None;
            UpdateMenuStatus();
        }

        /// <summary>
        /// MenuItem_Reset_Click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Routed Event Args</param>
        private void MenuItem_Reset_Click(object sender, RoutedEventArgs e)
        {
            // Reset and AllDataView differ only in the linear regression flag. The default-range
            // flag and the reset user setting must both be in place before RefreshChartWave reads
            // them in UpdateDefaultAxesRange.
            this.ViewActionMode = UserViewOperationMode.Normal;
            SetShowLinearRegression(false);
            SetUseDefaultAxesRange(true);
            ResetUserSetting();
            RefreshChartWave();
        }

        /// <summary>
        /// MenuItem_AllDataView_Click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Routed Event Args</param>
        private void MenuItem_AllDataView_Click(object sender, RoutedEventArgs e)
        {
            this.ViewActionMode = UserViewOperationMode.Normal;
            SetShowLinearRegression(true);
            SetUseDefaultAxesRange(true);
            ResetUserSetting();
            RefreshChartWave();
        }

        /// <summary>
        /// Reset User Setting
        /// </summary>
        private void ResetUserSetting()
        {
            TrendChartModel vm = this.DataContext as TrendChartModel;
            if (vm != null)
            {
                // The model performs the reset; with no TrendChartModel attached nothing is reset.
                vm.ResetChartUserSetting();
            }
        }
        #endregion

        #region Menu Item Status
        /// <summary>
        /// Update the menu's status
        /// </summary>
        private void UpdateMenuStatus()
        {
            // Only the two mode items are kept in step; Normal mode leaves both unchecked.
            this.zoomSelection.IsChecked = this.ViewActionMode == UserViewOperationMode.ZoomSelection;
            this.movePosition.IsChecked = this.ViewActionMode == UserViewOperationMode.MovePosition;
        }

        /// <summary>
        /// Change the cursor icon
        /// </summary>
        private void ChangeCursorIcon()
        {
            // Normal and any unlisted mode fall back to the arrow cursor on plotGridAdorner.
            switch (this.ViewActionMode)
            {
                case UserViewOperationMode.ZoomSelection:
                    this.plotGridAdorner.Cursor = Cursors.Cross;
                    break;

                case UserViewOperationMode.MovePosition:
                    this.plotGridAdorner.Cursor = Cursors.Hand;
                    break;

                case UserViewOperationMode.Normal:
                default:
                    this.plotGridAdorner.Cursor = Cursors.Arrow;
                    break;
            }
        }
        #endregion
    }
}
