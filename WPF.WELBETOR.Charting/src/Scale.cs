using System.Collections.Generic;

namespace WPF.WELBETOR.Charting
{
    /// <summary>
    /// Places values of a range along an axis and chooses its tick values.
    /// </summary>
    public abstract class Scale
    {
        protected Scale()
        {
            TickCount = 10;
        }

        /// <summary>Number of intervals between the major ticks.</summary>
        public int TickCount { get; set; }

        /// <summary>Position of value within min..max, 0 at min and 1 at max.</summary>
        public abstract double ToRatio(double value, double min, double max);

        /// <summary>Tick values from min to max, both ends included.</summary>
        public abstract IList<double> GetTicks(double min, double max);
    }

    /// <summary>
    /// Linear scale: equal steps of value take equal lengths; the ticks split the range into
    /// TickCount equal intervals.
    /// </summary>
    public class LinearScale : Scale
    {
        public override double ToRatio(double value, double min, double max)
        {
            if (max == min)
            {
                return 0.0;
            }
            return (value - min) / (max - min);
        }

        public override IList<double> GetTicks(double min, double max)
        {
            List<double> ticks = new List<double>();
            int count = TickCount > 0 ? TickCount : 1;
            double step = (max - min) / count;
            for (int i = 0; i <= count; i++)
            {
                ticks.Add(min + step * i);
            }
            return ticks;
        }
    }
}
