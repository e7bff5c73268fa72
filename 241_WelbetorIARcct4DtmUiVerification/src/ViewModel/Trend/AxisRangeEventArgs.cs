using System;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    /// <summary>
    /// The event args used to indicate the range of time/value.
    /// </summary>
    public class AxisRangeEventArgs : EventArgs
    {
        public double Min { get; private set; }

        public double Max { get; private set; }

        /// <summary>
        /// Initializes a new instance of the AxisRangeEventArgs class.
        /// </summary>
        /// <param name="min">Min value.</param>
        /// <param name="max">Max value.</param>
        public AxisRangeEventArgs(double min, double max)
        {
            this.Min = min;
            this.Max = max;
        }
    }
}
