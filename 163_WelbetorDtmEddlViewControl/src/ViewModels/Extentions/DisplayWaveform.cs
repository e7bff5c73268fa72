/*
 * Turns a waveform's value lists into one chart data series with its own Y axis, and into table
 * rows for a grid view. CreateDataSeriesSource builds or reuses the single DataSeries and the
 * lazily created Y axis. Refresh then clears that series' points and refills them according to
 * WaveformType, under a lock. Axis title and range are pushed from Label, YAxisLabel, Unit,
 * MinValue and MaxValue each time the source is built or refreshed. The wrapper properties and the
 * range and auto-scale methods forward to the series and the axis, and do nothing while those are
 * absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Collections;

using Welbetor.Dtm.EddlViewControl.Charting;
using Welbetor.Dtm.EddlViewControl.DashBoard;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    /// <summary>
    /// Holds one waveform's settings and data. The series and Y axis it builds are cached in fields
    /// and reused, so Scaling and the axis tick colour take effect only when the axis is first
    /// created.
    /// </summary>
    public class DisplayWaveform : EeddlSource, IDisplaySeriesItem
    {
        /// <summary>
        /// Emphasis widens the pen from 1 to 3 and enlarges the round marker from radius 2 to 5.
        /// </summary>
        public bool Emphasis { get; set; }
        public System.Windows.Media.Color LineColor { get; set; }
        /// <summary>
        /// Passed to LineTypeConverter for the pen's dash style. A value of 4 also makes waveforms
        /// that are neither HORIZONTAL nor VERTICAL draw as points.
        /// </summary>
        public ulong LineType { get; set; }
        /// <summary>
        /// Read only on the first YAxis access: LINEAR gives a linear axis, and any other value
        /// gives a logarithmic one.
        /// </summary>
        public AxisScaling Scaling { get; set; }

        /// <summary>
        /// Chooses the visual type and which fill and grid methods run. XY, YT, HORIZONTAL and
        /// VERTICAL are handled; any other value leaves the series empty.
        /// </summary>
        public DisplayWaveformType WaveformType { get; set; }

        /// <summary>
        /// Y-T waveforms get their X values from these two: x = XInitial + XIncrement * index.
        /// </summary>
        public double XInitial { get; set; }
        public double XIncrement { get; set; }
        public int NumOfPoints { get; set; }
        /// <summary>
        /// Paired by index with YValues for XY waveforms; VERTICAL waveforms use only this list.
        /// </summary>
        public IEnumerable<DisplayWaveformItem> XValues { get; set; }
        public IEnumerable<DisplayWaveformItem> YValues { get; set; }

        /// <summary>
        /// A plotted point is flagged as a key point when its exact (x, y) matches a pair taken by
        /// index from these two lists.
        /// </summary>
        public IEnumerable<DisplayWaveformItem> KeyPoints_XValues { get; set; }
        public IEnumerable<DisplayWaveformItem> KeyPoints_YValues { get; set; }

        /// <summary>
        /// Must run before Refresh does anything, because it creates the list that Refresh checks
        /// for null. Calling it again rebuilds the pen, markers and visual type on the same
        /// DataSeries object, and the Contains check keeps that object from being added twice, so
        /// the list holds at most one series.
        /// </summary>
        public void CreateDataSeriesSource()
        {
            if (dataSeries == null)
            {
                dataSeries = new List<DataSeries>();
            }

            // Reading the YAxis property in the argument list creates the yAxis field before
            // CreateDataSeries reads that field, so this call order is what gives the series an
            // axis.
            DataSeries series = CreateDataSeries(this.GetWaveformVisualType(), this.YAxis);
            if (series != null && !dataSeries.Contains(series))
            {
                dataSeries.Add(series);
            }

            // The title and range updates do nothing while yAxis is null, which the YAxis access
            // above rules out here.
            UpdateYAxis();
        }

        //メンバ変数
        private List<DataSeries> dataSeries;
        /// <summary>
        /// Null until CreateDataSeriesSource runs.
        /// </summary>
        public List<DataSeries> DataSeries
        {
            get { return dataSeries; }
        }

        /// <summary>
        /// Created on first read as DoubleAxisData and shared by whichever Y axis this instance
        /// builds.
        /// </summary>
        private IAxisDataType dataConverter;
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
        private bool isShowWave = true;
        /// <summary>
        /// This setter and those of ToShowSelected and IsSelected store the flag, call
        /// UpdateChartSourceVisible and then raise the change notification.
        /// </summary>
        public bool IsShowWave
        {
            get
            {
                return isShowWave;
            }
            set
            {
                isShowWave = value;
                UpdateChartSourceVisible();
                RaisePropertyChanged("IsShowWave");
            }
        }

        private bool toShowSelected = false;
        public bool ToShowSelected
        {
            get
            {
                return toShowSelected;
            }
            set
            {
                this.toShowSelected = value;

                this.UpdateChartSourceVisible();
                this.RaisePropertyChanged("ToShowSelected");
            }
        }
        private bool isSelected = false;
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                this.isSelected = value;

                this.UpdateChartSourceVisible();
                this.RaisePropertyChanged("IsSelected");
            }
        }

        private void UpdateChartSourceVisible()
        {
        }

        /// <summary>
        /// Read when the axis is first built and again on every title update.
        /// </summary>
        public string YAxisLabel { get; set; }
        public string YAxisHelp { get; set; }

        private Axis yAxis;
        /// <summary>
        /// Built once, on first read. Title and Help come from YAxisLabel and YAxisHelp at that
        /// moment, but UpdateYAxisTitle later overwrites Title.
        /// </summary>
        public Axis YAxis
        {
            get
            {
                if (yAxis == null)
                {
                    if (this.Scaling == AxisScaling.LINEAR)
                    {
                        yAxis = new LinearYAxis(DataConverter) { Title = YAxisLabel, Help = YAxisHelp };
                    }
                    else
                    {
                        yAxis = new LogarithmicYAxis(this.DataConverter, true) { Title = YAxisLabel, Help = YAxisHelp };
                    }
                    // The title and tick labels use one fixed colour; only the tick marks take
                    // LineColor, as it is at creation, so they match the series.
                    yAxis.TitlePen = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(111, 134, 152)), 0.5);
                    yAxis.TickLabelFontSize = ChartDisplaySize.GetDisplayYAxisTickLabelFontSize();
                    yAxis.TitleFontSize = ChartDisplaySize.GetDisplayYAxisTitleFontSize();
                    yAxis.TickPen = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(this.LineColor), 0.5);
                    yAxis.TickLabelPen = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(111, 134, 152)), 0.5);
                    yAxis.MajorTickLength = ChartDisplaySize.GetYAxisMayorTickLength();
                }
                return yAxis;
            }
        }

        /// <summary>
        /// Width is 3 for emphasis and 1 otherwise, and the dash style comes from
        /// LineTypeConverter. Example: line type 17 gives (17 - 16) % 10 = 1, a Dash pen.
        /// </summary>
        public System.Windows.Media.Pen CreatePen(System.Windows.Media.Color lineColor, ulong lineType, bool emphasis)
        {
            System.Windows.Media.Pen pen = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(lineColor), emphasis ? 3 : 1);
            System.Windows.Media.DashStyle dash;
            int iWidth;
            LineTypeConverter.Convert(lineType, out dash, out iWidth);
            pen.DashStyle = dash;
            return pen;
        }

        //DataSeriesから取得できる値だがこちらでラップして使用
        public bool IsShowGraph
        {
            // False until CreateDataSeries has made the series.
            get
            {
                if (series == null)
                {
                    return false;
                }
                return series.IsVisible;
            }
            // Shows or hides the series and its Y axis together. Reading YAxis here creates the
            // axis if it does not exist yet, even when there is no series.
            set
            {
                if (series != null)
                {
                    series.IsVisible = value;
                }
                if (YAxis != null)
                {
                    YAxis.IsVisible = value;
                }
                RaisePropertyChanged("IsShowGraph");
            }
        }

        //DataSeriesから取得できる値だがこちらでラップして使用
        public System.Windows.Media.Pen SeriesPen
        {
            // Null while no series exists; the setter then only raises the notification.
            get
            {
                if (series == null)
                {
                    return null;
                }
                return series.Pen;
            }
            set
            {
                if (series != null)
                {
                    series.Pen = value;
                }
                RaisePropertyChanged("SeriesPen");
            }
        }

        //DataSeriesから取得できる値だがこちらでラップして使用
        public string SeriesName
        {
            // Returns an empty name while no series exists, and the setter drops the value in that
            // case.
            get
            {
                if (series == null)
                {
                    return "";
                }
                return series.SeriesName;
            }
            set
            {
                if (series != null)
                {
                    series.SeriesName = value;
                }
                RaisePropertyChanged("SeriesName");
            }
        }

        /// <summary>
        /// Called with the currently active item. Each axis of this series shows its grid line when
        /// the matching always flag is set, or when the active item's series uses the same axis as
        /// compared with ==; otherwise the grid line is hidden. Two waveforms sharing one X axis
        /// therefore both show X grid lines when either one is active. Axes are left untouched when
        /// this series or the axis is missing.
        /// </summary>
        public void ActiveSeriesItem(IDisplaySeriesItem activedItem, bool alwaysShowGridLineX, bool alwaysShowGridLineY)
        {
            if (!alwaysShowGridLineX)
            {
                if (this.series != null && this.series.XAxis != null
                    && activedItem != null && activedItem.Series != null && activedItem.Series.XAxis != null
                    && activedItem.Series.XAxis == this.series.XAxis)
                {
                    this.series.XAxis.ShowGridLine = true;
                }
                else if (this.series != null && this.series.XAxis != null)
                {
                    this.series.XAxis.ShowGridLine = false;
                }
            }
            else
            {
                if (this.series != null && this.series.XAxis != null)
                {
                    this.series.XAxis.ShowGridLine = true;
                }
            }

            if (!alwaysShowGridLineY)
            {
                if (this.series != null && this.series.YAxis != null
                    && activedItem != null && activedItem.Series != null && activedItem.Series.YAxis != null
                    && activedItem.Series.YAxis == this.series.YAxis)
                {
                    this.series.YAxis.ShowGridLine = true;
                }
                else if (this.series != null && this.series.YAxis != null)
                {
                    this.series.YAxis.ShowGridLine = false;
                }
            }
            else
            {
                if (this.series != null && this.series.YAxis != null)
                {
                    this.series.YAxis.ShowGridLine = true;
                }
            }
        }

        /// <summary>
        /// The one DataSeries this instance owns: created on the first CreateDataSeries call and
        /// updated on later calls.
        /// </summary>
        private DataSeries series;
        public DataSeries Series
        {
            get
            {
                return this.series;
            }
        }

        /// <summary>
        /// Reuses the existing series, so anyone holding it keeps seeing the same object. Its
        /// points are left in place and are refilled only by Refresh.
        /// </summary>
        private DataSeries CreateDataSeries(ChartVisualType visualType, Axis YAxis)
        {
            if (series == null)
            {
                series = new DataSeries();
                series.Points = new DataPoints<double, double>();
            }
            series.SeriesName = Label;
            series.VisualType = visualType;
            series.YAxis = yAxis;
            series.Pen = this.CreatePen(LineColor, this.LineType, this.Emphasis);
            series.PointMarker = this.CreatePointMarker();
            series.EmphasisPointMarker = this.CreateEmphasisPointMarker();
            // Reset to false first, so a series that was a Point series loses its markers when it
            // is rebuilt with another visual.
            series.PointMarkerVisible = false;
            if (visualType == ChartVisualType.Point)
            {
                series.PointMarkerVisible = true;
            }

            return series;
        }

        /// <summary>
        /// A filled circle in LineColor centred on the data point, with radius 5 when Emphasis is
        /// set and 2 otherwise.
        /// </summary>
        private System.Windows.Media.Drawing CreatePointMarker()
        {
            SolidColorBrush myBrush = new SolidColorBrush(this.LineColor);

            EllipseGeometry myEllipseGeometry = new EllipseGeometry
            {
                Center = new System.Windows.Point(0, 0),
                RadiusX = this.Emphasis ? 5 : 2,
                RadiusY = this.Emphasis ? 5 : 2
            };

            return new GeometryDrawing()
            {
                Brush = myBrush,
                Geometry = myEllipseGeometry,
            };
        }

        /// <summary>
        /// A filled triangle in LineColor around the point. The figure starts at (-4, 4) and runs
        /// through (4, 4) to the apex (0, -4).
        /// </summary>
        private System.Windows.Media.Drawing CreateEmphasisPointMarker()
        {
            SolidColorBrush myBrush = new SolidColorBrush(this.LineColor);

            PolyLineSegment myPolyLineSegment = new PolyLineSegment
            {
                Points = new PointCollection(new List<System.Windows.Point>() { new System.Windows.Point(4, 4), new System.Windows.Point(0, -4) }),
            };

            PathFigure myPathFigure = new PathFigure()
            {
                StartPoint = new System.Windows.Point(-4, 4),

                Segments = new PathSegmentCollection(new List<PathSegment>()
                    {
                        myPolyLineSegment,
                    })
            };

            PathGeometry myPathGeometry = new PathGeometry(new List<PathFigure>() { myPathFigure });

            return new GeometryDrawing()
            {
                Brush = myBrush,
                Geometry = myPathGeometry,
            };
        }

        //プレゼンテーション
        private ChartVisualType GetWaveformVisualType()
        {
            // HORIZONTAL and VERTICAL map to bar visuals. Every other waveform type draws a line,
            // or points when LineType is 4.
            ChartVisualType visualType = ChartVisualType.Line;
            if (WaveformType == DisplayWaveformType.HORIZONTAL)
            {
                visualType = ChartVisualType.XAxisBar;
            }
            else if (WaveformType == DisplayWaveformType.VERTICAL)
            {
                visualType = ChartVisualType.YAxisBar;
            }
            else
            {
                if (this.LineType == 4)
                {
                    visualType = ChartVisualType.Point;
                }
            }

            return visualType;
        }

        //リフレッシュ
        public override void Refresh()
        {
            // A null list means CreateDataSeriesSource has not run yet, so there is nothing to
            // fill.
            if (this.dataSeries == null)
            {
                return;
            }

            // The axis title and range follow Label, Unit, MinValue and MaxValue on every refresh,
            // before the empty-list check.
            UpdateYAxis();
            if (DataSeries.Count == 0)
            {
                return;
            }
            // Clearing and refilling happen under one lock, so two refreshes cannot interleave
            // their points.
            lock (locker)
            {
                // Only the first series is filled; this class adds at most one.
                DataSeries[0].Points.Clear();
                switch (WaveformType)
                {
                    case DisplayWaveformType.XY:
                        UpdataXYData();
                        break;
                    case DisplayWaveformType.YT:
                        UpdataYTData();
                        break;
                    case DisplayWaveformType.HORIZONTAL:
                        UpdataHorizontalData();
                        break;
                    case DisplayWaveformType.VERTICAL:
                        UpdataVerticalData();
                        break;
                    default: //Nop:OBJECT型とSCATTER型は未対応のためここには入ってこない
                        break;
                }
            }
        }

        private void UpdateYAxis()
        {
            UpdateYAxisTitle();
            UpdateYAxisRange();
        }

        /// <summary>
        /// MinValue and MaxValue are copied to whichever concrete axis type yAxis is. While yAxis
        /// is null both casts fail and nothing happens.
        /// </summary>
        private void UpdateYAxisRange()
        {
            LinearYAxis linearYAxis = yAxis as LinearYAxis;
            if (linearYAxis != null)
            {
                linearYAxis.MinValue = this.MinValue;
                linearYAxis.MaxValue = this.MaxValue;
            }

            LogarithmicYAxis log10YAxis = yAxis as LogarithmicYAxis;
            if (log10YAxis != null)
            {
                log10YAxis.MinValue = this.MinValue;
                log10YAxis.MaxValue = this.MaxValue;
            }
        }

        private void UpdateYAxisTitle()
        {
            UpdateYAxisTitle(this.InfoType);
        }

        private DisplayInfoTypes infoType = DisplayInfoTypes.ALLINFO;
        /// <summary>
        /// ALLINFO by default; setting it rewrites the axis title right away.
        /// </summary>
        public DisplayInfoTypes InfoType
        {
            set
            {
                this.infoType = value;
                UpdateYAxisTitle(this.infoType);
            }
            get
            {
                return infoType;
            }
        }

        /// <summary>
        /// Composes Label and YAxisLabel according to the info type and appends Unit in brackets
        /// when one is set. Example: Label "Flow", YAxisLabel "Rate" and Unit "m3/h" give "Flow :
        /// Rate[m3/h]" for ALLINFO, "Flow[m3/h]" for WAVEFORMINFO and "Rate[m3/h]" for YAXISINFO.
        /// </summary>
        private void UpdateYAxisTitle(DisplayInfoTypes type)
        {
            if (yAxis == null)
            {
                return;
            }
            else
            {
                string unit = this.Unit;
                string tRet = "";
                switch (type)
                {
                    case DisplayInfoTypes.ALLINFO:
                        // With either part empty the two are joined without the separator, so
                        // Label "Flow" alone gives "Flow".
                        if (string.IsNullOrEmpty(Label) || string.IsNullOrEmpty(this.YAxisLabel))
                        {
                            tRet = Label + this.YAxisLabel;
                        }
                        else
                        {
                            tRet = string.Format(@"{0} : {1}", Label, this.YAxisLabel);
                        }
                        break;
                    case DisplayInfoTypes.WAVEFORMINFO:
                        tRet = Label;
                        break;

                    case DisplayInfoTypes.YAXISINFO:
                        tRet = this.YAxisLabel;
                        break;
                }

                string Title = string.IsNullOrEmpty(unit) ? string.Format(@"{0}", tRet) : string.Format(@"{0}[{1}]", tRet, unit);
                this.yAxis.Title = Title;
            }
        }

        //シリーズデータ更新(XY)
        private void UpdataXYData()
        {
            // Without both lists the series stays empty, because Refresh has already cleared it.
            if (XValues == null || YValues == null)
            {
                return;
            }

            // Pairs are made by index up to the shorter list, so 5 X values and 3 Y values give 3
            // points.
            int numOfPoints = XValues.Count();
            if (numOfPoints > YValues.Count())
            {
                numOfPoints = YValues.Count();
            }

            for (int i = 0; i < numOfPoints; i++)
            {
                double xValue = XValues.ElementAt(i).ItemValue;
                double yValue = YValues.ElementAt(i).ItemValue;
                // Each point is checked against the key-point lists and marked with Good quality.
                DataSeries[0].Points.Add(new DataPoint<double, double>(xValue, yValue,this.IsKeyPoints(xValue,yValue), DataQuality.Good));
            }
        }

        //シリーズデータ更新(Y-T)
        private void UpdataYTData()
        {
            // Without Y values the series stays empty after Refresh's clear.
            if (YValues == null)
            {
                return;
            }

            int numOfPoints = YValues.Count();
            for (int i = 0; i < numOfPoints; i++)
            {
                
                // Evenly spaced X: XInitial 10 and XIncrement 0.5 give 10, 10.5 and 11 for the
                // first three points.
                double xValue = XInitial + XIncrement * i;
                double yValue = YValues.ElementAt(i).ItemValue;
                DataSeries[0].Points.Add(new DataPoint<double, double>(xValue, yValue,this.IsKeyPoints(xValue,yValue), DataQuality.Good));
            }
        }

        //シリーズデータ生成Vertical(X-Y1...Yk)
        private void UpdataVerticalData()
        {
            if (XValues == null)
            {
                return;
            }

            int numOfPoints = XValues.Count();
            for (int i = 0; i < numOfPoints; i++)
            {
                double xValue = XValues.ElementAt(i).ItemValue;
                // The value's index becomes its Y position, so values stack at 0, 1, 2, and so on.
                // Key points are never flagged for bar data.
                double yvalue = (double)i;

                DataSeries[0].Points.Add(new DataPoint<double, double>(xValue, yvalue, false, DataQuality.Good));
            }
        }

        //シリーズデータ生成Horizontal(X1...Xk-Y)
        private void UpdataHorizontalData()
        {
            if (YValues == null)
            {                
                return;
            }

            int numOfPoints = YValues.Count();
            for (int i = 0; i < numOfPoints; i++)
            {
                // The index becomes the X position and the value becomes the bar's Y, the mirror
                // of the vertical case.
                double xValue = (double)i;
                double yvalue = YValues.ElementAt(i).ItemValue;
                
                DataSeries[0].Points.Add(new DataPoint<double, double>(xValue, yvalue, false, DataQuality.Good));
            }
        }

        //グリッド表示用データ
        private GridValueData<EDDLGraphDataValue> GetVerticalData()
        {
            // Builds the same pairs as UpdataVerticalData for the grid, with captions naming the
            // columns. An empty value list is returned when XValues is null.
            GridValueData<EDDLGraphDataValue> ret = new GridValueData<EDDLGraphDataValue>();
            ret.XCaption = new GridValueCaption() { Caption = "X" };
            ret.YCaption = new GridValueCaption() { Caption = "Index" };

            if (XValues == null)
            {
                return ret;
            }

            int numOfPoints = XValues.Count();
            for (int i = 0; i < numOfPoints; i++)
            {
                double xValue = XValues.ElementAt(i).ItemValue;
                double yvalue = (double)i;

                ret.Values.Add(new EDDLGraphDataValue(xValue, yvalue));
            }

            return ret;
        }

        //グリッド表示用データ
        private GridValueData<EDDLGraphDataValue> GetHorizontalData()
        {
            // Index in the X column and value in the Y column, matching UpdataHorizontalData.
            GridValueData<EDDLGraphDataValue> ret = new GridValueData<EDDLGraphDataValue>();
            ret.XCaption = new GridValueCaption() { Caption = "Index" };
            ret.YCaption = new GridValueCaption() { Caption = "Y" };

            if (YValues == null)
            {
                return ret;
            }

            int numOfPoints = YValues.Count();
            for (int i = 0; i < numOfPoints; i++)
            {
                double xValue = (double)i;
                double yvalue = YValues.ElementAt(i).ItemValue;

                ret.Values.Add(new EDDLGraphDataValue(xValue, yvalue));
            }

            return ret;
        }

        //グリッド表示用データ
        private GridValueData<EDDLGraphDataValue> GetYTData()
        {
            GridValueData<EDDLGraphDataValue> ret = new GridValueData<EDDLGraphDataValue>();
            ret.XCaption = new GridValueCaption() { Caption = "X" };
            ret.YCaption = new GridValueCaption() { Caption = "Y" };

            if (YValues == null)
            {
                return ret;
            }

            int numOfPoints = YValues.Count();
            for (int i = 0; i < numOfPoints; i++)
            {
                // X is computed the same way as in UpdataYTData, so grid rows and plotted points
                // line up.
                double xValue = XInitial + XIncrement * i;
                double yvalue = YValues.ElementAt(i).ItemValue;

                ret.Values.Add(new EDDLGraphDataValue(xValue, yvalue));
            }

            return ret;
        }

        //グリッド表示用データ
        private GridValueData<EDDLGraphDataValue> GetXYData()
        {
            GridValueData<EDDLGraphDataValue> ret = new GridValueData<EDDLGraphDataValue>();
            ret.XCaption = new GridValueCaption() { Caption = "X" };
            ret.YCaption = new GridValueCaption() { Caption = "Y" };

            if (XValues == null || YValues == null)
            {
                return ret;
            }

            // Truncated to the shorter list exactly as the plotted XY series is.
            int numOfPoints = XValues.Count();
            if (numOfPoints > YValues.Count())
            {
                numOfPoints = YValues.Count();
            }

            for (int i = 0; i < numOfPoints; i++)
            {
                double xValue = XValues.ElementAt(i).ItemValue;
                double yValue = YValues.ElementAt(i).ItemValue;

                ret.Values.Add(new EDDLGraphDataValue(xValue, yValue));
            }

            return ret;
        }

        //キーポイントか?
        bool IsKeyPoints(double x,double y)
        {
            // Without both key-point lists, no point is a key point.
            if (this.KeyPoints_XValues == null || this.KeyPoints_YValues == null)
            {
                return false;
            }

            // Key points pair X and Y by index up to the shorter list, the same way XY data does.
            int numOfPoints = this.KeyPoints_XValues.Count();

            if (numOfPoints > this.KeyPoints_YValues.Count())
            {
                numOfPoints = this.KeyPoints_YValues.Count();
            }

            for (int i = 0; i < numOfPoints; i++)
            {
                double xValue = this.KeyPoints_XValues.ElementAt(i).ItemValue;
                double yValue = this.KeyPoints_YValues.ElementAt(i).ItemValue;

                // Equality is exact: with key point (1.0, 2.0), a plotted (1.0, 2.0) matches but
                // (1.0, 2.0000001) does not. NaN coordinates never match.
                if (double.IsNaN(x) == false && double.IsNaN(y) == false
                    && x == xValue && y == yValue)
                {
                    return true;
                }
            }

            return false;
        }

        
        #region ユーザグラフダイアログからのView部操作
        /// <summary>
        /// Converts the two pixel positions to axis values and fixes the axis range to them. The
        /// larger pixel value becomes the start, whatever order the caller passes them in. Nothing
        /// happens unless the Y axis exists and is an AdaptiveRangeAxis.
        /// </summary>
        public void SetSelectedRange(double yStart, double yEnd)
        {
            AdaptiveRangeAxis range = yAxis as AdaptiveRangeAxis;
            if (range != null)
            {
                object start = yAxis.FromPixels((yEnd > yStart) ? yEnd : yStart);
                object end = yAxis.FromPixels((yEnd > yStart) ? yStart : yEnd);
                range.FixRangeTo(start, end);
            }
        }

        /// <summary>
        /// Undoes SetSelectedRange on an adaptive axis; other axis types are ignored.
        /// </summary>
        public void ReleaseSelectedRange()
        {
            AdaptiveRangeAxis range = yAxis as AdaptiveRangeAxis;
            if (range != null)
            {
                range.ReleaseFixRange();
            }
        }
        #endregion

        /// <summary>
        /// Returns one grid table for each of the four plotted waveform types; any other type
        /// yields an empty array.
        /// </summary>
        internal GridValueData<EDDLGraphDataValue>[] GetGridValueData()
        {
            List<GridValueData<EDDLGraphDataValue>> ret = new List<GridValueData<EDDLGraphDataValue>>();

            switch (WaveformType)
            {
                case DisplayWaveformType.XY:
                    ret.Add(GetXYData());
                    break;

                case DisplayWaveformType.YT:
                    ret.Add(GetYTData());
                    break;

                case DisplayWaveformType.HORIZONTAL:
                    ret.Add(GetHorizontalData());
                    break;

                case DisplayWaveformType.VERTICAL:
                    ret.Add(GetVerticalData());
                    break;
            }

            return ret.ToArray();
        }

        /// <summary>
        /// The lock object that Refresh holds while clearing and refilling points.
        /// </summary>
        private object locker = new object();

        public bool IsYAxisAutoScale
        {
            get
            {
                // False when the axis is missing or is not adaptive.
                AdaptiveRangeAxis range = yAxis as AdaptiveRangeAxis;
                if (range == null)
                {
                    return false;
                }
                return range.IsAutoScale;
            }
        }

        public void ChangeYAxisToAutoScale(bool isAutoScale)
        {
            // This method and ReleaseYAxisAutoScale forward to the adaptive Y axis and are ignored
            // for any other axis type.
            AdaptiveRangeAxis range = yAxis as AdaptiveRangeAxis;
            if(range!= null)
            {
                range.ChanageAutoScale(isAutoScale);
            }
        }

        public void ReleaseYAxisAutoScale()
        {
            AdaptiveRangeAxis range = yAxis as AdaptiveRangeAxis;
            if (range != null)
            {
                range.ReleaseAutoScale();
            }
        }
    }

    /// <summary>
    /// One sample. DisplayWaveform reads only ItemValue, for both plotting and the grid.
    /// </summary>
    public class DisplayWaveformItem
    {
        public string Label { get; set; }

        public double ItemValue { get; set; }

        public IValueFormat ValueFormat { get; set; }

        public virtual void Refresh()
        {
        }
    }
}
