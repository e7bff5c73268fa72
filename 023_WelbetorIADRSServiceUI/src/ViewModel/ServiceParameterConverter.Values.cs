using System;
using System.Linq;
using Welbetor.IA.DRS.Service.Datatypes.Parameter;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.DRS.Service.UI.ViewModel
{
    public static partial class ServiceParameterConverter
    {
        /// <summary>
        /// Returns the raw bytes, first cut to byteSize if it is positive, then reversed when
        /// reverse is set. A value that is not a BinaryByteArrayValue throws NotSupportedException.
        /// </summary>
        private static byte[] GetBinaryBytes(ParameterDataValue value, int byteSize = -1, bool reverse = true)
        {
            if (!(value.Value is BinaryByteArrayValue))
            {
                throw new NotSupportedException(value.ToString());
            }
            byte[] bytes = ((BinaryByteArrayValue)value.Value).Value;
            if (byteSize > 0)
            {
                bytes = bytes.Take(byteSize).ToArray();
            }
            if (reverse)
            {
                bytes = bytes.Reverse().ToArray();
            }
            return bytes;
        }

        private static string DecodeFloat(ParameterDataValue value, string format)
        {
            return DecodeFloat(GetBinaryBytes(value, 4, true), format);
        }

        private static string DecodeToString(ParameterDataValue value)
        {
            // Text keeps the byte order of the device.
            return DecodeToString(GetBinaryBytes(value, -1, false));
        }

        /// <summary>
        /// Every 3 packed bytes hold four 6-bit characters (HART packed ASCII).
        /// </summary>
        private static string DecodePacedASCII(ParameterDataValue value)
        {
            byte[] bytes = GetBinaryBytes(value, -1, false);
            return HartDataConverter.UnpackAsciiString(bytes.Length, bytes, 0).TrimEnd();
        }

        /// <summary>
        /// HART date: day, month and year - 1900 in 3 bytes; an all-zero date shows "----".
        /// </summary>
        private static string DecodeToDate(ParameterDataValue value)
        {
            return HartDataConverter.DateDisplayValue(GetBinaryBytes(value, 3, false)) ?? "----";
        }
    }
}
