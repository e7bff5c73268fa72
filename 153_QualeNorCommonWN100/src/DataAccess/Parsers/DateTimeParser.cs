/*
 * Parses six bytes into a local DateTime: the first four are a big-endian count of seconds from
 * the start of 1958, and the next two decide whether to add one second.
 */
using System;
using System.Linq;

namespace QualeNor.Common.WN100.DataAccess.Parsers
{
    public class DateTimeParser : Parser<DateTime?>
    {
        public override DateTime? Parse(byte[] bytes)
        {
            if (bytes == null)
            {
                return null;
            }
            byte[] timestamp = bytes.Take(4).ToArray();
            byte[] fracs = bytes.Skip(4).Take(2).ToArray();
            return CalculateUTCTime(timestamp, CalculateFracs(fracs));
        }

        private DateTime CalculateUTCTime(byte[] bytes, bool correctFlag)
        {
            // Reversing lets BitConverter on a little-endian machine read the big-endian bytes.
            int sec = BitConverter.ToInt32(bytes.Reverse().ToArray(), 0) + (correctFlag ? 1 : 0);
            int year = 1958;
            int mon = 1;
            int day = 1;
            int h = 0;
            int min = 0;
            int s = 0;
            // Years are counted as 365 days each; leap days from 1958 up to the year before the
            // result are subtracted from the day offset afterwards.
            int yearsec = sec / 31536000;
            year += yearsec;
            int yearday = (sec % 31536000) / 86400;
            int leapday = 0;
            for (int i = 1958; i < year; i++)
            {
                if (((i % 4) == 0))
                {
                    if (((i % 100) != 0) || ((i % 400) == 0))
                    {
                        leapday += 1;
                    }
                }
            }
            int hours = ((sec % 31536000) % 86400) / 3600;
            h += hours;
            int mins = ((sec % 31536000) % 86400) % 3600 / 60;
            min += mins;
            int ss = ((sec % 31536000) % 86400) % 3600 % 60;
            s += ss;
            // Example: 63334800 seconds gives year 1960, day offset 3 and hour 1, with no leap
            // days counted for 1958 and 1959.
            DateTime dateStart = new DateTime(year, mon, day, h, min, s);
            DateTime result = dateStart.AddDays((yearday - leapday));

            // The computed time is treated as UTC and shifted to the machine's time zone.
            return TimeZone.CurrentTimeZone.ToLocalTime(result);
        }

        private bool CalculateFracs(byte[] bytes)
        {
            // True when the two-byte fraction, read big-endian, is at least 16384 of 32768, that
            // is one half.
            if ((BitConverter.ToUInt16(bytes.Reverse().ToArray(), 0) * 1.0 / Math.Pow(2.0, 15.0)) >= 0.5)
            {
                return true;
            }
            return false;
        }
    }
}
