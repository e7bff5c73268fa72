namespace Welbetor.Dtm.EddlViewControl.Common
{
    using System;
    using Welbetor.Dds.Hart;

    /// <summary>
    /// The extension Methods for the IAxis.
    /// </summary>
    public static class IAxisUtility
    {
        /// <summary>
        /// Judge whether axis's min value is valid.
        /// </summary>
        /// <param name="axis">instance of IAxis</param>
        /// <returns>True if valid.</returns>
        public static bool HasValidMinValue(this IAxis axis)
        {
            // Null masks counts as not available, and only bit 0x4 of attr_avail is tested.
            return axis.masks != null && ((axis.masks.attr_avail & 0x00000004) != 0);
        }

        /// <summary>
        /// Judge whether axis's max value is valid.
        /// </summary>
        /// <param name="axis">instance of IAxis</param>
        /// <returns>True if valid.</returns>
        public static bool HasValidMaxValue(this IAxis axis)
        {
            // Null masks counts as not available, and only bit 0x8 of attr_avail is tested.
            return axis.masks != null && ((axis.masks.attr_avail & 0x00000008) != 0);
        }

        /// <summary>
        /// IF value is very close to a integer, this function will return the value.
        /// </summary>
        /// <param name="value">input value.</param>
        /// <returns>output value.</returns>
        public static double ToRoundValue(this double value)
        {
            // Snaps to the nearest integer within 1e-6. For example, 2.0000004 becomes 2 while
            // 2.00001 is returned unchanged. NaN fails the test and is returned as is.
            if (Math.Abs(Math.Round(value) - value) < 1e-6)
            {
                return Math.Round(value);
            }

            return value;
        }
    }
}
