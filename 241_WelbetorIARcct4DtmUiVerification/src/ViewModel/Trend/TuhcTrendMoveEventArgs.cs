using System;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    /// <summary>
    /// Arguments of TrendChartModel.MoveTrendEvent: the horizontal and vertical move of the trend
    /// view; null means no move in that direction.
    /// </summary>
    public class TuhcTrendMoveEventArgs : EventArgs
    {
        public TuhcTrendMoveEventArgs(MoveTrendLength horizontalDirection, MoveTrendLength verticalDirection)
        {
            HorizontalDirection = horizontalDirection;
            VerticalDirection = verticalDirection;
        }

        /// <summary>
        /// Gets the horizontal move.
        /// </summary>
        public MoveTrendLength HorizontalDirection { get; private set; }

        /// <summary>
        /// Gets the vertical move.
        /// </summary>
        public MoveTrendLength VerticalDirection { get; private set; }
    }
}
