/*
 * Turns a date string into day, month and year offset bytes, and checks whether a date string
 * parses within a 1900 to 2155 range.
 */
using System;

namespace Welbetor.Dtm.EddlViewControl.Common
{
    public class DateUtility
    {
        public static byte[] ConvertDateStrToByte(string str, int byteSize)
        {
            // Byte 0 holds the day, byte 1 the month and byte 2 the year minus 1900, so 15 March
            // 2020 gives {15, 3, 120}. Text that does not parse leaves all bytes zero.
            byte[] result = new byte[byteSize < 3 ? 3 : byteSize];

            DateTime dt = DateTime.Now;

            if (!DateTime.TryParse(str, out dt)) { return result; }

            result[2] = (byte)(dt.Year - 1900);
            result[1] = (byte)dt.Month;
            result[0] = (byte)dt.Day;

            return result;
        }

        public static inputDataStates CheckDataDateFormat(string input)
        {
            DateTime parsedDate;
            if (!DateTime.TryParse(input, out parsedDate)) { return inputDataStates.DateFormatError; }

            // 2155 is the last year whose offset from 1900, 255, still fits in a byte.
            if (parsedDate.Year < 1900 || parsedDate.Year > 2155) { return inputDataStates.MinMaxRangeError; }

            return inputDataStates.Modified;
        }
    }
}
