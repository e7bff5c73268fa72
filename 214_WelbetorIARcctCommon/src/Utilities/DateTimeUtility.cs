using System;
using System.Linq;

namespace Welbetor.IA.Rcct.Common.Utilities
{
    /// <summary>
    /// Handles the conversion of date and time information
    /// </summary>
    public static class DateTimeUtility
    {
        #region Private Data Members

        /// <summary>
        /// The device counts time in 1/32000 s ticks, so 32000 ticks make one second.
        /// </summary>
        private const uint TS_SEC_SCALE_FACTOR = 32000;
        private const uint TS_SEC_PER_MIN = 60;
        private const uint TS_MIN_PER_HR = 60;
        private const uint TS_HRS_PER_DAY = 24;
       
        #endregion

        #region Public Methods

        /// <summary>
        /// Converts a byte array containing date and time info to DateTime
        /// </summary>
        /// <param name="bytes">The byte array containing the date and time information</param>
        /// <returns>A DateTime object containing the date from the byte array</returns>
        public static DateTime ConvertToDate(byte[] bytes)
        {
            // Layout is bytes[0] day, bytes[1] month and bytes[2] years since 1900, so at least 3
            // bytes are needed. {15, 6, 120} gives 2020-06-15.
            int year = bytes[2] + 1900;
            
            int month;
            if (bytes[1] < 1 || bytes[1] > 12)
            {
                month = 1;
            }
            else
            {
                month = bytes[1];
            }

            int day;
            // A zero day becomes 1. A day past the month's length is passed through, and the
            // DateTime constructor throws ArgumentOutOfRangeException.
            if (bytes[0] < 1)
            {
                day = 1;
            }
            else
            {
                day = bytes[0];
            }

            return new DateTime(year, month, day);
        }

        /// <summary>
        /// Converts Time from the Device's DLL in 1/32000 s units to a readable time format.
        /// </summary>
        /// <param name="bytes">The time in 1/32000 s units</param>
        /// <returns>Converted TimeSpan format of time</returns>
        public static TimeSpan ConvertToTime(byte[] bytes)
        {
            // Needs at least 4 bytes and reads them in the machine's byte order.
            uint tempValue = BitConverter.ToUInt32(bytes, 0);

            return ConvertToTime(tempValue);
        }

        /// <summary>
        /// Converts Time from the Device's DLL in 1/32000 s units to a readable 
        /// time format.
        /// </summary>
        /// <param name="tempValue">The time in 1/32000 s units</param>
        /// <returns>Converted TimeSpan format of time</returns>
        public static TimeSpan ConvertToTime(uint tempValue)
        {
            // convert from 1/32000 to sec
            uint tempSecond = tempValue / TS_SEC_SCALE_FACTOR;

            // Sub-second ticks are dropped. 115,200,000 ticks = 3600 s gives 01:00:00.
            uint tempMin = tempSecond / TS_SEC_PER_MIN;
            uint tempHour = tempMin / TS_MIN_PER_HR;
            
            // make sure we're limited to the correct number for the time series
            tempSecond = tempSecond % TS_SEC_PER_MIN;
            tempMin = tempMin % TS_MIN_PER_HR;
            // Wraps at 24 hours, with days discarded. 2,764,800,000 ticks = 86400 s gives
            // 00:00:00.
            tempHour = tempHour % TS_HRS_PER_DAY;

            return new TimeSpan((int)tempHour, (int)tempMin, (int)tempSecond);
        }
        #endregion
    }
}
