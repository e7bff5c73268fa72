using System;
using System.Collections.Generic;

namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>
    /// Vertical axis on a logarithmic scale (base 10, or natural logarithm): equal ratios take
    /// equal distances. Values at or below zero cannot be placed and go to the axis start.
    /// </summary>
    public class LogarithmicYAxis : AdaptiveRangeAxis
    {
        private readonly bool isLog10;

        public LogarithmicYAxis(IAxisDataType axisDataType, bool isLog10) : base(axisDataType)
        {
            this.isLog10 = isLog10;
            MinValue = 1;
        }

        public override bool IsHorizontal { get { return false; } }

        private double Log(double value)
        {
            return isLog10 ? Math.Log10(value) : Math.Log(value);
        }

        private double Pow(double value)
        {
            return isLog10 ? Math.Pow(10, value) : Math.Exp(value);
        }

        public override double ToPixel(double axisValue, double length)
        {
            double min = CurrentMinValue;
            double max = CurrentMaxValue;
            if (min <= 0 || max <= min || axisValue <= 0)
            {
                return 0;
            }
            return (Log(axisValue) - Log(min)) / (Log(max) - Log(min)) * length;
        }

        public override double FromPixel(double offset, double length)
        {
            double min = CurrentMinValue;
            double max = CurrentMaxValue;
            if (length <= 0 || min <= 0 || max <= min)
            {
                return min;
            }
            return Pow(Log(min) + offset / length * (Log(max) - Log(min)));
        }

        /// <summary>
        /// One major tick at each whole power of the base inside the current range.
        /// </summary>
        public override IList<double> GetMajorTicks(double length)
        {
            List<double> ticks = new List<double>();
            double min = CurrentMinValue;
            double max = CurrentMaxValue;
            if (min <= 0 || max <= min || length <= 0)
            {
                return ticks;
            }
            for (double e = Math.Ceiling(Log(min)); e <= Log(max) + 1e-9; e++)
            {
                ticks.Add(Pow(e));
            }
            return ticks;
        }
    }
}
