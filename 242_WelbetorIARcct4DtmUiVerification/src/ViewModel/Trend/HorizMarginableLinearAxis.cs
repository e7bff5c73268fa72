/*
 * Horizontal chart axis that holds a left and a right pixel offset and adds the left one to its
 * pixel-based major grid lines. MarginableLineSeries and MarginableScatterSeries read the same
 * left offset through IHoriMarginableAxis to move their points, so grid lines and points stay
 * aligned. StartPosScale and EndPosScale default to 0 and 1.0 and are only stored here.
 */
using System.Collections.Generic;
using System.Windows;

using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media.Animation;
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    /// <summary>
    /// Axis for horizontal time line
    /// </summary>
    public class HorizMarginableLinearAxis : MarginableLinearAxis, IHoriMarginableAxis
    {
        public int ID { get; set; }
        public double StartPosScale
        {
            get
            {
                return this.startPosScale;
            }
            set
            {
                this.startPosScale = value;
            }
        }

        public double EndPosScale
        {
            get
            {
                return this.endPosScale;
            }
            set
            {
                this.endPosScale = value;
            }
        }

        public double LeftPixelOffset
        {
            get;
            private set;
        }

        public double RightPixelOffset
        {
            get;
            private set;
        }


        private double startPosScale = 0;
        private double endPosScale = 1.0;

        /// <summary>
        /// Both offsets are stored before Invalidate is called, so the refresh it requests sees the
        /// new pair together.
        /// </summary>
        public void SetPixelOffset(double leftPixelOffset, double rightPixelOffset)
        {
            this.LeftPixelOffset = leftPixelOffset;
            this.RightPixelOffset = rightPixelOffset;
            this.Invalidate();
        }

        /// <summary>
        /// Only pixel-unit coordinates are shifted, and other units pass through unchanged. With a
        /// left offset of 12, a base grid line at 40 pixels becomes 52.
        /// </summary>
        protected override IEnumerable<UnitValue> GetMajorGridLineCoordinates(Size availableSize)
        {
            IEnumerable<UnitValue> preMajorGridPositions = base.GetMajorGridLineCoordinates(availableSize);
            List<UnitValue> adjustedMajorGridPositions = new List<UnitValue>();

            foreach (UnitValue item in preMajorGridPositions)
            {
                adjustedMajorGridPositions.Add(new UnitValue(item.Value + (item.Unit == Unit.Pixels ? LeftPixelOffset : 0),
                                               item.Unit));
            }
            return adjustedMajorGridPositions;
        }

    }
}
