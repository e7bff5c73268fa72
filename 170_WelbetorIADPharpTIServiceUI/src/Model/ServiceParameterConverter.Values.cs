using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    public static partial class ServiceParameterConverter
    {
        /// <summary>
        /// 4-byte IEEE float, most significant byte first on the device.
        /// </summary>
        private static string DecodeFloat(ParameterData value, string format)
        {
            return DecodeFloat(GetBinaryBytes(value, 4), format);
        }

        /// <summary>
        /// ASCII text in the byte order of the device.
        /// </summary>
        private static string DecodeToString(ParameterData value)
        {
            return DecodeToString(GetBinaryBytes(value, -1, false));
        }

        /// <summary>
        /// HART date: day, month and year - 1900 in 3 bytes; an all-zero date shows "----".
        /// </summary>
        private static string DecodeToDate(ParameterData value, string format)
        {
            var bytes = GetBinaryBytes(value, 3, false);
            // DateDisplayValue reads byte 0 as the day and byte 2 as the year.
            return DataConverter.DateDisplayValue(bytes, format) ?? "----";
        }

        /// <summary>
        /// 4-byte count of seconds as a TimeSpan.
        /// </summary>
        public static TimeSpan DecodeTotalSecToTimeSpan(ParameterData value)
        {
            return TimeSpan.FromSeconds(BitConverter.ToUInt32(GetBinaryBytes(value, 4), 0));
        }
    }
}
