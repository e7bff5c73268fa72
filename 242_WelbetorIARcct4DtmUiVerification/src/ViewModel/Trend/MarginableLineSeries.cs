/*
 * Line series that moves every point by the pixel offsets of its axes before the base class builds
 * the line shape, so the line stays aligned with the offset grid lines.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.DataVisualization.Charting;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public class MarginableLineSeries : System.Windows.Controls.DataVisualization.Charting.LineSeries
    {

        /// <summary>
        /// Updates the collection of points displayed by the line series.
        /// </summary>
        /// <param name="points">The points to display.</param>
        protected override void UpdateShapeFromPoints(IEnumerable<Point> points)
        {

            // An axis that does not implement the marginable interface adds an offset of 0. Y
            // grows downward in these pixel points, so adding the top offset moves them down.
            IHoriMarginableAxis horiAxis = this.ActualIndependentAxis as IHoriMarginableAxis;
            IVerticalMarginableAxis vertiAxis = this.ActualDependentRangeAxis as IVerticalMarginableAxis;

            List<Point> newPointList = new List<Point>();
            foreach (Point p in points)
            {
                newPointList.Add(new Point(p.X + (horiAxis != null ? horiAxis.LeftPixelOffset : 0),
                                         p.Y + (vertiAxis != null ? vertiAxis.TopPixelOffset : 0)));
            }
            base.UpdateShapeFromPoints(newPointList);
        }




    }
}
