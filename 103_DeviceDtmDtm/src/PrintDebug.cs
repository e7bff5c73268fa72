/*
 * Static helpers, sharing no state, that turn byte arrays, string sequences and timestamps into
 * one-line debug text.
 */
using System;
using System.Collections.Generic;

namespace DeviceDtm.Dtm
{
    public class PrintDebug
    {
        public static void WriteLine(string contentFormat, params object[] args)
        {
        }

        public static void WriteLine(DateTime timeStamp, string contentFormat, params object[] args)
        {
        }

        public static void WriteLineForValueCheck(DateTime timeStamp, string target, string symName, uint commandNo, byte[] value)
        {
        }

        public static string ByteArrayToString(byte[] value)
        {
            string content = string.Empty;
            if (value != null)
            {
                for (int i = 0; i < value.Length; i++)
                {
                    // Each byte is written in decimal, padded to at least two digits, followed by
                    // a space, so {5, 200} gives "05 200 ". A null array gives an empty string.
                    content += string.Format("{0:D2} ", value[i]);
                }
            }

            return content;
        }

        public static string StringListToLine(IEnumerable<string> strList, string separator = " ")
        {
            string content = string.Empty;
            foreach (string word in strList)
            {
                content += word;
                content += separator;
            }
            // TrimEnd removes trailing characters from the separator, so {"a","b"} with " " gives
            // "a b".
            content = content.TrimEnd(separator.ToCharArray());

            return content;
        }

        public static string DateTimeToString(DateTime dateTime)
        {
            DateTime localTime = dateTime;
            // The fields are used as stored, so 9:05:03.007 gives "09:05:03:007".
            return string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D3}", localTime.Hour, localTime.Minute, localTime.Second, localTime.Millisecond);
        }
    }
}
