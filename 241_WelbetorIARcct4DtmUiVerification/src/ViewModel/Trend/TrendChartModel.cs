/*
 * Builds the data for an inlet/outlet trend chart and exposes it for WPF binding. RefreshData is
 * the central path: it reads the limits, measured series and reference time from the
 * ITrendDataProvider. It converts times from minutes into the selected unit, fits a least-squares
 * line to each series, derives the axis ranges, and then raises PropertyChanged for every chart
 * list. Commands and range setters do not draw anything themselves; they raise RefreshEvent,
 * MoveTrendEvent, ChangeXAxisRange or ChangeYAxisRange for the view to handle. The time unit and
 * the trend-line flag live in the TrendSetting passed to the constructor, so every reader of that
 * object sees them change. ValueProvider must be set before RefreshData does more than raise its
 * events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;

using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend;
using Properties = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend

{
    /// <summary>
    /// Point lists are replaced as whole new instances on each refresh rather than edited in place,
    /// so bound controls pick up changes only through the PropertyChanged notifications raised
    /// afterwards.
    /// </summary>
    public class TrendChartModel : INotifyPropertyChanged
    {
        public event EventHandler<TuhcTrendRefreshEventArgs> RefreshEvent;

        /// <summary>
        /// Passes the flags straight through to subscribers; with no subscriber nothing happens.
        /// </summary>
        private void RaiseRefreshEvent(RefreshEnums toRefresh)
        {
            if (RefreshEvent != null)
            {
                RefreshEvent(this, new TuhcTrendRefreshEventArgs(toRefresh));
            }
        }

        public event EventHandler<TuhcTrendMoveEventArgs> MoveTrendEvent;

        /// <summary>
        /// Either length may be null; the move commands pass null for vertical and fill only the
        /// horizontal part.
        /// </summary>
        private void RaiseMoveTrendEvent(MoveTrendLength horizon, MoveTrendLength vertical)
        {
            if (MoveTrendEvent != null)
            {
                MoveTrendEvent(this, new TuhcTrendMoveEventArgs(horizon, vertical));
            }
        }

        /// <summary>
        /// The event that modify the range of y axis
        /// </summary>
        public event EventHandler<RangeEventArgs> ChangeYAxisRange;

        /// <summary>
        /// Changes no state of its own. It only forwards the bounds to the ChangeYAxisRange
        /// subscribers, so the view decides how to apply them.
        /// </summary>
        public void SetYAxisRange(double lowerValue, double higherValue)
        {
            if (ChangeYAxisRange != null)
            {
                ChangeYAxisRange(this, new RangeEventArgs(lowerValue, higherValue));
            }
        }

        /// <summary>
        /// The event that modify the range of x axis
        /// </summary>
        public event EventHandler<RangeEventArgs> ChangeXAxisRange;

        public void SetXAxisRange(double lowerTime, double higherTime)
        {
            if (ChangeXAxisRange != null)
            {
                ChangeXAxisRange(this, new RangeEventArgs(lowerTime, higherTime));
            }
        }

        private RelayCommand showAllCommand;

        /// <summary>
        /// Created on first read and cached, so repeated bindings share one command instance; the
        /// same pattern is used by the other command properties.
        /// </summary>
        public ICommand ShowAllCommand
        {
            get
            {
                if (showAllCommand == null)
                {
                    showAllCommand = new RelayCommand(OnShowAllData);
                }
                return showAllCommand;
            }
        }

        /// <summary>
        /// Order matters: the setter of ShowLinearRegression already raises chart notifications,
        /// then the user axis flags are cleared before the view is told to refresh. No data is
        /// re-read from the provider here.
        /// </summary>
        public void OnShowAllData(object p)
        {
            ShowLinearRegression = true;
            UseDefaultAxesRange = true;
            ResetChartUserSetting();
            RaiseRefreshEvent(RefreshEnums.Refresh);
        }

        private RelayCommand showOriginalCommand;

        public ICommand ShowOriginalCommand
        {
            get
            {
                if (showOriginalCommand == null)
                {
                    showOriginalCommand = new RelayCommand(OnShowOriginal);
                }
                return showOriginalCommand;
            }
        }

        /// <summary>
        /// Same sequence as OnShowAllData but hides the regression lines.
        /// </summary>
        public void OnShowOriginal(object p)
        {
            ShowLinearRegression = false;
            UseDefaultAxesRange = true;
            ResetChartUserSetting();
            RaiseRefreshEvent(RefreshEnums.Refresh);
        }


        private RelayCommand moveToRightCommand;

        public ICommand MoveToRightCommand
        {
            get
            {
                if (moveToRightCommand == null)
                {
                    moveToRightCommand = new RelayCommand(OnMoveToRight);
                }
                return moveToRightCommand;
            }
        }

        /// <summary>
        /// The command parameter is parsed from its string form, so "5" gives a move of length 5
        /// with direction Up and no vertical move. A null or non-integer parameter throws inside
        /// the try and is swallowed, so no event is raised.
        /// </summary>
        public void OnMoveToRight(object p)
        {
            try
            {
                RaiseMoveTrendEvent(new MoveTrendLength(MoveTrendDirection.Up, int.Parse(p.ToString())), null);
            }
            catch
            {
            }
        }


        private RelayCommand moveToLeftCommand;

        public ICommand MoveToLeftCommand
        {
            get
            {
                if (moveToLeftCommand == null)
                {
                    moveToLeftCommand = new RelayCommand(OnMoveToLeft);
                }
                return moveToLeftCommand;
            }
        }

        /// <summary>
        /// Same as OnMoveToRight with direction Down; a bad parameter raises nothing.
        /// </summary>
        public void OnMoveToLeft(object p)
        {
            try
            {
                RaiseMoveTrendEvent(new MoveTrendLength(MoveTrendDirection.Down, int.Parse(p.ToString())), null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The forwarding handler is attached only when the setter is first created, so it is
        /// subscribed exactly once. Its Min and Max reach ChangeYAxisRange as Lower and Higher.
        /// </summary>
        public AxisRangeSetter VerticalRangeSetter
        {
            get
            {
                if (verticalRangeSetter == null)
                {
                    verticalRangeSetter = new AxisRangeSetter();

                    verticalRangeSetter.ChangeAxisRangeEvent += (s, e) =>
                        {
                            SetYAxisRange(e.Min, e.Max);
                        };
                }
                return verticalRangeSetter;
            }
        }

        private AxisRangeSetter verticalRangeSetter;

        /// <summary>
        /// Mirrors VerticalRangeSetter for the time axis, forwarding to SetXAxisRange.
        /// </summary>
        public AxisRangeSetter HorizontalRangeSetter
        {
            get
            {
                if (horizontalRangeSetter == null)
                {
                    horizontalRangeSetter = new AxisRangeSetter();

                    horizontalRangeSetter.ChangeAxisRangeEvent += (s, e) =>
                    {
                        SetXAxisRange(e.Min, e.Max);
                    };
                }
                return horizontalRangeSetter;
            }
        }
        private AxisRangeSetter horizontalRangeSetter;


        /// <summary>
        /// 上限线数据点
        /// </summary>
        private List<KeyValuePair<double, double>> upperLimitPoints = new List<KeyValuePair<double, double>>();

        /// <summary>
        /// 上限线数据
        /// </summary>
        public List<KeyValuePair<double, double>> UpperLimitPoints
        {
            // Returns whatever list RefreshData last assigned. A caller that keeps this reference
            // will not see later refreshes, because they assign new lists.
            get { return this.upperLimitPoints; }
        }

        /// <summary>
        /// 下限线数据点
        /// </summary>
        private List<KeyValuePair<double, double>> lowerLimitPoints = new List<KeyValuePair<double, double>>();

        /// <summary>
        /// 下限线数据
        /// </summary>
        public List<KeyValuePair<double, double>> LowerLimitPoints
        {
            get { return this.lowerLimitPoints; }
        }

        /// <summary>
        /// 入口点击曲线数据点
        /// </summary>
        private List<KeyValuePair<double, double>> intletStiffnessPoints = new List<KeyValuePair<double, double>>();

        /// <summary>
        /// 入口点击曲线数据
        /// </summary>
        public List<KeyValuePair<double, double>> IntletStiffnessPoints
        {
            get { return this.intletStiffnessPoints; }
        }

        /// <summary>
        /// 入口点击趋势线数据点
        /// </summary>
        private List<KeyValuePair<double, double>> intletTrendlinePoints;

        /// <summary>
        /// 入口点击趋势线数据
        /// </summary>
        public List<KeyValuePair<double, double>> IntletTrendlinePoints
        {
            // Null until RefreshData runs, and left null when the series has fewer than three
            // points or all its times are equal.
            get { return this.intletTrendlinePoints; }
        }

        /// <summary>
        /// 出口点击曲线数据点
        /// </summary>
        private List<KeyValuePair<double, double>> outletStiffnessPoints = new List<KeyValuePair<double, double>>();

        /// <summary>
        /// 出口点击曲线数据
        /// </summary>
        public List<KeyValuePair<double, double>> OutletStiffnessPoints
        {
            get { return this.outletStiffnessPoints; }
        }

        /// <summary>
        /// 出口点击趋势线数据点
        /// </summary>
        private List<KeyValuePair<double, double>> outletTrendlinePoints;

        /// <summary>
        /// 出口点击趋势线数据
        /// </summary>
        public List<KeyValuePair<double, double>> OutletTrendlinePoints
        {
            get { return this.outletTrendlinePoints; }
        }

        /// <summary>
        /// 参考值数据点
        /// </summary>
        private List<KeyValuePair<double, double>> referenceValuesPoints = new List<KeyValuePair<double, double>>();

        /// <summary>
        /// 参考值数据
        /// </summary>
        public List<KeyValuePair<double, double>> ReferenceValuesPoints
        {
            get { return this.referenceValuesPoints; }
        }

        /// <summary>
        /// 线性回归线可见性
        /// </summary>
        public Visibility TrendlineVisibility
        {
            get
            {
                // Hidden rather than Collapsed, so WPF still reserves layout space for the trend
                // lines while they are invisible.
                if (!this.ShowLinearRegression)
                {
                    return Visibility.Hidden;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// 显示线性回归线
        /// </summary>
        public bool ShowLinearRegression
        {
            get
            {
                // Reads and writes go through trendSetting, so the flag is stored in the shared
                // setting object rather than in this model.
                return trendSetting.ShowLinearRegression;
            }
            set
            {
                trendSetting.ShowLinearRegression = value;
                NotifyPropertyChanged("ShowLinearRegression");
                // Also refreshes every chart property, so TrendlineVisibility is re-read by the
                // view.
                NotifyChartToUpdate();
            }
        }

        /// <summary>
        /// 使用默认坐标范围
        /// </summary>
        public bool UseDefaultAxesRange
        {
            get
            {
                return trendSetting.UseDefaultAxesRange;
            }
            set
            {
                // Unlike ShowLinearRegression, this raises only its own notification and does not
                // trigger a chart update.
                trendSetting.UseDefaultAxesRange = value;
                NotifyPropertyChanged("UseDefaultAxesRange");
            }
        }

        /// <summary>
        /// Trend setting.
        /// </summary>
        private TrendSetting trendSetting = new TrendSetting();

        /// <summary>
        /// The upper limit.
        /// </summary>
        private double? upperLimit = null;

        /// <summary>
        /// The lower limit.
        /// </summary>
        private double? lowerLimit = null;

        /// <summary>
        /// The min time.
        /// </summary>
        private double? minTime = null;

        /// <summary>
        /// The max time.
        /// </summary>
        private double? maxTime = null;

        /// <summary>
        /// The min value.
        /// </summary>
        private double? minValue = null;

        /// <summary>
        /// The max value.
        /// </summary>
        private double? maxValue = null;

        /// <summary>
        /// The Extendable min time.
        /// </summary>
        private double? extendableMinTime = null;

        /// <summary>
        /// The Extendable max time.
        /// </summary>
        private double? extendableMaxTime = null;

        /// <summary>
        /// The Extendable min value.
        /// </summary>
        private double? extendableMinValue = null;

        /// <summary>
        /// The Extendable max value.
        /// </summary>
        private double? extendableMaxValue = null;

        /// <summary>
        /// Initializes a new instance of the TrendChartModel class.
        /// </summary>
        /// <param name="setting">Tend setting.</param>
        public TrendChartModel(TrendSetting setting, bool useUserSetting = false)
        {
            // Replaces the TrendSetting created by the field initializer, so the caller's object
            // becomes the shared store for unit and flags.
            this.trendSetting = setting;
            this.UseUserSetting = useUserSetting;
        }

        /// <summary>
        /// 获取TrendChart设置.
        /// </summary>
        public TrendSetting TrendSetting
        {
            get { return this.trendSetting; }
        }

        /// <summary>
        /// Gets a value indicating whether whether use the user setting or not.
        /// </summary>
        public bool UseUserSetting
        {
            get
            {
                return this.useUserSetting;
            }

            private set
            {
                this.useUserSetting = value;
            }
        }

        /// <summary>
        /// Gets all time unit items.
        /// </summary>
        public List<TimeUnitItem> TimeUnitsSource
        {
            get
            {
                return TimeUnitItems.ItemSource;
            }
        }

        /// <summary>
        /// Gets or sets the selected time unit item.
        /// </summary>
        public TimeUnitItem SelectedTimeUnitItem
        {
            get
            {
                return this.TrendSetting.TimeUnitItem;
            }

            set
            {
                // The unit is stored before the refresh, because ConvertTimeByTimeUnit reads it
                // while RefreshData rebuilds the points.
                this.TrendSetting.TimeUnitItem = value;

                NotifyPropertyChanged("SelectedTimeUnitItem");
                // Clears the user axis settings and rebuilds all data in the new unit;
                // NotifyChartToUpdate then runs again after RefreshData has already called it.
                this.OnSelectedTimeUnitItemChanged();
                NotifyChartToUpdate();
            }
        }

        /// <summary>
        /// Gets time unit.
        /// </summary>
        public TimeUnits TimeUnit
        {
            get
            {
                // Falls back to minutes when no unit item is selected.
                if (this.SelectedTimeUnitItem != null)
                {
                    return this.SelectedTimeUnitItem.Value;
                }
                return TimeUnits.Minute;
            }
        }

        /// <summary>
        /// Invoked when the time unit changed.
        /// </summary>
        private void OnSelectedTimeUnitItemChanged()
        {
            this.ResetChartUserSetting();

            // Passes both Refresh and Create to subscribers, combined as bit flags, and keeps time
            // zero hidden.
            this.RefreshData(RefreshEnums.Refresh | RefreshEnums.Create, false);
        }

        /// <summary>
        /// Gets the reference done operation time.
        /// </summary>
        public string ReferenceDoneTime
        {
            get
            {
                // Shows "---" when the provider has no reference time; otherwise the minutes are
                // converted and given a unit word before being placed into the localized resource
                // text.
                string timeValue = this.ValueProvider.GetReferenceTime() != null ?
                    this.FormatOperationTimeWithUnit(this.ValueProvider.GetReferenceTime().Value) :
                    "---";

                return string.Format(Properties.Resources.TrendChart_ReferenceDoneOperationTime, timeValue);
            }
        }

        /// <summary>
        /// Formats the minutes input as operation time with correct time unit.
        /// </summary>
        /// <param name="minutes">minutes as input.</param>
        /// <returns>The formatted string.</returns>
        private string FormatOperationTimeWithUnit(double minutes)
        {
            // The value is converted first and the unit word chosen from it. Ninety minutes under
            // Hour gives 1.5 and "1.5 hours", sixty minutes gives "1 hour", and 0 also takes the
            // singular form.
            double formattedValue = this.ConvertTimeByTimeUnit(minutes);

            string unit = "minute";
            // An enum value not listed below keeps the default word "minute" while the number may
            // still have been converted.
            switch (this.TrendSetting.TimeUnitItem.Value)
            {
                case TimeUnits.Hour:
                    unit = formattedValue == 0 || formattedValue == 1 ? "hour" : "hours";
                    break;
                case TimeUnits.Day:
                    unit = formattedValue == 0 || formattedValue == 1 ? "day" : "days";
                    break;
                case TimeUnits.Minute:
                    unit = formattedValue == 0 || formattedValue == 1 ? "minute" : "minutes";
                    break;
            }

            // The "0.##" format keeps at most two decimals, so 1.234 prints as "1.23" and 2.0 as
            // "2".
            return string.Format("{0} {1}", formattedValue.ToString("0.##"), unit);
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Call when the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the proeperty.</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            // Raises nothing when no handler is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// PropertyChanged event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        public ITrendDataProvider ValueProvider
        {
            get
            {
                return this.valueCreater;
            }

            set
            {
                this.valueCreater = value;
            }
        }

        /// <summary>
        /// Value creater.
        /// </summary>
        private ITrendDataProvider valueCreater;

        /// <summary>
        /// Whether use the user setting.
        /// </summary>
        private bool useUserSetting;

        /// <summary>
        /// 重新刷新数据
        /// </summary>
        public void RefreshData(RefreshEnums refreshEnums = RefreshEnums.Refresh, bool showZeroTime = false)
        {
            // Without a provider, no data or range is changed, but both the refresh event and the
            // chart notifications are still raised.
            if (ValueProvider != null)
            {
                double? upper = ValueProvider.GetUpperLimit();
                // A limit line is a horizontal segment at the limit value from x 0 to x 100. When
                // the provider returns null, the previous segment list is kept while upperLimit
                // becomes null.
                if (upper != null)
                {
                    this.upperLimitPoints = new List<KeyValuePair<double, double>>();
                    this.upperLimitPoints.Add(new KeyValuePair<double, double>(0, ValueProvider.GetUpperLimit().Value));
                    this.upperLimitPoints.Add(new KeyValuePair<double, double>(100, ValueProvider.GetUpperLimit().Value));
                }
                this.upperLimit = ValueProvider.GetUpperLimit();

                // Same handling as the upper limit: the old segment list stays when the provider
                // returns null.
                double? lower = ValueProvider.GetLowerLimit();
                if (lower != null)
                {
                    this.lowerLimitPoints = new List<KeyValuePair<double, double>>();
                    this.lowerLimitPoints.Add(new KeyValuePair<double, double>(0, ValueProvider.GetLowerLimit().Value));
                    this.lowerLimitPoints.Add(new KeyValuePair<double, double>(100, ValueProvider.GetLowerLimit().Value));
                }
                this.lowerLimit = ValueProvider.GetLowerLimit();

                // Both series drop points at time zero (showAllData is false) and come back sorted
                // by time, which the trend fit and its first/last endpoints rely on.
                this.intletStiffnessPoints = this.CreateStiffnessPoints(ValueProvider.GetInletValues(), false);
                this.outletStiffnessPoints = this.CreateStiffnessPoints(ValueProvider.GetOutletValues(), false);
                // The reference marker is a single point at the converted reference time with
                // value 0, or no point when there is no reference time.
                this.referenceValuesPoints = new List<KeyValuePair<double, double>>();
                if (ValueProvider.GetReferenceTime() != null)
                {
                    this.referenceValuesPoints.Add(new KeyValuePair<double, double>(ConvertTimeByTimeUnit(ValueProvider.GetReferenceTime().Value), 0));
                }

                // Must run before UpdateExtendableTimeRange, which widens its range from the
                // trend-line points computed here.
                this.CalculteTrendline();
                this.UpdateTimeRange();
                this.UpdateExtendableTimeRange();
                // showZeroTime pins both left time bounds to 0 after the ranges are computed.
                if (showZeroTime) 
                {
                    MinTime = 0;
                    ExtendableMinTime = 0;
                }
                // Applied after the showZeroTime step, so a reference time overrides a zero left
                // bound. For example, 120 minutes under Hour makes both left bounds 2.
                if (ValueProvider.GetReferenceTime() != null)
                {
                    MinTime = ConvertTimeByTimeUnit(ValueProvider.GetReferenceTime().Value);
                    ExtendableMinTime = ConvertTimeByTimeUnit(ValueProvider.GetReferenceTime().Value);
                }
            }
            // Subscribers are told to refresh before the property notifications are raised.
            this.RaiseRefreshEvent(refreshEnums);
            this.NotifyChartToUpdate();
        }

        /// <summary>
        /// Gets or sets the min time.
        /// </summary>
        public double? MinTime
        {
            // These range properties raise no PropertyChanged, so a view must read them after a
            // refresh event or notification.
            get { return this.minTime; }
            set { this.minTime = value; }
        }

        /// <summary>
        /// Gets or sets the max time.
        /// </summary>
        public double? MaxTime
        {
            get { return this.maxTime; }
            set { this.maxTime = value; }
        }

        /// <summary>
        /// Gets or sets the min value.
        /// </summary>
        public double? MinValue
        {
            get { return this.minValue; }
            set { this.minValue = value; }
        }

        /// <summary>
        /// Gets or sets the max value.
        /// </summary>
        public double? MaxValue
        {
            get { return this.maxValue; }
            set { this.maxValue = value; }
        }

        /// <summary>
        /// Gets or sets the Extendable min time.
        /// </summary>
        public double? ExtendableMinTime
        {
            get { return this.extendableMinTime; }
            set { this.extendableMinTime = value; }
        }

        /// <summary>
        /// Gets or sets the Extendable max time.
        /// </summary>
        public double? ExtendableMaxTime
        {
            get { return this.extendableMaxTime; }
            set { this.extendableMaxTime = value; }
        }

        /// <summary>
        /// Gets or sets the Extendable min value.
        /// </summary>
        public double? ExtendableMinValue
        {
            get { return this.extendableMinValue; }
            set { this.extendableMinValue = value; }
        }

        /// <summary>
        /// Gets or sets the Extendable max value.
        /// </summary>
        public double? ExtendableMaxValue
        {
            get { return this.extendableMaxValue; }
            set { this.extendableMaxValue = value; }
        }

        /// <summary>
        /// Update time axis range.
        /// </summary>
        private void UpdateTimeRange()
        {
            // Ranges are rebuilt from scratch, so values from an earlier refresh or unit do not
            // linger.
            this.minTime = null;
            this.maxTime = null;
            this.minValue = null;
            this.maxValue = null;

            // Only the measured series set the time bounds; the limit segments at x 0 and 100 are
            // not included.
            this.UpdateOriginalDataRange(this.intletStiffnessPoints);
            this.UpdateOriginalDataRange(this.outletStiffnessPoints);

            // The value range is widened to include the limits. Data between 3 and 8 with limits 2
            // and 10 gives 2 to 10. With no data, the limits become the bounds. A null limit makes
            // the comparison false, so it widens nothing.
            if (!this.minValue.HasValue || (this.lowerLimit < this.minValue.Value))
            {
                this.minValue = this.lowerLimit;
            }

            if (!this.maxValue.HasValue || (this.upperLimit > this.maxValue))
            {
                this.maxValue = this.upperLimit;
            }

            // A zero-width range, such as a single data time, is reported as no range (null)
            // rather than min equal to max.
            if (this.minTime.HasValue && this.maxTime.HasValue && (this.minTime.Value == this.maxTime.Value))
            {
                this.minTime = null;
                this.maxTime = null;
            }

            if (this.minValue.HasValue && this.maxValue.HasValue && (this.minValue.Value == this.maxValue.Value))
            {
                this.minValue = null;
                this.maxValue = null;
            }
        }

        /// <summary>
        /// Update Extendable time axis range.
        /// </summary>
        private void UpdateExtendableTimeRange()
        {
            // Starts from the data range and then widens it to take in the trend-line endpoints.
            // Their times are the first and last data times, so it is mainly the value bounds that
            // can grow.
            this.extendableMinTime = this.minTime;
            this.extendableMaxTime = this.maxTime;
            this.extendableMinValue = this.minValue;
            this.extendableMaxValue = this.maxValue;

            this.UpdateExtendDataRange(this.intletTrendlinePoints);
            this.UpdateExtendDataRange(this.outletTrendlinePoints);

            // As in UpdateTimeRange, a zero-width extended range is cleared to null.
            if (this.extendableMinTime.HasValue && this.extendableMaxTime.HasValue && (this.extendableMinTime.Value == this.extendableMaxTime.Value))
            {
                this.extendableMinTime = null;
                this.extendableMaxTime = null;
            }

            if (this.extendableMinValue.HasValue && this.extendableMaxValue.HasValue && (this.extendableMinValue.Value == this.extendableMaxValue.Value))
            {
                this.extendableMinValue = null;
                this.extendableMaxValue = null;
            }
        }

        /// <summary>
        /// Update time axis range.
        /// </summary>
        private void UpdateOriginalDataRange(List<KeyValuePair<double, double>> points)
        {
            // Null or empty lists leave the bounds untouched, so a missing series does not reset a
            // range set by the other series.
            if (points != null && points.Count > 0)
            {
                foreach (KeyValuePair<double, double> p in points)
                {
                    this.SetMinValue(ref this.minTime, p.Key);
                    this.SetMaxValue(ref this.maxTime, p.Key);

                    this.SetMinValue(ref this.minValue, p.Value);
                    this.SetMaxValue(ref this.maxValue, p.Value);
                }
            }
        }

        /// <summary>
        /// Update time axis range.
        /// </summary>
        private void UpdateExtendDataRange(List<KeyValuePair<double, double>> points)
        {
            if (points != null && points.Count > 0)
            {
                foreach (KeyValuePair<double, double> p in points)
                {
                    this.SetMinValue(ref this.extendableMinTime, p.Key);
                    this.SetMaxValue(ref this.extendableMaxTime, p.Key);

                    this.SetMinValue(ref this.extendableMinValue, p.Value);
                    this.SetMaxValue(ref this.extendableMaxValue, p.Value);
                }
            }
        }

        /// <summary>
        /// A null target takes the first value as given; after that only smaller values replace it.
        /// Feeding 5, 3, 7 leaves 3.
        /// </summary>
        private void SetMinValue(ref double? targetValue, double value)
        {
            if ((targetValue == null) ||
                (targetValue == null))
            {
                targetValue = value;
                return;
            }

            if (value < targetValue)
            {
                targetValue = value;
            }
        }

        /// <summary>
        /// A null target takes the first value; after that only larger values replace it. Feeding
        /// 5, 3, 7 leaves 7.
        /// </summary>
        private void SetMaxValue(ref double? targetValue, double value)
        {
            if ((targetValue == null) ||
                (targetValue == null))
            {
                targetValue = value;
                return;
            }

            if (value > targetValue)
            {
                targetValue = value;
            }
        }

        /// <summary>
        /// Create stiffness chart points list.
        /// </summary>
        /// <param name="values">The stiffness mean values list.</param>
        /// <returns>The collection of KeyValuePair.</returns>
        private List<KeyValuePair<double, double>> CreateStiffnessPoints(IList<StiffnessMeanValue> values, bool showAllData)
        {
            // Times are converted to the selected unit here, so every later range and trend
            // calculation works in that unit.
            List<KeyValuePair<double, double>> result = new List<KeyValuePair<double, double>>();
            foreach (StiffnessMeanValue value in values)
            {
                // With showAllData false, points at time zero are skipped; both RefreshData calls
                // pass false.
                if (showAllData)
                {
                    result.Add(new KeyValuePair<double, double>(this.ConvertTimeByTimeUnit(value.Time), value.Value));
                }
                else if (value.Time != 0)
                {
                    result.Add(new KeyValuePair<double, double>(this.ConvertTimeByTimeUnit(value.Time), value.Value));
                }
            }

            // The list is sorted by converted time because OrdinaryLeastSquare expects ascending
            // input and the trend line takes the first and last points as its ends.
            return result.OrderBy(v => v.Key).ToList();
        }

        /// <summary>
        /// Convert input time (In minutes) to the minute/hour/day conditions.
        /// </summary>
        /// <param name="minutes">Time in minutes.</param>
        /// <returns>Time in given conditions.</returns>
        private double ConvertTimeByTimeUnit(double minutes)
        {
            // Input is always in minutes. For example, 90 minutes gives 1.5 under Hour and 2880
            // minutes gives 2 under Day; Minute and any other value leave it unchanged.
            double result = minutes;

            switch (this.TrendSetting.TimeUnitItem.Value)
            {
                case TimeUnits.Hour:
                    result = minutes / 60;
                    break;
                case TimeUnits.Day:
                    result = minutes / 60 / 24;
                    break;
                case TimeUnits.Minute:
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// 计算趋势线
        /// </summary>
        private void CalculteTrendline()
        {
            // Each side has its own try, so an exception while fitting the inlet series does not
            // stop the outlet fit.
            try
            {
                CalculteTrendline(this.intletStiffnessPoints, out this.intletTrendlinePoints);
            }
            catch
            {
                // do nothing
            }

            try
            {
                CalculteTrendline(this.outletStiffnessPoints, out this.outletTrendlinePoints);
            }
            catch
            {
                // do nothing
            }
        }

        /// <summary>
        /// Calculte trend line by points.
        /// </summary>
        /// <param name="points">Original points.</param>
        /// <param name="trendlinePoints">Target trend line.</param>
        private static void CalculteTrendline(List<KeyValuePair<double, double>> points, out List<KeyValuePair<double, double>> trendlinePoints)
        {
            // Starts as null so that too few points or a failed fit leaves the target field null.
            trendlinePoints = null;
            // Needs at least three points, more than the two that OrdinaryLeastSquare.Calculate
            // accepts.
            if (points != null && points.Count > 2)
            {
                OrdinaryLeastSquare li = new OrdinaryLeastSquare();

                // Calculate returns false when all times are equal, because the slope denominator
                // would be zero.
                if (li.Calculate(points))
                {
                    // The line is drawn only across the data's own time span. Points (1,2), (2,4),
                    // (3,6) fit slope 2 and intercept 0, giving the segment (1,2) to (3,6).
                    double x0 = points.First().Key;
                    double y0 = li.GetY(x0);
                    double x1 = points.Last().Key;
                    double y1 = li.GetY(x1);
                    trendlinePoints = new List<KeyValuePair<double, double>>();
                    // A fit that yields NaN or infinity leaves the list empty instead of null,
                    // so no line is drawn. Equal x values fail Calculate and leave it null.
                    if (IsValidDouble(x0) && IsValidDouble(y0) && IsValidDouble(x1) && IsValidDouble(y1))
                    {
                        trendlinePoints.Add(new KeyValuePair<double, double>(x0, y0));
                        trendlinePoints.Add(new KeyValuePair<double, double>(x1, y1));
                    }
                }
            }
        }

        /// <summary>
        /// Check whether the double value is valid or not.
        /// </summary>
        /// <param name="value">The double value.</param>
        /// <returns>True for valid value, false for invalid value.</returns>
        private static bool IsValidDouble(double value)
        {
            // Rejects NaN and both infinities; every other double, zero included, counts as valid.
            return
                !(double.IsNaN(value) || double.IsInfinity(value));
        }

        /// <summary>
        /// 通知所有图表相关的属性需要刷新
        /// </summary>
        private void NotifyChartToUpdate()
        {
            // Names must match the property names exactly, including the "Intlet" spelling, or the
            // binding will not refresh. The axis range properties are not in this list.
            this.NotifyPropertyChanged("UpperLimitPoints");
            this.NotifyPropertyChanged("LowerLimitPoints");
            this.NotifyPropertyChanged("IntletStiffnessPoints");
            this.NotifyPropertyChanged("OutletStiffnessPoints");
            this.NotifyPropertyChanged("IntletTrendlinePoints");
            this.NotifyPropertyChanged("OutletTrendlinePoints");
            this.NotifyPropertyChanged("TrendlineVisibility");
            this.NotifyPropertyChanged("ReferenceValuesPoints");
            this.NotifyPropertyChanged("ReferenceDoneTime");
        }

        /// <summary>
        /// 重设当前图表的用户设定
        /// </summary>
        public void ResetChartUserSetting()
        {
            // Clears only the "has been set" flags on both user axis settings; any stored bounds
            // stay and are left to the setting's users to ignore.
            this.TrendSetting.UserSetting.XAxis.IsSetted = false;
            this.TrendSetting.UserSetting.YAxis.IsSetted = false;
        }

    }

    /// <summary>
    /// Carries one axis range as Lower and Higher for ChangeXAxisRange and ChangeYAxisRange.
    /// </summary>
    public class RangeEventArgs : EventArgs
    {
        public RangeEventArgs(double lower, double higher)
        {
            this.Lower = lower;
            this.Higher = higher;
        }

        public double Lower { get; private set; }

        public double Higher { get; private set; }
    }
}
