/*
 * Converts raw byte fields into a DateTime date and a TimeSpan time of day.
 */
using System;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Utility
{
    public static class DateTimeUtility
    {
        private const uint TS_SEC_SCALE_FACTOR = 32000; 	/* Scale factor for time in seqond is 32000 */
        private const uint TS_SEC_PER_MIN = 60; 	/* Second value per minute */
        private const uint TS_MIN_PER_HR = 60;  /* Minutes value per hour */
        private const uint TS_HRS_PER_DAY = 24;	/* Daily Hours Value*/

        /// <summary>
        /// Byte 0 is the day, byte 1 the month and byte 2 the year offset from 1900, so 100 gives
        /// year 2000. An out-of-range month becomes 1 and day 0 becomes 1, but a day past the
        /// month's end makes the DateTime constructor throw.
        /// </summary>
        public static DateTime ConvertToDate(this byte[] bytes)
        {
            var yearPart = bytes[2] + 1900;
            var monthPart = bytes[1];

            if (bytes[1] < 1 || bytes[1] > 12)
            {
                monthPart = 1;
            }

            var dayPart = bytes[0];
            if (bytes[0] < 1)
            {
                dayPart = 1;
            }

            return new DateTime(yearPart, monthPart, dayPart);
       }

        public static TimeSpan ConvertToTime(byte[] bytes)
        {
            uint timeInSeconds;
            uint minutes, hours;

            // The first four bytes, in machine byte order, count units of 1/32000 second:
            // 117,152,000 gives 3661 s, which is 1 h 1 min 1 s; fractions are dropped and hours
            // wrap at 24.
            timeInSeconds = BitConverter.ToUInt32(bytes, 0) / TS_SEC_SCALE_FACTOR;
            minutes = timeInSeconds / TS_SEC_PER_MIN;
            hours = minutes / TS_MIN_PER_HR;

            var iseconds = (int)(timeInSeconds % TS_SEC_PER_MIN);
            var iminutes = (int)(minutes % TS_MIN_PER_HR);
            var ihours = (int)(hours % TS_HRS_PER_DAY);

            return new TimeSpan(ihours, iminutes, iseconds);
        }        
    }
}
