/*
 * Builds and drives a trend chart from chart DD information. Create resets the color and line-type
 * objects, builds one DisplayTrendSourceViewModel per DD source that shares those objects, and
 * then asks the factory for the DisplayChart. Each source's DisplaySource is registered in the
 * chart's EeddlWaveSources with a sequential index. The remaining members forward lifecycle calls
 * (activate, deactivate, refresh, start time, storing values) to that chart, or fan Upload and
 * UpdateAxes out across the sources and their items. Variables flattens the item variables of all
 * sources into one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// DisplayTrendViewModel 
    /// </summary>
    public class DisplayTrendViewModel : DisplayChartViewModelBase
    {
        /// <summary>
        /// Replaceable through ChartFactory, but only before Create, which is where it is used.
        /// </summary>
        private DisplayTrendFactory chartFactory = new DisplayTrendFactory();
        private DisplayChart displayChart;

        public DisplayChart DisplayChart
        {
            get { return displayChart; }
            set { displayChart = value; RaisePropertyChanged("DisplayChart"); }
        }

        public DisplayTrendFactory ChartFactory
        {
            get { return chartFactory; }
            set { chartFactory = value; }
        }

        /// <summary>
        /// Null until Create runs. It holds only the sources whose Create succeeded, even if the
        /// chart itself later fails to be created.
        /// </summary>
        public List<DisplayTrendSourceViewModel> Sources { get; private set; }

        /// <summary>
        /// A new list is built on every get. It is empty when there are no sources, and items
        /// without an EddlVariable are skipped. Each variable is cast explicitly to
        /// EddlVariableViewModelBase.
        /// </summary>
        public override List<EddlVariableViewModelBase> Variables
        {
            get
            {
                List<EddlVariableViewModelBase> _result = new List<EddlVariableViewModelBase>();
                if (Sources != null && Sources.Count > 0)
                {
                    foreach (DisplayTrendSourceViewModel source in Sources)
                    {
                        if (source != null)
                        {
                            if (source.Items != null && source.Items.Count > 0)
                            {
                                foreach (DisplayTrendItemViewModel item in source.Items)
                                {
                                    if (item.EddlVariable != null)
                                    {
                                        _result.Add((EddlVariableViewModelBase)item.EddlVariable);
                                    }
                                }
                            }
                        }
                    }
                }
                return _result;
            }
        }

        /// <summary>
        /// There is one instance per trend, handed to every source it builds. Colors and line types
        /// are therefore drawn from the same object across all sources instead of starting over for
        /// each source.
        /// </summary>
        private PriorityDisplayColors priorityColorsInstance = new PriorityDisplayColors();

        private DATALineTypes dataLineTypes = new DATALineTypes();

        /// <summary>
        /// Create DisplayTrendViewModel from Chart Information.
        /// </summary>
        /// <param name="chartddInfo">The Chart Dictionary Descriptor(DD) information.</param>
        /// <returns>Flag = true: Success, Flag = false: failed</returns>
        public override bool Create(ChartDDInfo chartddInfo)
        {
            // The reset happens at the start of every Create, so rebuilding the trend starts both
            // objects from their reset state again.
            priorityColorsInstance.Reset();
            dataLineTypes.Reset();
            ChartInfo = chartddInfo;
            Sources = new List<DisplayTrendSourceViewModel>();

            // Counts only the sources that are attached to the chart. Example: with three DD
            // sources where the second fails, Sources holds two entries, and they get indices 0
            // and 1.
            int sourceIndex = 0;

            foreach (SourceDDInfo sourceddInfo in chartddInfo.Sources)
            {
                // Create Display Trend Source
                DisplayTrendSourceViewModel sourceTrend = new DisplayTrendSourceViewModel()
                {
                    PriorityColors = priorityColorsInstance,
                    DataLineTypes = dataLineTypes
                };

                // A failed source is dropped. Later sources still get created.
                if (sourceTrend.Create(sourceddInfo, chartddInfo))
                {
                    Sources.Add(sourceTrend);
                }
            }

            // Create Display Chart
            DisplayChart = ChartFactory.Create(chartddInfo);
           
            if (DisplayChart != null)
            {
                // Add trend sources to display chart.
                foreach (DisplayTrendSourceViewModel sourceTrend in Sources)
                {
                    //Set Sources index as per added Source in DisplayChart
                    sourceTrend.DisplaySource.SourcIndex = sourceIndex++;
                    // The source's DisplaySource becomes one of the chart's wave sources, in the
                    // same order as Sources.
                    DisplayChart.EeddlWaveSources.Add(sourceTrend.DisplaySource);
                }
            }
            return DisplayChart != null;
        }

        /// <summary>
        /// Start when the display chart becomes visible.
        /// </summary>
        public override void OnActive()
        {
            // Does nothing until Create has produced a chart. The same guard is used by the
            // forwarding methods below.
            if (DisplayChart != null)
            {
                DisplayChart.OnActive();
            }
        }

        /// <summary>
        /// Stop when the display chart is hidden.
        /// </summary>
        public override void OnDeactive()
        {
            if (DisplayChart != null)
            {
                DisplayChart.OnDeactive();
            }
        }

        /// <summary>
        /// Refresh UI data display chart.
        /// </summary>
        public override void RefreshUI()
        {
            if (DisplayChart != null)
            {
                DisplayChart.OnRefresh();
            }
        }

        /// <summary>
        /// UpdateAxes for Sources Trend 
        /// </summary>
        public override void UpdateAxes()
        {
            if (Sources != null && Sources.Count > 0)
            {
                foreach (DisplayTrendSourceViewModel sourceTrend in Sources)
                {
                    // Each source reapplies the axis from its own stored SourceInfo.
                    sourceTrend.UpdateAxes();
                }
            }
        }

        /// <summary>
        /// Upload values for source trend items.
        /// </summary>
        /// <param name="time">Current data time.</param>
        public override void Upload(DateTime time)
        {
            // Every item of every source receives the same timestamp, so one call records a single
            // consistent sample time across the whole trend.
            if (Sources != null && Sources.Count > 0)
            {
                foreach (DisplayTrendSourceViewModel trendSource in Sources)
                {
                    if (trendSource != null)
                    {
                        if (trendSource.Items != null && trendSource.Items.Count > 0)
                        {
                            foreach (DisplayTrendItemViewModel trendItem in trendSource.Items)
                            {
                                trendItem.Upload(time);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get active sources.
        /// </summary>
        public override List<ISource> ActiveSources
        {
            get
            {
                if (Sources != null)
                {
                    // Returns null before Create. Afterwards it has one entry per source that was
                    // created successfully.
                    return Sources.Select(src => src.SourceInfo.Source).ToList();
                }
                return null;
            }
        }

        /// <summary>
        /// Initialize start time.
        /// </summary>
        public virtual void InitializeStartTime(DateTime dateTime)
        {
            if (DisplayChart != null)
            {
                // Called by EddlTrendViewModel every time a device read completes.
                DisplayChart.InitializeStartTime(dateTime);
            }
        }

        /// <summary>
        /// Store values every read interval.
        /// </summary>
        public virtual void StoreValues()
        {
            // Called by EddlTrendViewModel only when the device read reported success.
            if (DisplayChart != null)
            {
                DisplayChart.StoreValues();
            }
        }
    }// end DisplayTrendViewModel class
}// end namespace
