/*
 * Static helpers for device data: one packs an unsigned value into a byte array at an offset, most
 * significant byte first. The other turns a float into text, using fewer decimals as the magnitude
 * grows so the total digit count stays roughly the same.
 */
using System;

namespace QualeNor.Model
{
    
    public static class DataUtility
    {
        /* Writes the value into the byte array at byteOffset, most significant byte first,
         * directly operating on the byte array without extra loop.
         * 
         * size: Expeted number of bytes of the source value to write, the size should be at most 4 bytes
         */
        public static void CopyToByteArrayLocal(ref byte[] byteArray, UInt32 value, int size, int byteOffset)
        {
            // Any failure inside, whether from the size check below or an index past the array's
            // end, reaches the caller as ArgumentNullException carrying the original message.
            try
            {
                switch (size)
                {
                    case 1:
                        byteArray[0 + byteOffset] = (byte)(value & 0xFF);
                        break;

                    case 2:
                        byteArray[0 + byteOffset] = (byte)((value & 0xFF00) >> 8);
                        byteArray[1 + byteOffset] = (byte)(value & 0xFF);
                        break;

                    case 3:
                        byteArray[0 + byteOffset] = (byte)((value & 0xFF0000) >> 16);
                        byteArray[1 + byteOffset] = (byte)((value & 0xFF00) >> 8);
                        byteArray[2 + byteOffset] = (byte)(value & 0xFF);
                        break;

                    case 4:
                        // Example: value 0x12345678 with size 4 and offset 2 stores 0x12, 0x34,
                        // 0x56, 0x78 at indexes 2 to 5. Smaller sizes drop the high bytes, so
                        // 0x1234 with size 1 stores only 0x34 at the offset.
                        byteArray[0 + byteOffset] = (byte)((value & 0xFF000000) >> 24);
                        byteArray[1 + byteOffset] = (byte)((value & 0xFF0000) >> 16);
                        byteArray[2 + byteOffset] = (byte)((value & 0xFF00) >> 8);
                        byteArray[3 + byteOffset] = (byte)(value & 0xFF);
                        break;

                    default:
                        throw new ArgumentException("Integral type parameter byte length should be within [1,4]");
                }
            }
            catch (Exception e)
            {
                throw new ArgumentNullException(e.Message);
            }
        }

        public static string Float2String(float fVal)
        {
            float absVal = Math.Abs(fVal);

            string formatVal = ":f";
            // Branches test the absolute value so negatives get the same precision, and the format
            // itself emits the sign. Example: -1234.567 falls in [1000, 10000), gets "####.00" and
            // prints as -1234.57.
            if (absVal >= 100000)
            {
                formatVal = ".0";
            }
            else if (100000 > absVal && absVal >= 10000)
            {
                formatVal = "#####.0";
            }
            else if (10000 > absVal && absVal >= 1000)
            {
                formatVal = "####.00";
            }
            else if (1000 > absVal && absVal >= 100)
            {
                formatVal = "###.000";
            }
            else if (100 > absVal && absVal >= 10)
            {
                formatVal = "##.0000";
            }
            else if (10 > absVal && absVal >= 1)
            {
                formatVal = "0.00000";
            }
            else if (1 > absVal && absVal >= 0.01)
            {
                formatVal = "0.000000";
            }
            else if (absVal < 0.01)
            {
                // Values under 0.01 keep six decimals too, so 0.001234 prints as 0.001234 while
                // 0.0000001 prints as 0.000000.
                formatVal = "0.000000";
            }
            double value = Convert.ToDouble(fVal);
            // The chosen pattern is spliced into a composite format item, so the output uses the
            // current culture's decimal separator.
            string floatString = string.Format("{0:" + formatVal + "}", value);

            return floatString;
        }
    }
}
