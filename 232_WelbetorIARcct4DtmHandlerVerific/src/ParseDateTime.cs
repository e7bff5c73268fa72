using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.Utilities;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    ///  Time parser
    /// </summary>
    public static class ParseDateTime
    {
        /// <summary>
        /// Date and time of day from the byte arrays of two read responses.
        /// </summary>
        /// <param name="date">Response holding the date bytes.</param>
        /// <param name="time">Response holding the time bytes.</param>
        /// <returns>The date plus the time of day.</returns>
        public static DateTime Parse(ReadResponseInfo date, ReadResponseInfo time)
        {
            // The device data accesses give a date variable as a DateTimeValue and a time variable (1/32000 s) as a
            // UIntValue; raw bytes are decoded.
            if (date.DataValue is DateTimeValue && time.DataValue is UIntValue)
            {
                return ((DateTimeValue)date.DataValue).Value.Date + DateTimeUtility.ConvertToTime(((UIntValue)time.DataValue).Value);
            }
            return ParserDateTime(((BinaryByteArrayValue)DecodeByteArray(date.DataValue)).Value, ((BinaryByteArrayValue)DecodeByteArray(time.DataValue)).Value);
        }

        /// <summary>
        /// Parser the datetime
        /// </summary>
        /// <param name="dateBytes"></param>
        /// <param name="timeBytes"></param>
        /// <returns></returns>
        private static DateTime ParserDateTime(byte[] dateBytes, byte[] timeBytes)
        {
            // The parsed time is added to the date as an offset within that day.
            return DateTimeUtility.ConvertToDate(dateBytes) + DateTimeUtility.ConvertToTime(timeBytes);
        }

        /// <summary>
        /// Decode array
        /// </summary>
        /// <param name="originValue"></param>
        /// <returns></returns>
        private static DataValue DecodeByteArray(DataValue originValue)
        {
            // Only binary byte arrays are accepted; the value is wrapped again in a new
            // BinaryByteArrayValue and any other type throws.
            if (originValue is BinaryByteArrayValue)
            {
                return new BinaryByteArrayValue(((BinaryByteArrayValue)originValue).Value);
            }
            else
            {
                throw new InvalidCastException();
            }
        }
    }
}
