/*
 * Builds and feeds a strip chart of three sound level traces plotted against time. Initial creates
 * one time X axis, one Y axis set to 0 to 150 and three line series that all share those two axes.
 * It must run before SetPackedData, which picks the series by position. The chart control becomes
 * known only after the view binds ChartCtrlBehavior. From then on, its dispatcher carries point
 * updates and change notifications onto the UI thread. Each SetPackedData call discards every
 * point and replots the whole list relative to the first entry's timestamp.
 */
using QualeNor.Common.WN100.Common;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using Welbetor.Dtm.EddlViewControl.Charting;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace QualeNor.SoundLevel.WN100.ViewModel
{
    public class SoundLevelTrendViewModel : ObservableObject
    {
        #region properties

        // Behaviors
        private AttachedBehavior<Chart> chartCtrlBehavior;

        // X/Y axes
        private ObservableCollection<Axis> xAxes;
        private ObservableCollection<Axis> yAxes;
        private ObservableCollection<DataSeries> dataSeries;
        private QualeNor.Common.WN100.Common.ChartDateTimeAxisData xAxisDataConverter;
        /// <summary>
        /// Holds the construction time until SetPackedData replaces it. It becomes the first
        /// sample's timestamp, or the current time when the list is empty.
        /// </summary>
        private DateTime startTime = DateTime.Now;


        /// <summary>
        /// Represents the behavior that can be attached to any framework element
        /// </summary>
        public AttachedBehavior<Chart> ChartCtrlBehavior
        {
            get
            {
                if (chartCtrlBehavior == null)
                {
                    // Created once, on first read. The bind and unbind handlers do nothing, so the
                    // only link to the chart is AttachedObject, which ChartControl and RefreshView
                    // read.
                    this.chartCtrlBehavior = new AttachedBehavior<Chart>()
                    {
                        OnBinding = c =>
                        {
                        },
                        OnUnbinding = c =>
                        {
                        },
                    };
                }

                return chartCtrlBehavior;
            }
        }

        #region XAxes object for Chart Control

        /// <summary>
        /// X axes collection
        /// </summary>
        public ObservableCollection<Axis> XAxes
        {
            get
            {
                return xAxes;
            }
            set
            {
                xAxes = value;
                // Assigning a new collection queues a replot through RefreshView. Initial writes
                // the backing fields directly, so building the axes there queues no refresh.
                RefreshView();
            }
        }

        #endregion

        #region YAxes object for Chart Control

        /// <summary>
        /// Y axes collection
        /// </summary>
        public ObservableCollection<Axis> YAxes
        {
            get
            {
                return yAxes;
            }
            set
            {
                yAxes = value;
                RefreshView();
            }
        }

        #endregion

        #region DataSeries object for Chart Control

        public ObservableCollection<DataSeries> DataSeries
        {
            get
            {
                return dataSeries;
            }
            set
            {
                dataSeries = value;
                RefreshView();
            }
        }

        #endregion

        public QualeNor.Common.WN100.Common.ChartDateTimeAxisData XAxisDataConverter
        {
            get
            {
                // Created on first use, which happens inside Initial when the X axis is built. The
                // same instance is returned every time after that.
                if (xAxisDataConverter == null)
                {
                    xAxisDataConverter = new QualeNor.Common.WN100.Common.ChartDateTimeAxisData();
                }
                return xAxisDataConverter;
            }
        }

        /// <summary>
        /// Formats the X axes labels with custom delegate
        /// </summary>
        /// <param name="value">axes value</param>
        /// <returns>Formatted string</returns>
        private string FormatReadTimeXAxisLabel(object value)
        {
            // This overload matches the CustomFormatter delegate assigned in Initial and always
            // asks for clock-time labels.
            return FormatReadTimeXAxisLabel(value, true);
        }

        private string FormatReadTimeXAxisLabel(object value, bool showPCTime)
        {
            // Values of any other type get an empty label.
            if (value is QualeNor.Common.WN100.Common.ChartDateTime)
            {
                var t = (QualeNor.Common.WN100.Common.ChartDateTime)value;
                if (showPCTime)
                {
                    // Adds the stored offset back to the start time to get the sample's clock
                    // time. It then formats a full date and time and keeps the eight characters
                    // from index 11, which are the HH:mm:ss part after the ten-character date and
                    // a space. The slash replacement only changes the date part that is cut away.
                    return (t.StartTime + t.TimeSpan).ToString("yyyy-MM-dd HH:mm:ss").Replace("-", "/").Substring(11, 8);
                }
                else
                {
                    return t.TimeSpan.Seconds.ToString("yyyy-MM-dd HH:mm:ss").Replace("-", "/");
                }
            }
            return "";
        }

        /// <summary>
        /// DataXAxis start time
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
            }
        }

        private double? GetMinMayjorTickInterval()
        {
            // Returns one second in TimeSpan ticks, 10,000,000. Initial passes it to the X axis as
            // MinMajorTickInterval.
            TimeSpan ts = TimeSpan.FromSeconds(1);
            return ts.Ticks;
        }
        #endregion

        #region method

        /// <summary>
        /// Initial 
        /// </summary>
        public void Initial()
        {
            //// Initialize X axes data collection with a default linear axis
            this.xAxes = new ObservableCollection<Axis>
            {
                new StripLinearXAxis(this.XAxisDataConverter)
                {
                    // The formatter turns each tick value into an HH:mm:ss label. The display
                    // length treats RefreshInterval times ScreenPointsCount as milliseconds:
                    // TimeSpan counts 10,000 ticks per millisecond, and the L suffix keeps the
                    // product in 64-bit arithmetic. For example, 500 times 120 gives 60,000 ms, a
                    // one-minute window. SoundLevelViewModel later overwrites this length from its
                    // own refresh interval.
                    CustomFormatter = FormatReadTimeXAxisLabel,
                    MinMajorTickInterval = GetMinMayjorTickInterval(),
                    DisplayLength = new TimeSpan(SettingsConst.RefreshInterval * SettingsConst.ScreenPointsCount*10000L),
                    Title = "Time",
                    TitlePen = new Pen(SettingsConst.Black, 1.0),
                    TitleFontSize = 16,
                    TickLabelPen = new Pen(SettingsConst.Black, 1.0),
                    TickPen = new Pen(SettingsConst.TicksBlue, 2.0),
                    ShowMinorTick = true
                },
            };

            //// Y axes data collection

            this.yAxes = new ObservableCollection<Axis>
            {
                new LinearYAxis(new DoubleAxisData())
                {
                    // The 0 to 150 range sits on the one Y axis that all three series use, so the
                    // three levels share a single scale.
                    TickPen = new Pen(SettingsConst.TicksBlue, 2.0),
                    TitlePen = new Pen(SettingsConst.Black, 1.0),
                    MaxValue = 150,
                    MinValue = 0,
                    TickLabelPen = new Pen(SettingsConst.Black, 1.0),
                    TickLabelFontSize = 12,
                    MajorTickLength = 10,
                    TilePosition = AxisPosition.Primary,
                    AxisPosition = AxisPosition.Left,
                    TitleFontSize = 16,
                    ShowMinorTick = false,
                    IsVisible = true,
                    Title = "Sound Level [dB]",
                }
            };

            //// Initialize a time series with empty data points collection

            this.dataSeries = new ObservableCollection<DataSeries>
                {
                    new DataSeries ()
                    {
                        // Series order matters: SetPackedData fills index 0 from La, index 1 from
                        // Lc and index 2 from Lcp. Reordering these entries would change which
                        // reading each colour and name shows. XAxes[0] and YAxes[0] are valid here
                        // only because the axis collections are assigned just above.
                        Pen = new Pen(SettingsConst.Red, 2.0),
                        VisualType = ChartVisualType.Line,
                        SeriesName = "LAEQT",
                        Points = new DataPoints<QualeNor.Common.WN100.Common.ChartDateTime, float>(),
                        XAxis = this.XAxes[0],
                        YAxis = this.YAxes[0],
                        PlotFlowAxisOption = PlotFlowAxisOptions.PrimaryXPrimaryY,
                        // Point marker
                        PointMarker = new GeometryDrawing()
                        {
                            Brush = SettingsConst.Red,
                            Geometry = new EllipseGeometry(new System.Windows.Point(0, 0), 2.5, 2.5),
                        },
                    },
                    new DataSeries ()
                    {
                        Pen = new Pen(SettingsConst.Blue, 2.0),
                        VisualType = ChartVisualType.Line,
                        SeriesName = "LCEQT",
                        Points = new DataPoints<QualeNor.Common.WN100.Common.ChartDateTime, float>(),
                        XAxis = this.XAxes[0],
                        YAxis = this.YAxes[0],
                        PlotFlowAxisOption = PlotFlowAxisOptions.PrimaryXPrimaryY,
                        //// Point marker
                        PointMarker = new GeometryDrawing()
                        {
                            Brush = SettingsConst.Blue,
                            Geometry = new EllipseGeometry(new System.Windows.Point(0, 0), 2.5, 2.5),
                        }
                    },
                    new DataSeries ()
                    {
                        Pen =  new Pen(SettingsConst.Green, 2.0),
                        VisualType = ChartVisualType.Line,
                        SeriesName = "LCPEAK",
                        Points = new DataPoints<QualeNor.Common.WN100.Common.ChartDateTime, float>(),
                        XAxis = this.XAxes[0],
                        YAxis = this.YAxes[0],
                        PlotFlowAxisOption = PlotFlowAxisOptions.PrimaryXPrimaryY,
                        //// Point marker
                        PointMarker = new GeometryDrawing()
                        {
                            Brush = SettingsConst.Green,
                            Geometry = new EllipseGeometry(new System.Windows.Point(0, 0), 2.5, 2.5),
                        }
                    },
                };


        }

        /// <summary>
        /// Refreshes the view
        /// </summary>
        public void RefreshView()
        {
            // The notifications and the chart redraw are queued on the chart's dispatcher, and
            // BeginInvoke returns at once, so callers do not wait for the redraw. When no chart is
            // attached yet, the request is dropped rather than deferred.
            this.DispatcherExcuteAction(() =>
            {
                this.RaisePropertyChanged("XAxes");
                this.RaisePropertyChanged("YAxes");
                this.RaisePropertyChanged("DataSeries");
                chartCtrlBehavior.AttachedObject.Refresh();
            });

        }

        /// <summary>
        /// Encapsulates the call within a dispatcher thread invocation mechanism which is
        /// critical for updating the UI thread from background thread
        /// </summary>
        /// <param name="act">Action delegate to update the UI</param>
        private void DispatcherExcuteAction(System.Action act)
        {
            // Without a dispatcher the action is discarded; it is not run on the calling thread.
            if (this.ChartControlDispatcher != null)
            {
                this.ChartControlDispatcher.BeginInvoke(act);
            }
        }

        /// <summary>
        /// Gets the Iviz chart control dispatcher instance
        /// </summary>
        private Dispatcher ChartControlDispatcher
        {
            get
            {
                return this.ChartControl != null ? (this.ChartControl).Dispatcher : null;
            }
        }

        private Chart ChartControl
        {
            get
            {
                // Returns null until the view has bound the behavior to a chart. It reads the
                // field rather than the ChartCtrlBehavior getter, so no behavior is created as a
                // side effect.
                if ((this.chartCtrlBehavior != null) && (this.chartCtrlBehavior.AttachedObject != null))
                {
                    return this.chartCtrlBehavior.AttachedObject;
                }

                return null;
            }
        }

        /// <summary>
        /// Sets the packed data
        /// </summary>
        /// <param name="packedDataList">Packed data collection</param>
        public void SetPackedData(System.Collections.Generic.IList<QualeNor.Common.WN100.Models.PackedData> packedDataList)
        {
            // Point collections are read by the chart on its UI thread, so they are changed there too.
            var dispatcher = this.ChartControlDispatcher;
            // When called from another thread, the method re-enters itself on the UI thread with a
            // copy of the list, so the caller may keep changing its own list after this returns.
            // On the UI thread, or with no chart attached, the work runs right here.
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                var snapshot = packedDataList.ToList();
                dispatcher.BeginInvoke((System.Action)(() => SetPackedData(snapshot)));
                return;
            }

            //// Clear the series
            foreach (var item in DataSeries)
            {
                // Every series is emptied first, so each call replots the full list rather than
                // appending to it.
                item.Points.Clear();
            }

            //// Get the timestamp of the first point and set the series min range value to it

            if (packedDataList.Count == 0)
            {
                this.StartTime = DateTime.Now;
            }
            else
            {
                // The first entry becomes the zero point. With entries stamped 10:00:00 and
                // 10:00:05, the points hold offsets of 0 and 5 seconds from that start.
                this.StartTime = Convert.ToDateTime(packedDataList.First().TimeStamp);
            }
            

            // Each pass adds one point to every series, so all three series always hold the same
            // number of points with identical X values. The timestamp text is parsed again for
            // each series.
            for (int i = 0; i < packedDataList.Count; i++)
            {
                DataSeries[0].Points.Add(new DataPoint<QualeNor.Common.WN100.Common.ChartDateTime, float>(
                    new QualeNor.Common.WN100.Common.ChartDateTime(StartTime, Convert.ToDateTime(packedDataList[i].TimeStamp)),
                    packedDataList[i].La));

                DataSeries[1].Points.Add(new DataPoint<QualeNor.Common.WN100.Common.ChartDateTime, float>(
                    new QualeNor.Common.WN100.Common.ChartDateTime(StartTime, Convert.ToDateTime(packedDataList[i].TimeStamp)),
                    packedDataList[i].Lc));

                DataSeries[2].Points.Add(new DataPoint<QualeNor.Common.WN100.Common.ChartDateTime, float>(
                    new QualeNor.Common.WN100.Common.ChartDateTime(StartTime, Convert.ToDateTime(packedDataList[i].TimeStamp)),
                    packedDataList[i].Lcp));
            }
            //// Refresh the XAxis range
            this.RefreshView();
        }

        
        #endregion
    }
}
