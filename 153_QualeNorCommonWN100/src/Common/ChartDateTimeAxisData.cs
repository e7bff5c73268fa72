/*
 * Maps ChartDateTime values onto a numeric chart axis as elapsed ticks and back again.
 * ToAxisDouble records the StartTime of each value it converts, and ToDataValue rebuilds values
 * from the last one recorded, so a round trip keeps the start time only when ToDataValue follows
 * ToAxisDouble for the same series.
 */
using Welbetor.Dtm.EddlViewControl.Charting;
using System;

namespace QualeNor.Common.WN100.Common
{
    public class ChartDateTimeAxisData : IAxisDataType
    {
        /// <summary>
        /// Until ToAxisDouble or the setter changes it, this is the time the object was created.
        /// </summary>
        private DateTime startTime = DateTime.Now;

        public DateTime StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
            }
        }

        public int Compare(Object valueOne, Object valueTwo)
        {
            // Both casts throw for arguments that are not ChartDateTime.
            long valueOneTicks = ((ChartDateTime)valueOne).TimeSpan.Ticks;
            long valueTwoTicks = ((ChartDateTime)valueTwo).TimeSpan.Ticks;
            return valueOneTicks.CompareTo(valueTwoTicks);
        }

        public bool ValidData(Object value)
        {
            try
            {
                // Every ChartDateTime passes, since its ticks lie within TimeSpan's own range;
                // other objects fail the cast and return false.
                return ((ChartDateTime)value).TimeSpan.Ticks >= minTicks && ((ChartDateTime)value).TimeSpan.Ticks <= maxTicks;
            }
            catch { }
            return false;
        }

        public virtual double DataLengthToDoubleAxisLength(Object value)
        {
            if (value is TimeSpan)
            {
                return ((TimeSpan)value).Ticks;
            }
            return 6000;
        }

        public virtual double ToAxisDouble(Object value)
        {
            if (value is ChartDateTime)
            {
                StartTime = ((ChartDateTime)value).StartTime;
                return ((ChartDateTime)value).TimeSpan.Ticks;
            }
            return 0;
        }

        public virtual Object ToDataValue(double value)
        {
            try
            {
                // For example 1e9 is one billion ticks, giving a point 100 seconds after
                // StartTime.
                long ticks = (long)value;
                if (ticks < minTicks)
                {
                    ticks = minTicks;
                }
                else if (ticks > maxTicks)
                {
                    ticks = maxTicks;
                }
                return new ChartDateTime(StartTime, StartTime + new TimeSpan(ticks));
            }
            catch (Exception)
            {
            }
            // Reached when StartTime plus the span passes DateTime's range; the result has a zero
            // span.
            return new ChartDateTime(StartTime, StartTime);
        }

        private static readonly long maxTicks = TimeSpan.MaxValue.Ticks;
        private static readonly long minTicks = TimeSpan.MinValue.Ticks;
    }
}
