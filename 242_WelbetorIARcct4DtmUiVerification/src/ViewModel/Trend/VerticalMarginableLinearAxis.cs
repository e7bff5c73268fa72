/*
 * Vertical chart axis that holds a top and a bottom pixel offset and adds the top one to its
 * pixel-based major grid lines. The series classes read the same top offset through
 * IVerticalMarginableAxis to move their points down. StartPosScale and EndPosScale default to 0
 * and 1.0 and are only stored here.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media.Animation;
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    /// <summary>
    /// Axis for vertical values
    /// </summary>
    public class VerticalMarginableLinearAxis : MarginableLinearAxis, IVerticalMarginableAxis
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

        public double TopPixelOffset
        {
            get;
            private set;
        }

        public double BottomPixelOffset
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
        public void SetPixelOffset(double topPixelOffset, double bottomPixelOffset)
        {
            this.TopPixelOffset = topPixelOffset;
            this.BottomPixelOffset = bottomPixelOffset;
            this.Invalidate();
        }

        /// <summary>
        /// Coordinates in other units pass through unchanged. With a top offset of 10, a pixel grid
        /// line at 80 becomes 90.
        /// </summary>
        protected override IEnumerable<UnitValue> GetMajorGridLineCoordinates(Size availableSize)
        {
            IEnumerable<UnitValue> preMajorGridPositions = base.GetMajorGridLineCoordinates(availableSize);
            List<UnitValue> adjustedMajorGridPositions = new List<UnitValue>();

            foreach (UnitValue item in preMajorGridPositions)
            {
                adjustedMajorGridPositions.Add(new UnitValue(item.Value + (item.Unit == Unit.Pixels ? TopPixelOffset : 0),
                                               item.Unit));
            }
            return adjustedMajorGridPositions;
        }

    }
}
