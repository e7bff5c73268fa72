/*
 * Static helpers that convert between .NET values and the byte layout used here: bit order
 * reversed within each byte, and floats as 4 big-endian IEEE 754 bytes whatever the host's byte
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QualeNor.DeviceStatus.Model.FF
{
    public static class FFDataConverter
    {
        //*****function to convert fields order in byte (fields>byte0byte1byte2byte3...)
        public static Byte[] InvertBitString(byte[] byteArray)
        {
            // A null array returns an empty array rather than throwing.
            List<Byte> byteListInverted = new List<Byte>();
            if (byteArray != null)
            {
                Byte byteInverted;
                //invert the bit order of each byte
                foreach (Byte octet in byteArray)
                {
                    byteInverted = 0;
                    for (int i = 0; i < 8; i++)
                    {
                        // Moves bit (7 - i) to bit i, e.g. 0x06 (00000110) becomes 0x60 (01100000)
                        // and 0x01 becomes 0x80; the order of bytes in the array is kept.
                        byteInverted |= (Byte)(((octet >> (7 - i)) & 1) << (i));
                    }
                    byteListInverted.Add(byteInverted);
                }
            }
            return byteListInverted.ToArray();
        }
        public static byte[] FloatToByteArray(float fVal)
        {
            byte[] tmpBytes = BitConverter.GetBytes(fVal);

            //Reverse to big-endian byte order
            byte tmp = 0x00;
            // Only 4-byte results are swapped, which a float always gives; e.g. 1.0f comes out as
            // 3F 80 00 00 instead of the little-endian host's 00 00 80 3F.
            if (BitConverter.IsLittleEndian && tmpBytes.GetLength(0) == 4)
            {
                tmp = tmpBytes[3];
                tmpBytes[3] = tmpBytes[0];
                tmpBytes[0] = tmp;

                tmp = tmpBytes[2];
                tmpBytes[2] = tmpBytes[1];
                tmpBytes[1] = tmp;
            }

            return tmpBytes;
        }
        public static float ByteArrayToFloat(byte[] byteArray, int startIndex)
        {
            if (byteArray == null)
            {
                throw new ArgumentNullException();
            }
            byte[] tmpBytes = new byte[4];
            // Reads the 4 bytes at startIndex as big-endian, the inverse of FloatToByteArray;
            // fewer than 4 bytes from startIndex, or a negative index, surface as
            // ArgumentOutOfRangeException from the catch.
            try
            {
                if (BitConverter.IsLittleEndian)
                {
                    tmpBytes[0] = byteArray[startIndex + 3];
                    tmpBytes[1] = byteArray[startIndex + 2];
                    tmpBytes[2] = byteArray[startIndex + 1];
                    tmpBytes[3] = byteArray[startIndex + 0];
                }
                else
                {
                    Array.Copy(byteArray, startIndex, tmpBytes, 0, 4);
                }
            }
            catch
            {
                throw new ArgumentOutOfRangeException();
            }
            float convertedVal = 0.0F;
            convertedVal = BitConverter.ToSingle(tmpBytes, 0);
            return convertedVal;
        }
    }
}
