/*
 * Creates the trend chart item. CreateDisplayChart builds a DisplayTrendViewModel from chartDDInfo
 * and publishes it through the DisplayTrend and Display properties. On each timer tick,
 * TimerCallback runs the refresh actions, reads values from the device, and then resets the
 * trend's start time. Values are stored only if the read succeeded.
 */
using System.Diagnostics;
using System.Windows.Controls;
using Fdt.Dtm.Ui;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;

using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;
using System;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// EddlTrendViewModel 
    /// </summary>
    public class EddlTrendViewModel : EddlChartViewModelBase
    {
        #region Class Members

        PriorityDisplayColors priorityColorsInstance = new PriorityDisplayColors();

        DATALineTypes dataLineTypes = new DATALineTypes();
        #endregion

        /// <summary>
        /// Create an EddlTrendViewModel 
        /// </summary>
        /// <param name="_item">Item information.</param>
        /// <returns>New EddlTrendViewModel</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            var item = new EddlTrendViewModel()
            {
                BaseItem = _item
            };
            return item;
        }


        /// <summary>
        /// Display 
        /// </summary>
        public override DisplayChartViewModelBase Display
        {
            // Display and DisplayTrend return the same object, which is why change notifications
            // are raised for both names together.
            get { return DisplayTrend; }
        }

        private DisplayTrendViewModel displayTrend;
        /// <summary>
        /// Display Trend
        /// </summary>
        public DisplayTrendViewModel DisplayTrend
        {
            get { return displayTrend; }
            set { displayTrend = value; RaiseDisplayChanged(); }
        }
        private void RaiseDisplayChanged()
        {
            OnPropertyChanged("Display");
            OnPropertyChanged("DisplayTrend");
        }

        /// <summary>
        /// Create Display Chart
        /// </summary>
        protected override void CreateDisplayChart()
        {
            // The new trend is published only if its Create succeeds.
            DisplayTrendViewModel displayTrend = new DisplayTrendViewModel();
            if (displayTrend.Create(chartDDInfo))
            {
                DisplayTrend = displayTrend;

                // IsLoaded is set and MainFrame is told about the keyword parameter only after a
                // successful build.
                IsLoaded = true;
                (MainFrame as IWpfUiBaseFunction).LocatedKeyWordParameter(false);
                RaiseDisplayChanged();
            }
            else
            {
                // A failed build clears any previously published trend.
                DisplayTrend = null;
            }
        }

        /// <summary>
        /// TimerCallback 
        /// </summary>
        /// <param name="state">Input data</param>
        protected override void TimerCallback(object state)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // The device read starts only after ExecuteRefreshActions invokes this callback. The
            // stopwatch is restarted at that point, so it covers the read alone and not the
            // refresh actions.
            ExecuteRefreshActions(() =>
            {
                stopWatch.Stop();
                stopWatch.Reset();
                stopWatch.Start();
                ReadValueFromDevice(result =>
                {
                    stopWatch.Stop();
                    // The start time is reset on every completed read, whatever its result.
                    // StoreValues runs only when the read reported success.
                    if (this.Display != null)
                    {
                        this.DisplayTrend.InitializeStartTime(DateTime.Now);
                        // Stores data every read interval.
                        if (result)
                        {
                            this.DisplayTrend.StoreValues();
                        }
                    }
                });
            });
        }

    }// end EddlTrendViewModel class
}// end namespace
