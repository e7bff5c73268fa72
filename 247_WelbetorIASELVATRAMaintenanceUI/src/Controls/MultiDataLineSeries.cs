/*
 * Shifts every plotted point down by its dependent axis's TopPixelOffset when that axis implements
 * IMultiDataAxis, so the line matches the axis's stacked slice. Other axes leave points unchanged.
 */
using System.Collections.Generic;
using System.Windows.Controls.DataVisualization.Charting;
using System.Linq.Expressions;
using System.Windows;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Controls
{
    public class MultiDataLineSeries : LineSeries
    {
        // 这边是将轴偏移了。当有多轴的时候需要添加这段代码
        protected override void UpdateShapeFromPoints(IEnumerable<Point> points)
        {
            IMultiDataAxis multiDataAxis = DependentRangeAxis as IMultiDataAxis;
            List<Point> newPoints = new List<Point>();
            foreach (var point in points)
            {
                newPoints.Add(new Point(point.X, point.Y + ((multiDataAxis != null) ? multiDataAxis.TopPixelOffset : 0)));
            }

            base.UpdateShapeFromPoints(newPoints);
        }
    }
}
