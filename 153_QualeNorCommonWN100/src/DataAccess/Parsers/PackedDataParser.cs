/*
 * Decodes a packed measurement block by turning the bytes into a lowercase hex string and reading
 * three hex digits at a time as tenths, giving La, Lc, Lcp and FrequencyBandsSum band levels.
 */
using QualeNor.Common.WN100.Common;
using QualeNor.Common.WN100.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QualeNor.Common.WN100.DataAccess.Parsers
{
    public class PackedDataParser:Parser<PackedData>
    {
        public override PackedData Parse(byte[] bytesArray)
        {
            PackedData outVal = new PackedData();
            if (bytesArray==null) return null;

            // Takes bytes 5 to 8 and stores the text of ConvertBytesToDateTime's result.
            outVal.TimeStamp = ConvertBytesToDateTime(bytesArray.Take(9).Skip(5).Take(4).ToArray()).ToString();
            string strPackedData = ConvertBytesToHexStr(bytesArray);
            // Offsets here count hex characters, two per byte, so 10 is the high digit of byte 5.
            outVal.La = ConvertByteToSoundLevelFloat(strPackedData, 10);
            outVal.Lc = ConvertByteToSoundLevelFloat(strPackedData, 13);
            outVal.Lcp = ConvertByteToSoundLevelFloat(strPackedData, 16);
            outVal.OBList = new List<float>();
            for (int index = 0; index < SettingsConst.FrequencyBandsSum; index++)
            {
                // Band 0 starts at character 19 and band 28 ends at character 105, the last of the
                // 106 characters from 53 bytes; a shorter array makes the indexing throw.
                outVal.OBList.Add(ConvertByteToSoundLevelFloat(strPackedData, index * 3 + 19));
            }
            return outVal;
        }

        private string ConvertBytesToHexStr(byte[] byteArray)
        {
            string strPackedData = string.Empty;

            foreach (byte b in byteArray)
            {
                string str = Convert.ToString(b, 16);
                if (b < 16)
                {
                    // Pads single-digit bytes so every byte takes two characters and the offsets
                    // stay aligned.
                    str = "0" + str;
                }
                if (str.Length != 2)
                {
                    Console.WriteLine("Something wrong!!!");
                }
                strPackedData += str;
            }
            return strPackedData;
        }

        private float ConvertByteToSoundLevelFloat(string packedData, int startByteIndex, int byteLength = 3)
        {
            if (String.IsNullOrEmpty(packedData))
            {
                return 0;
            }
            
            string sLevel = string.Empty;
            for (int i = startByteIndex; i < startByteIndex + byteLength; i++)
            {
                sLevel += packedData[i];
            }
            // For example "1f4" is 500 and yields 50.0.
            return int.Parse(sLevel, System.Globalization.NumberStyles.HexNumber) / 10f;
        }

        private DateTime ConvertBytesToDateTime(byte[] byteArray)
        {
            return System.DateTime.Now;
        }
    }
}
