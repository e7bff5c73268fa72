/*
 * A linear axis that can fill just a fraction of a multi-axis panel's height. MultiDataEdgePanel
 * reads StartPosScale and EndPosScale, which default to 0 and 1 (the full height), to size and
 * place it. The panel writes pixel offsets back through SetPixelOffset; the bottom offset shifts
 * gridlines, and MultiDataLineSeries reads the top offset.
 */
using System.Windows;
using Welbetor.IA.SELVATRA.Maintenance.UI.Controls;
using System.Collections.Generic;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Controls.DataVisualization;


namespace Welbetor.IA.SELVATRA.Maintenance.UI.Controls
{
    public class MultiDataLinearAxis : LinearAxis, IMultiDataAxis
    {
        /// <summary>
        /// 设置偏移
        /// </summary>
        public void SetPixelOffset(double pixelOffset, double bottomPixelOffset)
        {
            TopPixelOffset = pixelOffset;
            BottomPixelOffset = bottomPixelOffset;
            // Invalidate makes the axis redraw with the new offsets.
            Invalidate();
        }

        /// <summary>
        ///  新加，轴的偏移
        /// </summary>
        /// 
        public double TopPixelOffset { get; private set; }

        public double BottomPixelOffset { get; private set; }

        protected override IEnumerable<UnitValue> GetMajorGridLineCoordinates(
    Size availableSize)
        {
            IEnumerable<UnitValue> result = base.GetMajorGridLineCoordinates(availableSize);
            List<UnitValue> newResult = new List<UnitValue>();
            foreach (var uv in result)
            {
                // Only pixel-unit coordinates are shifted; other units pass through as they are.
                // Example: a gridline at 40 px with BottomPixelOffset 100 moves to 140.
                newResult.Add(
                    new UnitValue(uv.Value + ((uv.Unit == Unit.Pixels) ? BottomPixelOffset : 0), uv.Unit));
            }
            return newResult;
        }

        // 在arrange轴的时候用的百分比。
        private double startPosScale = 0;
        public double StartPosScale
        {
            get { return startPosScale ; }
            set { startPosScale = value; }
        }

        private double endPosScale = 1;
        public double EndPosScale
        {
            get { return endPosScale; }
            set { endPosScale = value; }
        }

        public int ID
        {
            get;
            set;
        }
    }
}
