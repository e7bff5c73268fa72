/*
 * Chart series that shift what they draw by the pixel offsets of marginable axes, so the data
 * lines up with an axis drawn inset from the plot edge. Each series casts its actual axes to
 * IHoriMarginableAxis and IVerticalMarginableAxis, and uses an offset of zero when an axis does
 * not implement them. The line series shifts the polyline points before the base class builds its
 * shape. The two scatter series override per-point placement and compute canvas positions
 * themselves. They hide points whose coordinates are not finite, and the vertical-line series also
 * stretches each marker down toward the range minimum.
 */
#region Librarys using
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
#endregion

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    /// <summary>
    /// Define the customized marginalbe lineseries
    /// </summary>
    public class MarginableLineSeries : LineSeries
    {
        #region Override Methods

        /// <summary>
        /// Both offsets are added in screen space, so with a left offset of 5 and a top offset of
        /// 10 the point (100, 40) is drawn at (105, 50).
        /// </summary>
        protected override void UpdateShapeFromPoints(IEnumerable<Point> points)
        {
            var independentAxis = this.ActualIndependentAxis as IHoriMarginableAxis;
            var dependentAxis = this.ActualDependentRangeAxis as IVerticalMarginableAxis;

            List<Point> newPoints = new List<Point>();
            foreach (Point point in points)
            {
                newPoints.Add(
                    new Point((point.X + (independentAxis != null ? independentAxis.LeftPixelOffset : 0)),
                    (point.Y + (dependentAxis != null ? dependentAxis.TopPixelOffset : 0))));
                
            }
            base.UpdateShapeFromPoints(newPoints);
        }

        #endregion
    }
    
    // MarginableScatterSeries
    // 
    // Marginable scatter series
 
    public class MarginableScatterSeries : ScatterSeries
    {
        private bool CanGraph(double value)
        {
            return !(double.IsNaN(value) || double.IsNegativeInfinity(value) || (double.IsPositiveInfinity(value) || double.IsInfinity(value)));
        }

        protected override void UpdateDataPoint(DataPoint dataPoint)
        {
            IHoriMarginableAxis independentAxis = this.ActualIndependentAxis as IHoriMarginableAxis;
            IVerticalMarginableAxis dependentAxis = this.ActualDependentRangeAxis as IVerticalMarginableAxis;

            // Plot-area coordinates grow upward from the bottom, so the coordinate of the range
            // maximum is the plot height, which is used to flip coordinates into canvas Top
            // values.
            var dependentRangeAxis = this.ActualDependentRangeAxis;

            // The Maximum of the range
            double height = dependentRangeAxis.GetPlotAreaCoordinate(this.ActualDependentRangeAxis.Range.Maximum).Value;

            // Get independent value
            double independentValue = this.ActualIndependentAxis.GetPlotAreaCoordinate(dataPoint.ActualIndependentValue).Value + (independentAxis != null ? independentAxis.LeftPixelOffset : 0);

            // Get dependent value
            double dependentAxis2 = ((IAxis)this.ActualDependentRangeAxis).GetPlotAreaCoordinate(dataPoint.ActualDependentValue).Value - (dependentAxis != null ? dependentAxis.TopPixelOffset : 0);

            // Example: height 200, dependent coordinate 50 and top offset 10 give 40, and an
            // 8-pixel marker gets top Round(200 - 44) = 156. Independent coordinate 100 plus left
            // offset 5 gives left Round(105 - 4) = 101, which centres the marker on the point.
            // Subtracting the offset before the flip moves the marker down by the offset, as the
            // line series does.
            if (CanGraph(independentValue) && CanGraph(dependentAxis2))
            {
                dataPoint.Visibility = Visibility.Visible;
                double left = Math.Round(independentValue - dataPoint.ActualWidth / 2);
                double top = Math.Round(height - (dependentAxis2 + dataPoint.ActualHeight / 2));
                Canvas.SetLeft(dataPoint, left);
                Canvas.SetTop(dataPoint, top);
            }
            else
            {
                // Non-finite coordinates collapse the marker instead of placing it on the canvas.
                dataPoint.Visibility = Visibility.Collapsed;
            }
        }
    }
    
    // VericalLineMarginableScatterSeries
    // 
    // Marginable line scatter series
  
    public class VericalLineMarginableScatterSeries : ScatterSeries
    {
        private bool CanGraph(double value)
        {
            return !(double.IsNaN(value) || double.IsNegativeInfinity(value) || (double.IsPositiveInfinity(value) || double.IsInfinity(value)));
        }
        protected override void UpdateDataPoint(DataPoint dataPoint)
        {
            IHoriMarginableAxis independentAxis = this.ActualIndependentAxis as IHoriMarginableAxis;
            IVerticalMarginableAxis dependentAxis = this.ActualDependentRangeAxis as IVerticalMarginableAxis;

            var dependentRangeAxis = this.ActualDependentRangeAxis;

            // The Maximum of the range
            double height = dependentRangeAxis.GetPlotAreaCoordinate(this.ActualDependentRangeAxis.Range.Maximum).Value;

            // Get independent value
            double independentValue = this.ActualIndependentAxis.GetPlotAreaCoordinate(dataPoint.ActualIndependentValue).Value + (independentAxis != null ? independentAxis.LeftPixelOffset : 0);

            // Get dependent value
            double dependentAxis2 = ((IAxis)this.ActualDependentRangeAxis).GetPlotAreaCoordinate(dataPoint.ActualDependentValue).Value - (dependentAxis != null ? dependentAxis.TopPixelOffset : 0);

            // Get largest value
            double largestValue = ((IAxis)this.ActualDependentRangeAxis).GetPlotAreaCoordinate(this.ActualDependentRangeAxis.Range.Minimum).Value - (dependentAxis != null ? dependentAxis.TopPixelOffset : 0);

            if (CanGraph(independentValue) && CanGraph(dependentAxis2))
            {
                dataPoint.Visibility = Visibility.Visible;
                double left = Math.Round(independentValue - dataPoint.ActualWidth / 2);
                // top1 is the canvas row of the point and top2 the row of the range minimum, each
                // rounded after adding 0.5, and dis counts the rows between them inclusively.
                // Example: height 200, dependent coordinate 150.2 and minimum coordinate 0, with
                // no offset, give top1 = Round(50.3) = 50 and top2 = Round(200.5) = 200, because
                // Math.Round rounds halves to even. Then dis = 151 and Height becomes 351.
                double top1 = Math.Round(height - dependentAxis2 + 0.5);
                double top2 = Math.Round(height - largestValue + 0.5);
                double dis = top2 - top1 + 1;
                Canvas.SetLeft(dataPoint, left);
                Canvas.SetTop(dataPoint, top1);
                // When the point's row lies below the row of the range minimum, dis is zero or
                // less and the marker is collapsed.
                if (dis > 0)
                {
                    dataPoint.Height = dis + height;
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
