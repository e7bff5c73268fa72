/*
 * Scatter series that positions each data point marker on a Canvas. Each marker is shifted by the
 * left offset of a horizontal marginable axis and the top offset of a vertical one, and markers
 * whose coordinates are not finite are hidden.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public class MarginableScatterSeries : System.Windows.Controls.DataVisualization.Charting.ScatterSeries
    {


        private bool CanGraph(double value)
        {
            return !(double.IsNaN(value) || double.IsNegativeInfinity(value) || double.IsPositiveInfinity(value) || double.IsInfinity(value));
        }

        protected override void UpdateDataPoint(DataPoint dataPoint)
        {
            IHoriMarginableAxis horiAxis = this.ActualIndependentAxis as IHoriMarginableAxis;
            IVerticalMarginableAxis vertiAxis = this.ActualDependentRangeAxis as IVerticalMarginableAxis;

            // The dependent axis coordinate of the range maximum serves as the plot height, which
            // flips the bottom-up axis coordinate into a top-down Canvas position.
            double areaHeight = this.ActualDependentRangeAxis.GetPlotAreaCoordinate(this.ActualDependentRangeAxis.Range.Maximum).Value;
            double indCoordinate = this.ActualIndependentAxis.GetPlotAreaCoordinate(dataPoint.ActualIndependentValue).Value;
            double depCoordinate = this.ActualDependentRangeAxis.GetPlotAreaCoordinate(dataPoint.ActualDependentValue).Value;
            indCoordinate += (horiAxis != null ? horiAxis.LeftPixelOffset : 0);
            // Subtracting the top offset from the bottom-up coordinate moves the marker down by
            // that offset. With plot height 200, value coordinate 50, offset 10 and an 8-pixel
            // marker, top becomes 200 - (40 + 4) = 156 instead of 146.
            depCoordinate -= (vertiAxis != null ? vertiAxis.TopPixelOffset : 0);
            if (CanGraph(indCoordinate) && CanGraph(depCoordinate))
            {
                dataPoint.Visibility = Visibility.Visible;
                // Rounding the independent and dependent coordinates is a fix for high DPI rendering issues with marker series elements.
                // Refer to KB 2534500 for more information.
                var left = Math.Round(indCoordinate - dataPoint.ActualWidth / 2);
                var top = Math.Round(areaHeight - (depCoordinate + dataPoint.ActualHeight / 2));
                Canvas.SetLeft(dataPoint, left);
                Canvas.SetTop(dataPoint, top);

                Debug.WriteLine(string.Format("Point: {0}, {1}", left, top));
            }
            else
            {
                dataPoint.Visibility = Visibility.Collapsed;
            }
        }




    }
}
