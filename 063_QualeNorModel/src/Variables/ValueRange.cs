/*
 * Interval check over any IComparable type. Min and Max bound the range, and the IntervalType
 * flags choose whether each end is included. NumericalVariable.CheckValueRange accepts a value if
 * any one of its ranges contains it.
 */
using System;

namespace QualeNor.Model.Variables
{
    /// <summary>
    /// 数值范围
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ValueRange<T> where T : System.IComparable<T>
    {
        /// <summary>
        /// 最小值
        /// </summary>
        public T Min { get; set; }

        /// <summary>
        /// 最大值
        /// </summary>
        public T Max { get; set; }

        /// <summary>
        /// 区间类型
        /// </summary>
        public IntervalType Type { get; set; }

        /// <summary>
        /// 检查value是否在范围之内
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        virtual public bool IsValueInRange(T val)
        {
            bool result = false;
            if (Type == IntervalType.OPEN)
            {
                result = val.CompareTo(Min) > 0 && val.CompareTo(Max) < 0;
            }
            else
            {
                // Each end is tested against its own flag: with Min 0, Max 10 and only LEFT_CLOSED
                // set, the value 0 passes and 10 fails.
                if ((Type & IntervalType.LEFT_CLOSED) == IntervalType.LEFT_CLOSED)
                {
                    result = val.CompareTo(Min) >= 0;
                }
                else
                {
                    result = val.CompareTo(Min) > 0;
                }
                if ((Type & IntervalType.RIGHT_CLOSED) == IntervalType.RIGHT_CLOSED)
                {
                    result = val.CompareTo(Max) > 0 ? false : result;
                }
                else
                {
                    result = val.CompareTo(Max) >= 0 ? false : result;
                }
            }
            return result;
        }

        public ValueRange() { }
    }
}
