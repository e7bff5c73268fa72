/*
 * Pairs a double with a time and orders values by time alone, so sorting puts them in time order
 * and two values at the same time compare equal whatever their Val.
 */
using System;

namespace QualeNor.Common.WN100.Common
{
    public struct EDDLChartDataValue : IComparable<EDDLChartDataValue>
    {
        private double val;

        private DateTime time;

        public double Val
        {
            get
            {
                return val;
            }
            set
            {
                val = value;
            }
        }
        public DateTime Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }
        public int CompareTo(EDDLChartDataValue other)
        {
            // DateTime equality compares only ticks, so times with a different Kind but the same
            // ticks count as equal.
            if (other.Time == Time)
                return 0;
            if (Time > other.Time)
                return 1;
            else
                return -1;
        }

        public EDDLChartDataValue(double value, DateTime t)
        {
            val = value;
            time = t;
        }
    }
}
