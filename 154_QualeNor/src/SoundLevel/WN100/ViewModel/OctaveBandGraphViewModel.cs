/*
 * Drives a column chart of one packed measurement. The octave bands form one series, and the La,
 * Lc and Lcp levels each get a series holding a single nonzero bar placed after the bands. Initial
 * must be called first, because SetPackedData indexes DataSeries[0] through DataSeries[3]. The
 * chart is reachable only after the view binds ChartCtrlBehavior. Until then the dispatcher is
 * null, RefreshView does nothing, and SetPackedData runs on the caller's thread.
 */
using QualeNor.Common.WN100.Common;
using System.Collections.ObjectModel;
using Welbetor.Dtm.EddlViewControl.Charting;
using Welbetor.IA.WPF.Toolkit.MVVM;
using System;
using System.Windows.Media;
using QualeNor.Common.WN100.Models;

namespace QualeNor.SoundLevel.WN100.ViewModel
{
    public class OctaveBandGraphViewModel : ObservableObject
    {
        [NonSerialized]
        private AttachedBehavior<Chart> chartCtrlBehavior;
        public AttachedBehavior<Chart> ChartCtrlBehavior
        {
            get
            {
                if (chartCtrlBehavior == null)
                {
                    // Created lazily with empty bind and unbind callbacks. Its AttachedObject is
                    // what ChartControl reads to find the chart.
                    chartCtrlBehavior = new AttachedBehavior<Chart>()
                    {
                        OnBinding = (c) =>
                        {
                        },
                        OnUnbinding = (c) =>
                        {
                        }
                    };
                }

                return chartCtrlBehavior;
            }
        }

        /// <summary>
        /// Assigns the fields directly rather than through the setters, so no refresh is queued
        /// here. The series read XAxes[0] and YAxes[0], so the axes must be built before them.
        /// </summary>
        public void Initial()
        {
            xAxes = new ObservableCollection<Axis>()
            {
                new LinearXAxis(new EnumOBListAxisData( ))
                {
                   // The axis spans positions 0–35 with one tick per unit and no tick labels. Bars
                   // are placed at integer positions from 1 upward, and any beyond 35 fall outside
                   // this range.
                   MinValue=0,
                   MaxValue=35,
                   MinMajorTickInterval=1,
                   TickPen=new Pen(SettingsConst.TicksBlue,2),
                   TickLabelPen=new Pen(SettingsConst.Black,1),
                   TitlePen=new Pen(SettingsConst.Black,1),
                   ShowMinorTick = false,
                   ShowMajorTick= true,
                   ShowTickLabel = false,
                   ShowTitle=true,
                   TitleFontSize=16,
                   Title = "Frequency [Hz]",
                   ShowGridLine = false
                }
            };

            yAxes = new ObservableCollection<Axis>()
            {
                new LinearYAxis(new DoubleAxisData())
                {
                    TickPen=new Pen(SettingsConst.TicksBlue,2),
                    TitlePen=new Pen(SettingsConst.Black,1),
                    TickLabelPen=new Pen(SettingsConst.Black,1),
                    TilePosition=AxisPosition.PositionLeftTop,
                    AxisPosition=AxisPosition.PositionLeft,
                    MajorTickLength=10,
                    TitleFontSize=16,
                    ShowMinorTick = false,
                    IsVisible=true,
                    Title = "Sound Level [dB]",
                    MinValue=0,
                    MaxValue=150,
                }
            };

            // Series order is significant to SetPackedData. Index 0 holds the bands, 1 holds La, 2
            // holds Lc and 3 holds Lcp, each drawn with its own pen color.
            dataSeries = new ObservableCollection<DataSeries>()
            {
                new DataSeries()
                {
                    Pen = new Pen(SettingsConst.StealBlue, 2),
                    VisualType = ChartVisualType.Column,
                    SeriesName = "OctaveBand",
                    Points = new DataPoints<float, float>(),
                    XAxis = XAxes[0],
                    YAxis = YAxes[0],
                    IsVisible = true,
                    PlotFlowAxisOption = PlotFlowAxisOptions.None,
                    BarWidth = SettingsConst.BarWidth
                },

                new DataSeries()
                {
                    Pen = new Pen(SettingsConst.Red, 2),
                    VisualType = ChartVisualType.Column,
                    SeriesName = "OctaveBand",
                    Points = new DataPoints<float, float>(),
                    XAxis = XAxes[0],
                    YAxis = YAxes[0],
                    IsVisible = true,
                    PlotFlowAxisOption = PlotFlowAxisOptions.None,
                    BarWidth = SettingsConst.BarWidth
                },

                new DataSeries()
                {
                    Pen = new Pen(SettingsConst.Blue, 2),
                    VisualType = ChartVisualType.Column,
                    SeriesName = "OctaveBand",
                    Points = new DataPoints<float, float>(),
                    XAxis = XAxes[0],
                    YAxis = YAxes[0],
                    IsVisible = true,
                    PlotFlowAxisOption = PlotFlowAxisOptions.None,
                    BarWidth = SettingsConst.BarWidth
                },

                new DataSeries()
                {
                    Pen = new Pen(SettingsConst.Green, 2),
                    VisualType = ChartVisualType.Column,
                    SeriesName = "OctaveBand",
                    Points = new DataPoints<float, float>(),
                    XAxis = XAxes[0],
                    YAxis = YAxes[0],
                    IsVisible = true,
                    PlotFlowAxisOption = PlotFlowAxisOptions.None,
                    BarWidth = SettingsConst.BarWidth
                }
            };
        }

