/*
 * Packs text into 6-bit codes, four characters to three bytes, and unpacks such bytes back into
 * ASCII. Only the low six bits of each character are stored. Unpacking maps codes below 0x20 into
 * the 0x40–0x5F range and leaves 0x20–0x3F as they are.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor
{
   public static class PackedAsciiConverter
   {
      public static byte[] PackAscii(string toBePacked)
      {
         int srcOffset = 0;
         // Pads with spaces to a multiple of four and to at least eight characters, so "AB"
         // becomes eight characters and yields six bytes.
         byte[] tempArray = Encoding.ASCII.GetBytes(toBePacked.PadRight(Math.Max(8, (toBePacked.Length + 3) / 4 * 4), ' '));

         List<byte> return_list = new List<byte>();

         int iterations = tempArray.Length;
         for (int i = 0; i < iterations; i += 4)
         {
            // Builds a 24-bit value from four 6-bit codes; for "AB" plus two spaces this is
            // 0x01<<18 + 0x02<<12 + 0x20<<6 + 0x20 = 0x042820.
            uint tmp = (tempArray[srcOffset] & (uint)0x3F) << 18;
            tmp += (tempArray[srcOffset + 1] & (uint)0x3F) << 12;
            tmp += (tempArray[srcOffset + 2] & (uint)0x3F) << 6;
            tmp += (tempArray[srcOffset + 3] & (uint)0x3F);

            byte[] scrollTemp = BitConverter.GetBytes(tmp);

            if (BitConverter.IsLittleEndian)
            {
               // After reversing, the most significant byte comes first and index 0 is zero, so
               // bytes 1 to 3 are the packed value: 04 28 20.
               Array.Reverse(scrollTemp);
               for (int tmpCounter = 1; tmpCounter < 4; tmpCounter++)
               {
                  return_list.Add(scrollTemp[tmpCounter]);
               }
            }
            else
            {
               for (int tmpCounter = 0; tmpCounter < 3; tmpCounter++)
               {
                  return_list.Add(scrollTemp[tmpCounter]);
               }
            }
            srcOffset += 4;
         }



         return return_list.ToArray();
      }

      public static byte[] UnPackAscii(ref byte[] packedData)
      {
         byte[] working = new byte[packedData.Length / 3 * 4];

         byte[] temp = new byte[packedData.Length];

         // Input shorter than three bytes gives null, and bytes after the last full group of three
         // are ignored.
         if (working.Length == 0)
         {
            return null;
         }

         Array.Copy(packedData, temp, packedData.Length);
         for (int i = 0; i < working.Length / 4; i++)
         {
            working[4 * i] = (byte)(temp[3 * i] >> 2);
            working[4 * i + 1] = (byte)(((temp[3 * i] & 0b0011) << 4) | ((temp[3 * i + 1] & 0b1111_0000) >> 4));
            working[4 * i + 2] = (byte)(((temp[3 * i + 1] & 0b1111) << 2) | ((temp[3 * i + 2] & 0b1100_0000) >> 6));
            working[4 * i + 3] = (byte)(temp[3 * i + 2] & 0b0011_1111);
         }

         for (int i = 0; i < working.Length; i++)
         {
            byte working2 = working[i];
            if (working2 < 0x20)
            {
               working2 |= 0x40;
            }
            working[i] = working2;
         }
         return working;
      }
   }
}
