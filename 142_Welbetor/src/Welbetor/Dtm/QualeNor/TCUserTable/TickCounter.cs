namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
    /// This class verifies that the thread has performed the processing  for a certain amount of time.
    /// </summary>
    public class TickCounter
    {
        /// <summary>
        /// Number of times of maximum loop processing.
        /// </summary>
        private static int MAXIMUM_TICK_COUNT = 20;

        /// <summary>
        /// Number of ticks.
        /// </summary>
        private int tickCount;

        /// <summary>
        /// Check whether thread is active.
        /// </summary>
        /// <returns>true:The thread is not active, false:The thread is active</returns>
        public bool IsMaximumOver()
        {
            // Strictly greater than: with a limit of 20, this turns true only from the 21st
            // Increment on, since the count starts at zero.
            if (this.tickCount > MAXIMUM_TICK_COUNT)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Increment for WATCHDOG count.
        /// </summary>
        public void Increment()
        {
            this.tickCount++;
        }
    }
}