        /// <summary>
        /// The work is queued with BeginInvoke and does not wait. If no chart is bound, the
        /// notifications and the Refresh call are dropped.
        /// </summary>
        public void RefreshView()
        {
            DispatcherExcuteAction(() =>
            {
                RaisePropertyChanged("XAxes");
                RaisePropertyChanged("YAxes");
                RaisePropertyChanged("DataSeries");
                chartCtrlBehavior.AttachedObject.Refresh();
            });
        }

        /// <summary>
        /// Without a bound chart there is no dispatcher, and the action is discarded silently.
        /// </summary>
        void DispatcherExcuteAction(Action act) { if (ChartControlDispatcher != null) { ChartControlDispatcher.BeginInvoke(act); } }

        System.Windows.Threading.Dispatcher ChartControlDispatcher
        {
            get
            {
                if (ChartControl != null)
                    return ChartControl.Dispatcher;
                return null;
            }
        }

        Chart ChartControl
        {
            get
            {
                if (chartCtrlBehavior != null && chartCtrlBehavior.AttachedObject != null)
                    return chartCtrlBehavior.AttachedObject;
                return null;
            }
        }

        public void SetPackedData(PackedData packedData)
        {
            // Point collections are read by the chart on its UI thread, so they are changed there too.
            var dispatcher = ChartControlDispatcher;
            // CheckAccess is false off the chart's UI thread. The same call is then queued there
            // and this one returns, so the point collections are only changed on that thread.
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.BeginInvoke((Action)(() => SetPackedData(packedData)));
                return;
            }

            // Every series is cleared first, so each call replaces the plotted values instead of
            // appending to them.
            foreach (DataSeries ds in DataSeries)
            {
                ds.Points.Clear();
            }

            for (int i = 0; i<SettingsConst.FrequencyBandsSum; i++) {
                // Bands sit at x = 1 through FrequencyBandsSum, leaving position 0 empty at the
                // axis start.
                DataSeries[0].Points.Add(new DataPoint<float, float>((i + 1), packedData.OBList[i]));
            }

            // Zero bars pad the band series out to the same length as the other three.
            for (int j = 0; j< SettingsConst.AddExtendBandsSum; j++)
            {
                DataSeries[0].Points.Add(new DataPoint<float, float>((SettingsConst.FrequencyBandsSum + j + 1), 0));
            }

            // With N bands, this series puts La at x = N+3 and Lc and Lcp follow at N+4 and N+5.
            // Positions N+1 and N+2 are zero in every series and form a visual gap. A level is
            // plotted only if AddExtendBandsSum is at least 5.
            for (int i = 0; i < SettingsConst.FrequencyBandsSum + SettingsConst.AddExtendBandsSum; i++)
            {
                if (i == SettingsConst.FrequencyBandsSum + 2)
                {
                    DataSeries[1].Points.Add(new DataPoint<float, float>((i + 1), packedData.La));
                }
                else
                {
                    DataSeries[1].Points.Add(new DataPoint<float, float>((i + 1), 0));
                }
            }

            for (int i = 0; i < SettingsConst.FrequencyBandsSum + SettingsConst.AddExtendBandsSum; i++)
            {
                if (i == SettingsConst.FrequencyBandsSum + 3)
                {
                    DataSeries[2].Points.Add(new DataPoint<float, float>((i + 1), packedData.Lc));
                }
                else
                {
                    DataSeries[2].Points.Add(new DataPoint<float, float>((i + 1), 0));
                }
            }

            for (int i = 0; i < SettingsConst.FrequencyBandsSum + SettingsConst.AddExtendBandsSum; i++)
            {
                if (i == SettingsConst.FrequencyBandsSum + 4)
                {
                    DataSeries[3].Points.Add(new DataPoint<float, float>((i + 1), packedData.Lcp));
                }
                else
                {
                    DataSeries[3].Points.Add(new DataPoint<float, float>((i + 1), 0));
                }
            }
        }

        /// <summary>
        /// The axis and series setters queue a refresh, which does nothing until a chart is bound.
        /// </summary>
        ObservableCollection<Axis> xAxes;
        public ObservableCollection<Axis> XAxes
        {
            get { return xAxes; }
            set { xAxes = value; RefreshView(); }
        }

        ObservableCollection<Axis> yAxes;
        public ObservableCollection<Axis> YAxes
        {
            get { return yAxes; }
            set { yAxes = value; RefreshView(); }
        }

        ObservableCollection<DataSeries> dataSeries;
        public ObservableCollection<DataSeries> DataSeries
        {
            get { return dataSeries; }
            set { dataSeries = value; RefreshView(); }
        }

    }
}
