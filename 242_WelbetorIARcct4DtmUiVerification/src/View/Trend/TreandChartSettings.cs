/*
 * Holds the chart's interaction settings: fixed upper limits for axis values, a minimum Y
 * interval, minimum pixel spacing per axis, and three modes that can be changed. Field
 * initializers fix the read-only values, so every instance starts with the same limits, and only
 * the view operation mode, zoom selection state and scale directions can be changed later. The
 * minimum X interval is not stored but computed from the time unit the caller passes in.
 */
using System.Windows;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View.Trend
{
    public class TreandChartSettings
    {
        private double xMaxValue = 10000000;
        private double yMaxValue = 10000000;
        private double yMinIntervalValue = 0.5;
        private double xMinPixels = 2;
        private double yMinPixels = 2;

        private UserViewOperationMode viewActionMode = UserViewOperationMode.ZoomSelection;

        private ZoomSelectionStates zoomSelectionState = ZoomSelectionStates.Enabled;

        /// <summary>
        /// Combines the X and Y flags, so by default scaling applies to both axes.
        /// </summary>
        private ScaleDirections viewScaleDirections = ScaleDirections.X | ScaleDirections.Y;

        public double XMaxValue
        {
            get { return this.xMaxValue; }
        }

        public double YMaxValue
        {
            get { return this.yMaxValue; }
        }

        public double GetXMinIntervalValue(TimeUnits timeUnit)
        {
            // Starts from 1 for a minute and divides down to the unit asked for: Day gives
            // 1/60/24, about 0.000694, and Hour gives 1/60, about 0.0167.
            double value = 1.0;

            switch(timeUnit)
            {
                case TimeUnits.Day :
                    value = value / 60 / 24;
                    break;
                case TimeUnits.Hour:
                    value = value / 60; 
                    break;
                case TimeUnits.Minute:
                // Minute and any unit not listed keep the value 1 and do not fail.
                default:
                    break;
            }

            return value;
        }

        public double YMinIntervalValue
        {
            get { return this.yMinIntervalValue; }
        }

        public double XMinPixels
        {
            get { return this.xMinPixels; }
        }

        public double YMinPixels
        {
            get { return this.yMinPixels; }
        }

        public UserViewOperationMode ViewActionMode
        {
            get { return this.viewActionMode; }
            set { this.viewActionMode = value; }
        }

        public ZoomSelectionStates ZoomSelectionState
        {
            get { return this.zoomSelectionState; }
            set { this.zoomSelectionState = value; }
        }

        public ScaleDirections ViewScaleDirections
        {
            get { return this.viewScaleDirections; }
            set { this.viewScaleDirections = value; }
        }
    }
}
