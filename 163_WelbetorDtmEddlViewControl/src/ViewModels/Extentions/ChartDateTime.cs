using System;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    /// <summary>
    /// 图表时间轴
    /// </summary>
    public struct ChartDateTime : IComparable, IComparable<ChartDateTime>
    {
        /// <summary>
        /// 起始时间
        /// </summary>
        private DateTime startTime;
        /// <summary>
        /// 数据时间
        /// </summary>
        private DateTime dataTime;
        /// <summary>
        /// 初始化时间点
        /// </summary>
        /// <param name="sTime">起始时间</param>
        /// <param name="dtime">数据时间</param>
        public ChartDateTime(DateTime sTime, DateTime dtime)
        {
            this.startTime = sTime;
            this.dataTime = dtime;
        }

        /// <summary>
        /// 获取设置起始时间
        /// </summary>
        public DateTime StartTime { get { return this.startTime; } set { this.startTime = value; } }
        /// <summary>
        /// 获取设置数据时间
        /// </summary>
        public DateTime DataTime { get { return this.dataTime; } set { this.dataTime = value; } }
        /// <summary>
        /// 获取当前时刻距离起始时间差
        /// </summary>
        public TimeSpan TimeSpan { get { return this.DataTime - this.StartTime; } }
        /// <summary>
        /// 比较两者时间差
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int CompareTo(object value)
        {
            // Any instance sorts after null, as the IComparable convention requires.
            if (value == null)
            {
                return 1;
            }

            //implements IComparable CompareTo method
            if (!(value is ChartDateTime))
            {
                throw new ArgumentException("Must be ChartDateTime");
            }

            // Two values with different start times compare equal when their offsets match, so
            // ordering means elapsed time, not absolute time.
            ChartDateTime dateValue = (ChartDateTime)value;
            //此时不关注起始时间
            return this.TimeSpan.CompareTo(dateValue.TimeSpan);
        }
        /// <summary>
        /// 比较两者时间差
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int CompareTo(ChartDateTime value)
        {
            //此时不关注起始时间
            return this.TimeSpan.CompareTo(value.TimeSpan);
        }
    }
}
