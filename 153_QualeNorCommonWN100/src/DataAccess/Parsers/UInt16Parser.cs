/*
 * Reads a big-endian unsigned 16-bit value, returning null for a null array; {0x01, 0x2C} gives
 * 300.
 */
using System;
using System.Linq;

namespace QualeNor.Common.WN100.DataAccess.Parsers
{
    public class UInt16Parser : Parser<UInt16?>
    {
        public override UInt16? Parse(byte[] bytes)
        {
            if (bytes == null)
            {
                return null;
            }
            return GetUShortFromBytes(bytes);
        }

        private UInt16 GetUShortFromBytes(byte[] bytes)
        {
            // Only the first two reversed entries are read, that is the input's last two bytes.
            return BitConverter.ToUInt16(bytes.Reverse().ToArray(), 0);
        }
    }
}
