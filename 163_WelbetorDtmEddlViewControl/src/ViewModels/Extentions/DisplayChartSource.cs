/*
 * Groups the chart items that share one Y axis, line colour and line style, and drives their data
 * series. CreateDataSeriesSource builds one series per item, binds each to the lazily created
 * YAxis, then sets the axis title and range. StoreValues pushes each item's current value into its
 * history, and RefreshDatas updates the axis and rebuilds every item's points for the display
 * window. RefreshDatas does nothing until CreateDataSeriesSource has run. Range commands act only
 * on an adaptive-range axis, and GetGridValueData hands the stored histories to a table view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using Welbetor.Dtm.EddlViewControl.Charting;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.DashBoard;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    public class DisplayChartSource : EeddlSource
    {


        private bool emphasis;
        private Color lineColor;
        private ulong lineType;
        private AxisScaling scaling;
        private List<DataSeries> dataSeries;
        private IAxisDataType dataConverter;
        private bool toShowSelected;
        private bool isSelected;
        private Axis yAxis;
        private DisplayInfoTypes infoType;

		/// <summary>
		/// Returns the stored list itself, not a copy; its items drive every series and history
		/// below.
		/// </summary>
		public List<DisplayChartItem> ChartItems
        {
            get { return chartItems; }
        }

        internal int SourcIndex { get; set; }

        public bool Emphasis
        {
            get { return emphasis; }
            set { emphasis = value; }
        }

        public Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; }
        }

        public ulong LineType
        {
            get { return lineType; }
            set { lineType = value; }
        }

        public AxisScaling Scaling
        {
            get { return scaling; }
            set { scaling = value; }
        }

		public List<DataSeries> DataSeries
        {
            get { return dataSeries; }
        }
        
        #region "IChartSource"

        /// <summary>
        /// Safe to call again: the list is created once, items reuse their series, and the Contains
        /// check in CreateDataSeries stops duplicates. Reading YAxis here creates the axis before
        /// the series are bound to it.
        /// </summary>
        public void CreateDataSeriesSource(DisplayChartType chartType)
        {
            if (dataSeries == null)
            {
                dataSeries = new List<DataSeries>();
            }
            CreateDataSeries(GetChartSourceVisualType(chartType),
                YAxis);
            UpdateYAxis();
        }

        /// <summary>
        /// chartType is not consulted; a LineType of 4 selects points and any other value selects
        /// lines.
        /// </summary>
        private ChartVisualType GetChartSourceVisualType(DisplayChartType chartType)
        {
            ChartVisualType visualType = ChartVisualType.Line;
            if (this.LineType == 4)
            {
                visualType = ChartVisualType.Point;
            }
            else
            {
                visualType = ChartVisualType.Line;
            }
            return visualType;
        }

        /// <summary>
        /// Created on first use; both axis types are built with this double converter.
        /// </summary>
        public IAxisDataType DataConverter
        {
            get
            {
                if (dataConverter == null)
                {
                    dataConverter = new DoubleAxisData();
                }
                return dataConverter;
            }
        }

        public bool IsShowWave
        {
            get { return isShowWave; }
            set
            {
                isShowWave = value;
                UpdateChartSourceVisible();
                RaisePropertyChanged("IsShowWave");
            }
        }

        public bool ToShowSelected
        {
            get { return toShowSelected; }
            set
            {
                toShowSelected = value;
                UpdateChartSourceVisible();
                RaisePropertyChanged("ToShowSelected");
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                UpdateChartSourceVisible();
                RaisePropertyChanged("IsSelected");
            }
        }

        private void UpdateChartSourceVisible()
        {
        }

        private List<DisplayChartItem> chartItems = new List<DisplayChartItem>();
        private bool isShowWave = true;

        /// <summary>
        /// The axis is visible when at least one item shows its graph. A hidden axis loses its grid
        /// lines; a visible one gets them in the Free zone or when it is the selected axis, and
        /// otherwise keeps its current grid line state. Reading YAxis creates the axis if it does
        /// not exist yet.
        /// </summary>
        public void UpdateShowYAxisVisible(AxisZoneTypes axisZone, Axis selectedDisplayYAxis)
        {
            bool isVisible=false;
            foreach (var item in ChartItems)
            {
                if (item.IsShowGraph)
                {
                    isVisible = true;
                    break;
                }

            }
            if (YAxis != null)
            {
                YAxis.IsVisible = isVisible;
                if (!isVisible)
                {
                    YAxis.ShowGridLine = false;
                }
                else
                {
                    if (axisZone == AxisZoneTypes.Free)
                    {
                        YAxis.ShowGridLine = true;
                    }
                    else if (YAxis== selectedDisplayYAxis)
                    {
                        YAxis.ShowGridLine = true;
                    }
                }
            }
   
        }

        /// <summary>
        /// Items that have no series yet ignore the request, as their IsShowGraph setter does.
        /// </summary>
        public void ShowAllGraphs()
        {
            if (YAxis != null)
            {
                YAxis.IsVisible = true;
            }
            foreach (var item in ChartItems)
            {
                item.IsShowGraph = true;
            }
        }
        
        public string YAxisLabel { get; set; }
        public string YAxisHelp { get; set; }

        /// <summary>
        /// Lazily created, so Scaling, YAxisHelp and LineColor must be set before the first read,
        /// because they are fixed into the axis then. The title is refreshed later by
        /// UpdateYAxisTitle.
        /// </summary>
        public Axis YAxis
        {
            get
            {
                if (yAxis == null)
                {
                    CreateYAxis();
                }
                return yAxis;
            }
        }
        /// <summary>
        /// LINEAR builds a linear axis and any other scaling a logarithmic one, whose title and
        /// tick label pens are 0.5 wide instead of 1. The tick base line takes this source's line
        /// colour.
        /// </summary>
        private void CreateYAxis()
        {
            if (Scaling == AxisScaling.LINEAR)
            {
                yAxis = new LinearYAxis(DataConverter)
                {
                    Title = YAxisLabel,
                    TitlePen = new Pen(new SolidColorBrush(Color.FromRgb(111, 134, 152)), 1),
                    TitleFontSize = ChartDisplaySize.GetDisplayYAxisTitleFontSize(),
                    Help = YAxisHelp,
                    TickBaseLinePen = new Pen(new SolidColorBrush(LineColor), ChartDisplaySize.GetTickBaseLineThickness()),
                    TickPen = ChartDisplaySize.GetTickPen(),
                    TickLabelPen = new Pen(new SolidColorBrush(Color.FromRgb(111, 134, 152)), 1),
                    TickLabelFontSize = ChartDisplaySize.GetDisplayYAxisTickLabelFontSize(),
                    ShowMinorTick = false,
					MajorTickLength=ChartDisplaySize.GetYAxisMayorTickLength()
                };
            }
            else
            {
                yAxis = new LogarithmicYAxis(DataConverter, true)
                {
                    Title = YAxisLabel,
                    TitlePen = new Pen(new SolidColorBrush(Color.FromRgb(111, 134, 152)), 0.5),
                    TitleFontSize = ChartDisplaySize.GetDisplayYAxisTitleFontSize(),
                    Help = YAxisHelp,
                    TickBaseLinePen = new Pen(new SolidColorBrush(LineColor), ChartDisplaySize.GetTickBaseLineThickness()),
                    TickPen = ChartDisplaySize.GetTickPen(),
                    TickLabelPen = new Pen(new SolidColorBrush(Color.FromRgb(111, 134, 152)), 0.5),
                    TickLabelFontSize = ChartDisplaySize.GetDisplayYAxisTickLabelFontSize(),
                    ShowMinorTick = false,
					MajorTickLength=ChartDisplaySize.GetYAxisMayorTickLength()
                };
            }
            // Sets the initial scale right after construction, before any series is bound.
            yAxis.UpdateScale();
        }
        private void UpdateYAxis()
        {
            UpdateYAxisTitle();
            UpdateYAxisRange();
        }

        /// <summary>
        /// Reads the field, not the property, so it never creates the axis. With auto range the
        /// bounds are left to the axis; otherwise MinValue and MaxValue are copied on every
        /// refresh, replacing any range set on the axis directly.
        /// </summary>
        private void UpdateYAxisRange()
        {
            var axis = yAxis as LinearYAxis;
            if (axis != null)
            {
                if (!IsAutoRange)
                {
                    axis.MinValue = MinValue;
                    axis.MaxValue = MaxValue;
                }
            }

            var logaxis = yAxis as LogarithmicYAxis;
            if (logaxis != null)
            {
                if (!IsAutoRange)
                {
                    logaxis.MinValue = MinValue;
                    logaxis.MaxValue = MaxValue;
                }
            }
        }

        private void UpdateYAxisTitle()
        {
            UpdateYAxisTitle(InfoType);
        }

        /// <summary>
        /// Retitles the axis at once if it exists; otherwise the title is applied when UpdateYAxis
        /// next runs.
        /// </summary>
        public DisplayInfoTypes InfoType
        {
            get { return infoType; }
            set
            {
                infoType = value;
                UpdateYAxisTitle(infoType);
            }
        }

        /// <summary>
        /// ALLINFO joins Label and YAxisLabel with " : " when both are set, and otherwise
        /// concatenates them so only the non-empty one shows. A type not listed gives an empty
        /// label. The unit is trimmed and bracketed with no space: "Flow", "PV" and " m3/h " give
        /// "Flow : PV[m3/h]". A blank unit adds nothing.
        /// </summary>
        private void UpdateYAxisTitle(DisplayInfoTypes type)
        {
            if (yAxis == null) { return; }

            string units = Unit;

            string label = "";
            switch (type)
            {
                case DisplayInfoTypes.ALLINFO:
                    if (string.IsNullOrEmpty(Label)
                        || string.IsNullOrEmpty(YAxisLabel))
                    {
                        label = Label + YAxisLabel;
                    }
                    else
                    {
                        label = string.Format("{0} : {1}", Label, YAxisLabel);
                    }
                    break;
                case DisplayInfoTypes.WAVEFORMINFO:
                    label = Label;
                    break;
                case DisplayInfoTypes.YAXISINFO:
                    label = YAxisLabel;
                    break;
            }
            if (units != null)
            {
                units = string.IsNullOrEmpty(units.Trim()) ? "" : string.Format("[{0}]", units.Trim()); ;
            }

            string title = string.IsNullOrEmpty(units) ? string.Format("{0}", label) : string.Format("{0}{1}", label, units);
            yAxis.Title = title;
        }
        /// <summary>
        /// Same scheme as DisplayChartItem.CreatePen with larger steps: 0.3 per step above 1, so
        /// thickness 3 gives 1.6. Emphasis fixes the width at 4.
        /// </summary>
        public virtual Pen CreatePen(Color lineColor, ulong lineType, bool emphasis)
        {
            DashStyle dashStyle;
            int thickness;
            LineTypeConverter.Convert(lineType, out dashStyle, out thickness);
            thickness = thickness <= 0 ? 1 : thickness;

            double shickTime = 1 + 0.3 * (thickness - 1);
            shickTime = emphasis ? 4 : shickTime;

            return new Pen(new SolidColorBrush(lineColor), shickTime) { DashStyle = dashStyle };
        }
        /// <summary>
        /// Requires dataSeries to exist, which CreateDataSeriesSource ensures; with no items
        /// nothing is added.
        /// </summary>
        private void CreateDataSeries(ChartVisualType visualType, Axis yAxis)
        {
            if (ChartItems == null || ChartItems.Count == 0)
            {
                return;
            }
            foreach (var item in ChartItems)
            {
                var seris = item.CreateDataSeries(visualType, yAxis, Emphasis);
                if (!dataSeries.Contains(seris))
                {
                    dataSeries.Add(seris);
                }
            }
        }

        /// <summary>
        /// Each call adds at most one sample per item; DisplayChartItem.StoreValues applies the
        /// ordering and cap rules.
        /// </summary>
        public void StoreValues(DateTime startTime)
        {
            if (ChartItems != null && ChartItems.Count > 0)
            {
                foreach (var item in ChartItems)
                {
                    item.StoreValues(startTime);
                }
            }
        }


        /// <summary>
        /// Both checks read fields, so this stays a no-op until CreateDataSeriesSource has created
        /// the axis and the series list.
        /// </summary>
        public void RefreshDatas(DateTime startTime,TimeSpan displayTimeLength)
        {
            if (yAxis == null || dataSeries == null)
            {
                return;
            }
            UpdateYAxis();
            UpdateDatePoints(startTime, displayTimeLength);
        }

        protected virtual void UpdateDatePoints(DateTime startTime, TimeSpan displayTimeLength)
        {
            foreach (var item in ChartItems)
            {
                item.UpdateDatePoints(startTime, displayTimeLength);
            }
        }
        #endregion


        private void WriteLog(string p)
        {
            System.Console.WriteLine(p);
        }

        public void ReleaseSelectedRange()
        {
            var yaxis = yAxis as AdaptiveRangeAxis;
            if (yaxis != null)
            {
                yaxis.ReleaseFixRange();
            }

        }

        /// <summary>
        /// Builds one entry per item: a "Time" X caption, and a Y caption of the item label plus
        /// the bracketed unit in the source's line colour. Values are the whole stored history, not
        /// just the displayed window; an item without history gets no values added.
        /// </summary>
        internal GridValueData<EDDLChartDataValue>[] GetGridValueData()
        {
            List<GridValueData<EDDLChartDataValue>> datas =
                new List<GridValueData<EDDLChartDataValue>>();
            foreach (var dispale in ChartItems)
            {

                var data = new GridValueData<EDDLChartDataValue>()
                {
                    XCaption = new GridValueCaption() { Caption = "Time", Brush = null },
                    YCaption = new GridValueCaption() { Caption = dispale.Label + (string.IsNullOrEmpty(Unit) ? string.Empty : string.Format("[{0}]", Unit)), Brush = new SolidColorBrush(LineColor) },
                    YValueFormat = dispale.ValueFormat
                };

                if (dispale != null && dispale.HistoryValues != null && dispale.HistoryValues.Count > 0)
                {
                    data.Values.AddRange(dispale.HistoryValues);
                }
                datas.Add(data);
            }

            return datas.ToArray();
        }


        /// <summary>
        /// False while the axis is not yet created or is not an adaptive-range axis.
        /// </summary>
        public bool IsYAxisAutoScale
        {
            get
            {
                var yaxis = yAxis as AdaptiveRangeAxis;
                if (yaxis == null)
                {
                    return false;
                }
                return yaxis.IsAutoScale;
            }
        }
        /// <summary>
        /// Like the two methods next to it, this does nothing unless the axis exists and is an
        /// adaptive-range axis.
        /// </summary>
        public void ChangeYAxisToAutoScale(bool isAutoScale)
        {
            var yaxis = yAxis as AdaptiveRangeAxis;
            if (yaxis != null)
            {
                yaxis.ChanageAutoScale(isAutoScale);
            }
        }

        public void ReleaseYAxisAutoScale()
        {
            var yaxis = yAxis as AdaptiveRangeAxis;
            if (yaxis != null)
            {
                yaxis.ReleaseAutoScale();
            }
        }
    }
}
