/*
 * Maps ChartDateTime values to chart axis doubles and back, using the tick count of a value's
 * offset from its own start time as the coordinate. Converting back clamps the tick count to the
 * TimeSpan range and adds it to this adapter's StartTime, so a round trip keeps the offset but
 * replaces the start: (s, s+5s) becomes 50,000,000 and then (StartTime, StartTime+5s).
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dtm.EddlViewControl.Charting;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    /// <summary>
    /// 适配器，将轴向数据ChartDateTime转化为浮点坐标
    /// </summary>
    public class ChartDateTimeAxisData : IAxisDataType
    {
        //有效最小时差
        static readonly long minTicks;
        //有效最大时差
        static readonly long maxTicks;

        /// <summary>
        /// 时间起始点
        /// </summary>
        private DateTime startTime = DateTime.Now;
        /// <summary>
        /// 设置获取时间起始点
        /// </summary>
        public DateTime StartTime
        {
            // Defaults to DateTime.Now at construction; only ToDataValue reads it.
            get { return startTime; }
            set { startTime = value; }
        }

        /// <summary>
        /// 轴向值转化为浮点型坐标
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual double ToAxisDouble(object value)
        {
            if (value is ChartDateTime)
            {
                // Uses the value's own start time, not this adapter's StartTime.
                return ((ChartDateTime)value).TimeSpan.Ticks;
            }
            // Any other type, including null, maps to coordinate 0.
            return 0;
        }

        /// <summary>
        /// 浮点型坐标转化为轴向数据
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual object ToDataValue(double value)
        {
            try
            {
                // Fractional ticks are truncated toward zero by the cast.
                long tempValue = (long)value;

                //边缘处理
                if (tempValue < minTicks)
                {
                    tempValue = minTicks;
                }
                else if (tempValue > maxTicks)
                {
                    tempValue = maxTicks;
                }

                // If StartTime plus the offset falls outside the DateTime range, the addition
                // throws and the catch below yields a zero offset instead.
                return new ChartDateTime(this.StartTime, this.StartTime + new TimeSpan(tempValue));
            }
            catch (Exception)
            {
            }

            return new ChartDateTime(this.StartTime, this.StartTime);
        }

        /// <summary>
        /// 轴向长度转化为浮点型长度
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual double DataLengthToDoubleAxisLength(object value)
        {
            if (value is TimeSpan)
            {
                return ((TimeSpan)value).Ticks;
            }

            // Anything other than a TimeSpan falls back to this fixed length.
            return 6000;
        }

        /// <summary>
        /// 判断左右两者数值大小，判断Double型时间大小
        /// </summary>
        /// <param name="valueOne"></param>
        /// <param name="valueTwo"></param>
        /// <returns></returns>
        public int Compare(object valueOne, object valueTwo)
        {
            // Casts without checks, so a null or non-ChartDateTime argument throws.
            long tickOne = ((ChartDateTime)valueOne).TimeSpan.Ticks;
            long tickTwo = ((ChartDateTime)valueTwo).TimeSpan.Ticks;
            return tickOne.CompareTo(tickTwo);
        }

        /// <summary>
        /// 边缘
        /// 判断时间数据是否有效
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool ValidData(object value)
        {
            // The catch turns null or non-ChartDateTime input into false instead of an exception.
            try
            {
                return !(((ChartDateTime)value).TimeSpan.Ticks < minTicks || ((ChartDateTime)value).TimeSpan.Ticks > maxTicks);
            }
            catch { }

            return false;
        }

        /// <summary>
        /// The bounds are the full TimeSpan tick range.
        /// </summary>
        static ChartDateTimeAxisData()
        {
            minTicks = TimeSpan.MinValue.Ticks;
            maxTicks = TimeSpan.MaxValue.Ticks;
        }
    }
}
