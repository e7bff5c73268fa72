namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    /// <summary>
    /// How far and in which direction the trend view is moved: a direction and a step (1 = small
    /// step, 2 = large step).
    /// </summary>
    public class MoveTrendLength
    {
        public MoveTrendLength(MoveTrendDirection moveDirection, int moveLength)
        {
            MoveDirection = moveDirection;
            MoveLength = moveLength;
        }

        /// <summary>
        /// Gets the direction of the move.
        /// </summary>
        public MoveTrendDirection MoveDirection { get; private set; }

        /// <summary>
        /// Gets the step of the move.
        /// </summary>
        public int MoveLength { get; private set; }
    }
}
