/*
 * Pairs a data time with a start time and orders values by the elapsed span between them, not by
 * either absolute time, so a point five minutes after one start equals a point five minutes after
 * another. A default value has both times at DateTime.MinValue and a zero span.
 */
using Welbetor.Dtm.EddlViewControl.Charting;
using System;

namespace QualeNor.Common.WN100.Common
{
    public struct ChartDateTime : IComparable, IComparable<ChartDateTime>
    {
        private DateTime dataTime;
        private DateTime startTime;

        public DateTime DataTime
        {
            get
            {
                return dataTime;
            }
            set
            {
                dataTime = value;
            }
        }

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

        /// <summary>
        /// Negative when DataTime precedes StartTime.
        /// </summary>
        public TimeSpan TimeSpan
        {
            get
            {
                return DataTime - StartTime;
            }
        }

        /// <summary>
        /// A null argument sorts before this value; any other object that is not a ChartDateTime
        /// throws ArgumentException.
        /// </summary>
        public int CompareTo(Object value)
        {
            if (value == null) return 1;
            if (!(value is ChartDateTime))
            {
                throw new ArgumentException("Must be ChartDateTime");
            }
            ChartDateTime other = (ChartDateTime)value;
            return TimeSpan.CompareTo(other.TimeSpan);
        }

        public int CompareTo(ChartDateTime value)
        {
            return TimeSpan.CompareTo(value.TimeSpan);
        }

        public ChartDateTime(DateTime sTime, DateTime dTime)
        {
            startTime = sTime;
            dataTime = dTime;
        }
    }
}
