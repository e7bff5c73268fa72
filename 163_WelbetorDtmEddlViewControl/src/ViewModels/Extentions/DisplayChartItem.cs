/*
 * Holds the time-stamped samples of one chart line and turns them into a drawable DataSeries.
 * StoreValues appends the current ItemValue to a history kept in strictly increasing time order
 * and capped at fifty thousand entries. UpdateDatePoints later copies the part of that history
 * inside the display window into the series points. CreateDataSeries must run first: before it,
 * the series-backed properties return defaults and UpdateDatePoints does nothing. The history is
 * locked on the list itself, while filling the points takes the separate locker object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Welbetor.Dtm.EddlViewControl.Charting;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.DashBoard;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    /// <summary>
    /// CompareTo looks only at the time, so two samples with equal times and different values
    /// compare as 0.
    /// </summary>
    public struct EDDLChartDataValue:IComparable<EDDLChartDataValue>
    {
        private double value;
        private DateTime time;

        public EDDLChartDataValue(double val, DateTime t)
        {
            this.value = val;
            this.time = t;
        }

        public double Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        public DateTime Time
        {
            get { return time; }
            set { time = value; }
        }

        public int CompareTo(EDDLChartDataValue other)
        {
            if (other.Time == Time)
            {
                return 0;
            }
            else if(Time>other.Time)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
    }

    public class DisplayChartItem : ObservableObject,IDisplaySeriesItem
    {

        private DataSeries series;
        /// <summary>
        /// StoreValues drops the oldest entry once the history reaches this size.
        /// </summary>
        public readonly long MAX_HISTORYVALUE_COUNT = 50000;
        public string Label { get; set; }
        public Color LineColor { get; set; }
        public ulong LineType { get; set; }
        public IValueFormat ValueFormat { get; set; }


        public EDDLChartDataValue ItemValue { get; set; }
        public List<EDDLChartDataValue> HistoryValues { get; set; }


        private Object locker = new Object();
        /// <summary>
        /// Records ItemValue only when it is at or after startTime and strictly later than the last
        /// stored sample, so repeated calls without a new reading add nothing. With the last stored
        /// time 10:00:05, a value stamped 10:00:05 is skipped and one stamped 10:00:06 is appended.
        /// </summary>
        public virtual void StoreValues(DateTime startTime)
        {
            // Double-checked creation, so concurrent first calls share one list.
            if (HistoryValues == null)
            {
                lock (locker)
                {
                    if (HistoryValues == null)
                    {
                        HistoryValues = new List<EDDLChartDataValue>();
                    }
                }
            }
            lock (HistoryValues)
            {
                if (ItemValue.Time >= startTime)
                {
                    if (HistoryValues.Count == 0 || HistoryValues.Last().CompareTo(ItemValue) < 0)
                    {
                        // At 50000 entries the oldest is removed before the new one is added, so
                        // the count never passes the cap.
                        if (HistoryValues.Count >= MAX_HISTORYVALUE_COUNT)
                        {
                            HistoryValues.RemoveAt(0);
                        }
                        HistoryValues.Add(ItemValue);
                    }
                }
            }
        }

        #region "IDisplaySeriesItem"


        /// <summary>
        /// Until CreateDataSeries has run, these getters return false, null or an empty name, and
        /// the setters drop the value but still raise the change notification.
        /// </summary>
        public bool IsShowGraph
        {
            get
            {
                if (series == null)
                {
                    return false;
                }

                return series.IsVisible;
            }

            set
            {
                if (series != null)
                {
                    series.IsVisible = value;
                }
                RaisePropertyChanged("IsShowGraph");
            }
        }

        public Pen SeriesPen
        {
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

        public string SeriesName
        {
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
        /// A grid line is shown on this series' axis when its always-show flag is set, or when the
        /// active item's series uses the same axis; otherwise it is hidden. A null active item, or
        /// one without a series, hides both unless forced.
        /// </summary>
        public void ActiveSeriesItem(IDisplaySeriesItem activedItem,
            bool alwaysShowGridLineX, bool alwaysShowGridLineY)
        {
            if (series != null && series.XAxis != null)
            {
                if (!alwaysShowGridLineX)
                {
                    if (activedItem != null && activedItem.Series != null
                                            && activedItem.Series.XAxis != null &&
                                            activedItem.Series.XAxis == series.XAxis)
                    {
                        series.XAxis.ShowGridLine = true;
                    }
                    else
                    {
                        series.XAxis.ShowGridLine = false;
                    }
                }
                else
                {
                    series.XAxis.ShowGridLine = true;
                }
            }

            if (series != null && series.YAxis != null)
            {
                if (!alwaysShowGridLineY)
                {
                    if (activedItem != null && activedItem.Series != null
                                            && activedItem.Series.YAxis != null &&
                                            activedItem.Series.YAxis == series.YAxis)
                    {
                        series.YAxis.ShowGridLine = true;
                    }
                    else
                    {
                        series.YAxis.ShowGridLine = false;
                    }
                }
                else
                {
                    series.YAxis.ShowGridLine = true;
                }
            }
        }
        #endregion

        #region

        public DataSeries Series
        {
            get { return series; }
        }
        #endregion

        /// <summary>
        /// The series is created once and then reused: each call replaces name, visual type, Y
        /// axis, pen and marker but keeps the points. Markers have radius 3 when emphasised and 2
        /// otherwise, and are visible only for the Point type.
        /// </summary>
        public DataSeries CreateDataSeries(ChartVisualType visualType, Axis yAxis, bool emphasis)
        {
            if (series == null)
            {
                series = new DataSeries();
                series.Points = new DataPoints<ChartDateTime, double>();
            }
            series.SeriesName = Label;
            series.VisualType = visualType;
            series.YAxis = yAxis;
            series.Pen = CreatePen(LineColor, LineType, emphasis);

            series.PointMarker = new GeometryDrawing
            {
                Brush = new SolidColorBrush(LineColor),
                Geometry = new EllipseGeometry { Center = new Point(0, 0), RadiusX =(emphasis? 3: 2),RadiusY=(emphasis? 3: 2)}
            };

            series.PointMarkerVisible = false;

            if (visualType == ChartVisualType.Point)
            {
                series.PointMarkerVisible = true;
            }
            return series;
        }


        /// <summary>
        /// Thickness is clamped to at least 1 and adds 0.15 to the width per step: thickness 3
        /// gives 1 + 0.15 × 2 = 1.3. Emphasis replaces this with a fixed 2.5.
        /// </summary>
        public virtual Pen CreatePen(Color lineColor, ulong lineType, bool emphasis)
        {
            DashStyle dashStyle;
            int thickness;
            LineTypeConverter.Convert(lineType, out dashStyle, out thickness);
            thickness = thickness <= 0 ? 1 : thickness;

            double shickTime = 1 + 0.15*(thickness-1);
            shickTime = emphasis ? 2.5 : shickTime;

            return new Pen(new SolidColorBrush(lineColor), shickTime) { DashStyle = dashStyle };
        }

        /// <summary>
        /// The window is measured back from the newest stored sample, not from startTime, and up to
        /// three older samples are kept too. With the newest at 100 s and a 60 s window, every
        /// sample from 40 s on is kept plus the next three older ones.
        /// </summary>
        public void UpdateDatePoints(DateTime startTime, TimeSpan displayTimeLength)
        {
            if (series == null || series.Points == null)
            {
                return;
            }
            series.Points.Clear();

            List<EDDLChartDataValue> newvalues = new List<EDDLChartDataValue>();

            if (HistoryValues != null && HistoryValues != null)
            {
                lock (HistoryValues)
                {
                    int count = HistoryValues.Count;
                    if (count > 0)
                    {
                        var datetimecheckEndTime = HistoryValues.Last().Time;

                        int dropCount = 3;//Select the number of points outside the range of display time

                        int dropIndex = 0;

                        // The history is in time order, so once a sample falls outside the window
                        // all older ones do too, and the walk can stop after the extra three.
                        for (int i = count - 1; i >= 0; i--)
                        {
                            var vl = HistoryValues.ElementAt(i);

                            if (datetimecheckEndTime - vl.Time <= displayTimeLength)
                            {
                                newvalues.Add(vl);
                            }
                            else
                            {
                                // Post-increment: out-of-window samples at counts 0, 1 and 2 are
                                // added, and the fourth ends the walk.
                                if (dropIndex++ >= dropCount)
                                {
                                    break;
                                }
                                newvalues.Add(vl);
                            }

                        }
                    }
                }
            }
            if (newvalues != null && newvalues.Count > 0)
            {
                lock (locker)
                {
                    int count = newvalues.Count;
                    // newvalues is newest first, so it is read backwards to add the points in
                    // ascending time.
                    for (int i = count - 1; i >= 0; i--)
                    {
                        series.Points.Add(new DataPoint<ChartDateTime, double>(
                            new ChartDateTime(startTime, newvalues.ElementAt(i).Time),
                                                        newvalues.ElementAt(i).Value));
                                            }
                }

            }
        }
    }
}
