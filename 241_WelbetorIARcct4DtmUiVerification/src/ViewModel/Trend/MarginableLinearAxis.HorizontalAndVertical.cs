/*
 * Horizontal and vertical forms of MarginableLinearAxis that hold a pair of pixel offsets and
 * shift their own major grid lines by the leading one: left for the horizontal axis, top for the
 * vertical axis. The series classes read LeftPixelOffset and TopPixelOffset through the
 * marginable-axis interfaces, so grid and data use the same shift. Offsets change only through
 * SetPixelOffset, which stores both and calls Invalidate. The right and bottom offsets are stored,
 * but they do not enter the grid-line shift.
 */
#region Librarys using
using System.Collections.Generic;
using System.Windows.Controls.DataVisualization;
#endregion

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    // HorizMarginableLinearAxis
    // 
    // Horizontal margin able linear axis
   
    public class HorizMarginableLinearAxis : MarginableLinearAxis, IHoriMarginableAxis
    {
        #region Propertys

        public int ID { get; set; }

        /// <summary>
        /// Defaults to 0, while the end scale defaults to 1.
        /// </summary>
        private double startPosScale; /// <summary>
        /// Soure axis start position 
        /// </summary>
        public double StartPosScale
        {
            get { return startPosScale; }
            set { startPosScale = value; }
        }

        private double endPosScale = 1;/// <summary>
        /// Soure axis end position
        /// </summary>
        public double EndPosScale
        {
            get { return endPosScale; }
            set { endPosScale = value; }
        }

        #endregion
        #region Public Method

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

        /// <summary>
        /// Setting the properties alone does not refresh the axis; the Invalidate call asks it to
        /// redraw with the new offsets.
        /// </summary>
        public void SetPixelOffset(double leftPixelOffset, double rightPixelOffset)
        {
            LeftPixelOffset = leftPixelOffset;
            RightPixelOffset = rightPixelOffset;
            this.Invalidate();
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Only coordinates in pixel units are shifted and any other unit is copied unchanged, so a
        /// pixel grid line at 120 with a left offset of 15 moves to 135.
        /// </summary>
        protected override IEnumerable<UnitValue> GetMajorGridLineCoordinates(System.Windows.Size availableSize)
        {

            IEnumerable<UnitValue> coordinates;
            List<UnitValue> newValue = new List<UnitValue>();
            coordinates = base.GetMajorGridLineCoordinates(availableSize);
            foreach (var cord in coordinates)
            {
                newValue.Add(new UnitValue(cord.Value + (cord.Unit == Unit.Pixels ? LeftPixelOffset : 0), cord.Unit));

            }
            return newValue;
        }

        #endregion
    }
    
    // VerticalMarginableLinearAxis
    // 
    // Vertical margin able linear axis
      
    public class VerticalMarginableLinearAxis : MarginableLinearAxis, IVerticalMarginableAxis
    {
        #region Propertys

        public int ID { get; set; }

        private double startPosScale; /// <summary>
        /// Soure axis start position 
        /// </summary>
        public double StartPosScale
        {
            get { return startPosScale; }
            set { startPosScale = value; }
        }

        private double endPosScale = 1;/// <summary>
        /// Soure axis end position
        /// </summary>
        public double EndPosScale
        {
            get { return endPosScale; }
            set { endPosScale = value; }
        }
       
        #endregion

        #region Public Method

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

        /// <summary>
        /// Follows the same rule as the horizontal axis: both values are stored, then the axis is
        /// invalidated.
        /// </summary>
        public void SetPixelOffset(double topPixelOffset, double bottomPixelOffset)
        {
            TopPixelOffset = topPixelOffset;
            BottomPixelOffset = bottomPixelOffset;
            this.Invalidate();
        }

        #endregion

        #region Override Methods
        /// <summary>
        /// Adds TopPixelOffset to pixel-unit grid lines only, so a line at 80 moves to 90 with a
        /// top offset of 10.
        /// </summary>
        protected override IEnumerable<UnitValue> GetMajorGridLineCoordinates(System.Windows.Size availableSize)
        {

            IEnumerable<UnitValue> coordinates;
            List<UnitValue> newValue = new List<UnitValue>();
            coordinates = base.GetMajorGridLineCoordinates(availableSize);
            foreach (var cord in coordinates)
            {
                newValue.Add(new UnitValue(cord.Value + (cord.Unit == Unit.Pixels ? TopPixelOffset : 0), cord.Unit));

            }
            return newValue;
        }
        #endregion

        
    }
}
