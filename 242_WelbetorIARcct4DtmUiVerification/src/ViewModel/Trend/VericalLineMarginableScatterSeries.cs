/*
 * Scatter series that places each data point at its value and sets its Height from the span
 * between that value and the dependent axis minimum, plus the plot height. It uses the same axis
 * offsets and finiteness check as MarginableScatterSeries, centring the point horizontally on the
 * independent coordinate. Points with a non-finite coordinate or a non-positive span are
 * collapsed.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public class VericalLineMarginableScatterSeries : System.Windows.Controls.DataVisualization.Charting.ScatterSeries
    {


        private bool CanGraph(double value)
        {
            return !(double.IsNaN(value) || double.IsNegativeInfinity(value) || double.IsPositiveInfinity(value) || double.IsInfinity(value));
        }

        protected override void UpdateDataPoint(DataPoint dataPoint)
        {
            IHoriMarginableAxis horiAxis = this.ActualIndependentAxis as IHoriMarginableAxis;
            IVerticalMarginableAxis vertiAxis = this.ActualDependentRangeAxis as IVerticalMarginableAxis;

            double areaHeight = this.ActualDependentRangeAxis.GetPlotAreaCoordinate(this.ActualDependentRangeAxis.Range.Maximum).Value;
            double indCoordinate = this.ActualIndependentAxis.GetPlotAreaCoordinate(dataPoint.ActualIndependentValue).Value;
            double depCoordinate = this.ActualDependentRangeAxis.GetPlotAreaCoordinate(dataPoint.ActualDependentValue).Value;
            // This coordinate of the range minimum receives the same top offset as the value, so
            // both ends of the span move together.
            double lowerBoundIAtArea = this.ActualDependentRangeAxis.GetPlotAreaCoordinate(this.ActualDependentRangeAxis.Range.Minimum).Value;

            indCoordinate += (horiAxis != null ? horiAxis.LeftPixelOffset : 0);
            depCoordinate -= (vertiAxis != null ? vertiAxis.TopPixelOffset : 0);
            lowerBoundIAtArea -= (vertiAxis != null ? vertiAxis.TopPixelOffset : 0);

            if (CanGraph(indCoordinate) && CanGraph(depCoordinate))
            {
                dataPoint.Visibility = Visibility.Visible;
                // Rounding the independent and dependent coordinates is a fix for high DPI rendering issues with marker series elements.
                // Refer to KB 2534500 for more information.
                var left = Math.Round(indCoordinate - dataPoint.ActualWidth / 2);
                // Worked case with plot height 200, no offset, value coordinate 150.2 and minimum
                // at 0: top = round(50.3) = 50 and bottom = round(200.5) = 200, because Math.Round
                // sends halves to the even number. Height is then 151, and Height becomes 351.
                double top = Math.Round(areaHeight - depCoordinate + 0.5);
                double bottom = Math.Round(areaHeight - lowerBoundIAtArea + 0.5);

                double height = bottom - top + 1;
                Canvas.SetLeft(dataPoint, left);
                Canvas.SetTop(dataPoint, top);

                Debug.WriteLine(string.Format("LineStart: {0}, {1}", left, top));
                // A height of 0 or less means the value's top lies below the minimum's bottom, and
                // the point is hidden.
                if (height > 0)
                {
                    dataPoint.Height = height + areaHeight;
                }
                else
                {
                    dataPoint.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                dataPoint.Visibility = Visibility.Collapsed;
            }
        }




    }
}
