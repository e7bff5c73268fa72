/*
 * Converts between text and packed ASCII, where each character keeps six bits and four characters
 * fill three bytes. Packing upper-cases the text and masks each character to its low six bits;
 * unpacking restores each six-bit value by setting bit 0x40 when bit 0x20 is clear, so values 0 to
 * 31 become '@' to '_' and 32 to 63 become space to '?'.
 */
using System;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Utility
{
    public static class PackedASCIIConverter
    {
        public static byte[] PackAsciiString(string value)
        {
            // Only whole groups of four characters are packed: 10 characters give 6 bytes and drop
            // the last two, and fewer than 4 give length 0, which the overload rejects.
            int packedAsciiLength = (value.Length / 4) * 3;

            var packedAsciiByteArray = new byte[packedAsciiLength];

            PackAsciiString(packedAsciiLength, 0, packedAsciiByteArray, value);

            return packedAsciiByteArray;
        }

        /// <summary>
        /// Decodes dwLength bytes starting at offsetIndex; the first and second byte of each group
        /// yield one character each and the third yields two, so bytes 04 20 C4 give six-bit values
        /// 1, 2, 3, 4 and the text "ABCD".
        /// </summary>
        public static string UnpackAsciiString(int dwLength, byte[] pbyData, int offsetIndex)
        {
            if (dwLength == 0 || pbyData == null)
            {
                throw new ArgumentNullException();
            }

            // groupPosition tracks the byte position within a 3-byte group; bsHigh carries leftover bits
            // into the next byte.
            int bsHigh = 0;
            int groupPosition = 0;

            int byteIndex = 0;
            byteIndex = offsetIndex;
            string buffer = "";
            while (byteIndex < dwLength + offsetIndex)
            {
                char[] c = new char[3];
                switch (groupPosition)
                {
                    case 0:
                        bsHigh = pbyData[byteIndex];
                        c[0] = (char)((bsHigh & 0xfc) >> 2);
                        bsHigh = (pbyData[byteIndex] & 0x3) << 4;
                        if ((c[0] & 0x20) == 0) c[0] = (char)(c[0] | 0x40);
                        c[1] = '\0';
                        byteIndex++;
                        groupPosition++;
                        break;
                    case 1:
                        bsHigh = bsHigh | ((pbyData[byteIndex] & 0xf0) >> 4);
                        c[0] = (char)(bsHigh & 0x3f);
                        bsHigh = (pbyData[byteIndex] & 0xf) << 2;
                        if ((c[0] & 0x20) == 0) c[0] = (char)(c[0] | 0x40);
                        c[1] = '\0';
                        byteIndex++;
                        groupPosition++;
                        break;
                    case 2:
                        bsHigh = bsHigh | ((pbyData[byteIndex] & 0xc0) >> 6);
                        c[0] = (char)(bsHigh & 0x3f);
                        c[1] = (char)(pbyData[byteIndex] & 0x3f);
                        c[2] = '\0';
                        if ((c[0] & 0x20) == 0) c[0] = (char)(c[0] | 0x40);
                        if ((c[1] & 0x20) == 0) c[1] = (char)(c[1] | 0x40);

                        byteIndex++;
                        groupPosition = 0;
                        break;
                    default:
                        throw (new ArgumentException());
                }
                // i becomes the index of the first '\0' marker, so one character is appended for
                // the first two group positions and two for the third.
                int i = 0;
                for (int j = 0; j < 3; j++)
                {
                    if (c[j] == ' ')
                    {
                        c[j] = ' ';
                    }
                    if (c[j] == 0)
                    {
                        i = j;
                        break;
                    }
                }
                buffer += new String(c, 0, i);
            }

            return buffer;


        }

        /// <summary>
        /// Writes dwPackedLength bytes into pbsResultHexString at offsetIndex, reading four
        /// characters per three bytes; dwPackedLength must be a positive multiple of 3 and the text
        /// must supply that many characters.
        /// </summary>
        public static void PackAsciiString(int dwPackedLength, int offsetIndex, byte[] pbsResultHexString, string pcData)
        {
            if ((dwPackedLength <= 0) || (pcData == null))
            {
                throw new ArgumentNullException();
            }
            if ((offsetIndex < 0) || (pbsResultHexString == null))
            {
                throw new ArgumentNullException();
            }
            if (dwPackedLength % 3 != 0)
            {
                throw new ArgumentException();
            }
            int asciiLength = (dwPackedLength / 3) * 4;
            pcData = pcData.ToUpper();
            for (byte i = 0; i < (byte)asciiLength / 4; i++)
            {
                byte[] ac = new byte[4];
                for (int j = 0; j < 4; j++)
                {
                    ac[j] = (byte)(pcData[(4 * i) + j] & 63);

                }
                // The byte casts drop bits shifted past bit 7: for "ABCD" the values 1, 2, 3, 4
                // give (1<<2)+0 = 0x04, (2<<4)+0 = 0x20 and (3<<6)+4 = 0xC4.
                byte b = (byte)((ac[0] << 2) + (ac[1] >> 4));
                pbsResultHexString[offsetIndex + i + (i * 2)] = b;
                b = (byte)((ac[1] << 4) + (ac[2] >> 2));
                pbsResultHexString[offsetIndex + 1 + i + (i * 2)] = b;
                b = (byte)((ac[2] << 6) + ac[3]);
                pbsResultHexString[offsetIndex + 2 + i + (i * 2)] = b;
            }
        }
    }
}
