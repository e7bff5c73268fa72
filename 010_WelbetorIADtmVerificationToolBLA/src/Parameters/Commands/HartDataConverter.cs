/*
 * Converts between text and HART packed ASCII, where every three bytes hold four 6-bit character
 * codes. Unpacking restores each code to a printable character by setting bit 6 when bit 5 is
 * clear. Packing keeps the low six bits of each upper-cased character.
 */
using System;


namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Parameters.Commands
{
    public class HartDataConverter
    {
        public static string UnpackAsciiString(int dwLength, byte[] pbyData, int offsetIndex)
		{
			// A zero length or null data throws ArgumentNullException. dwLength counts bytes read
			// starting at offsetIndex.
			if (dwLength == 0 || pbyData == null)
			{
				throw new ArgumentNullException();
			}

			int inbuf = 0;
			int nibbleCount = 0;
            int i = 0;
            
            i = offsetIndex;
            string str = "";
            // Each pass consumes one byte, and nibbleCount tracks the position within a 3-byte
            // group. Bytes 1 and 2 of a group each finish one character, and byte 3 finishes two.
            // Example: bytes 04 20 C4 give codes 1, 2, 3, 4, which become "ABCD".
            while (i < dwLength + offsetIndex)
			{
				char[] pbyPackedAscii = new char[3];

				switch (nibbleCount)
				{
					case 0:
						inbuf = pbyData[i];
						// The top six bits form the first code, and the low two bits are carried
						// in inbuf into the next character.
						pbyPackedAscii[0] = (char)((inbuf & 0xFC) >> 2);
						inbuf = (pbyData[i] & 0x03) << 4;
						// Codes 0x00–0x1F map to 0x40–0x5F ('@' to '_'), and codes 0x20–0x3F stay
						// as they are, so a decoded character is never zero.
						if ((pbyPackedAscii[0] & 0x20) == 0)
						{
							pbyPackedAscii[0] = (char)(pbyPackedAscii[0] | 0x40);
						}
						pbyPackedAscii[1] = (char)0;
						i++;
						nibbleCount++;
						break;
					case 1:
						// Joins the two carried bits with the high nibble of this byte, then
						// carries this byte's low nibble forward as four bits.
						inbuf |= (pbyData[i] & 0xF0) >> 4;
						pbyPackedAscii[0] = (char)(inbuf & 0x3F);
						inbuf = (pbyData[i] & 0x0F) << 2;
						if ((pbyPackedAscii[0] & 0x20) == 0)
						{
							pbyPackedAscii[0] = (char)(pbyPackedAscii[0] | 0x40);
						}
						pbyPackedAscii[1] = (char)0;
						i++;
						nibbleCount++;
						break;
					case 2:
						inbuf |= (pbyData[i] & 0xC0) >> 6;
						pbyPackedAscii[0] = (char)(inbuf & 0x3F);
						// The third byte ends the group: its top two bits complete one code, and
						// its low six bits form the next code.
						pbyPackedAscii[1] = (char)(pbyData[i] & 0x3F);
						pbyPackedAscii[2] = (char)0;
						if ((pbyPackedAscii[0] & 0x20) == 0)
						{
							pbyPackedAscii[0] = (char)(pbyPackedAscii[0] | 0x40);
						}
						if ((pbyPackedAscii[1] & 0x20) == 0)
						{
							pbyPackedAscii[1] = (char)(pbyPackedAscii[1] | 0x40);
						}
						i++;
						nibbleCount = 0;
						break;
					default:
						throw new ArgumentException();
				}
				int length = 0;
				for (int j = 0; j < 3; j++)
				{
					if (pbyPackedAscii[j] == 0xA0)
					{
						pbyPackedAscii[j] = ' ';
					}
					// The zero written after the valid characters marks how many to append: one in
					// the first two cases, two in the third.
					if (pbyPackedAscii[j] == 0)
					{
						length = j;
						break;
					}
				}
                str += new string(pbyPackedAscii, 0, length);
			}
            return (str);
		}

        /// <summary>
        /// Writes 3 bytes for every 4 characters of pcData into pbsResultHexString, starting at
        /// offsetIndex. pcData must hold at least 4*(dwPackedLength/3) characters, or indexing
        /// throws.
        /// </summary>
        public static void PackAsciiString(int dwPackedLength, int offsetIndex, byte[] pbsResultHexString, string pcData)
        {
            if (dwPackedLength <= 0 || pcData == null)
            {
                throw new ArgumentNullException();
            }
            if (offsetIndex < 0 || pbsResultHexString == null)
            {
                throw new ArgumentNullException();
            }
            // The packed length must be a whole number of 3-byte groups.
            if (dwPackedLength % 3 != 0)
            {
                throw new ArgumentException();
            }

            int dwLength = (4 * (dwPackedLength / 3));

            // Upper-casing keeps letters in the 0x40–0x5F range. A lower-case 'a' masked to six
            // bits would otherwise decode as '!'.
            pcData = pcData.ToUpper();

            for (byte i = 0; i < (byte)dwLength / 4; ++i)
            {
                byte[] word = new byte[4];

                for (int j = 0; j < 4; ++j)
                {
                    word[j] = (byte)(pcData[4 * i + j] & 0x3F);
                }
                // Example: "ABCD" gives codes 1, 2, 3, 4, and these three steps produce bytes 04,
                // 20, C4.
                byte tmpByte = (byte)((word[0] << 2) + (word[1] >> 4));
                pbsResultHexString[offsetIndex + (i * 3)] = tmpByte;

                tmpByte = (byte)((word[1] << 4) + (word[2] >> 2));
                pbsResultHexString[offsetIndex + 1 + (i * 3)] = tmpByte;

                tmpByte = (byte)((word[2] << 6) + word[3]);
                pbsResultHexString[offsetIndex + 2 + (i * 3)] = tmpByte;
            }
        }
    }
}
