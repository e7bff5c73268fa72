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
