/*
 * Converts between raw device byte fields and display text: a three-byte date into a short date
 * string, 6-bit packed ASCII bytes into text and back, and a float into text whose number of
 * decimals shrinks as its magnitude grows. Every method is static and keeps no state, so calls
 * need no order; ServiceParameterConverter uses Float2String when a float parameter has no format
 * of its own.
 */
using System;

namespace Welbetor.IA.DRS.Service.UI.ViewModel
{
    public class HartDataConverter
    {
        /// <summary>
        /// Reads byteArray[0] as day, [1] as month and [2] as years since 1900, so at least three
        /// bytes are needed; for example {15, 6, 124} gives 15 June 2024 in the current culture's
        /// short date form.
        /// </summary>
        public static string DateDisplayValue(byte[] byteArray)//spec: HART_SPEC004 Rev_55_3 Time_&_Date_Value_Encoding
        {
            string value = null;
            uint uDate = ((uint)byteArray[2] << 16) + ((uint)byteArray[1] << 8) + byteArray[0];
            // An all-zero field means no date is set, so null is returned.
            if (0 == uDate)
            {
                return (value);
            }

            uint year = (uDate & 0x00FF0000) >> 16;
            uint month = (uDate & 0x0000FF00) >> 8;
            uint day = (uDate & 0x000000FF);

            if (month < 1)
            {
                // A zero month or day is shown as 1 so that the DateTime constructor does not
                // throw; a month above 12 or a day past the end of the month gives null.
                month = 1;//Error
            }
            if (day < 1)
            {
                day = 1;//Error:0
            }
            // The month test runs first, so DaysInMonth only ever sees a month from 1 to 12; a day
            // such as 31 in February gives null.
            if (month > 12 || day > DateTime.DaysInMonth((int)year + 1900, (int)month))
            {
                return (value);
            }

            DateTime Date = new DateTime((int)year + 1900, (int)month, (int)day);
            value = Date.ToShortDateString();
            return (value);
        }

        /// <summary>
        /// Every 3 bytes hold four 6-bit characters, and a value with bit 0x20 clear gets 0x40
        /// added, so 0x00-0x1F become '@' to '_' while 0x20-0x3F stay ' ' to '?'. Example: bytes 04
        /// 20 C4 hold 1, 2, 3, 4, which decode to "ABCD".
        /// </summary>
        public static string UnpackAsciiString(int dwLength, byte[] pbyData, int offsetIndex)
        {
            if (0 == dwLength || null == pbyData)
            {
                throw new System.ArgumentNullException();
            }

            // dwState is the position inside a three-byte group: states 0 and 1 each emit one
            // character and state 2 emits two; dwData carries the leftover bits into the next
            // state.
            int dwData = 0;
            int dwState = 0;
            int dwIndex = 0;
            dwIndex = offsetIndex;
            string strResultString = "";
            // A length that is not a multiple of 3 stops mid-group, e.g. 4 bytes give five
            // characters.
            while (dwIndex < dwLength + offsetIndex)
            {
                char[] pbsTemp = new char[3];
                switch (dwState)
                {
                    case 0:
                        dwData = pbyData[dwIndex];
                        pbsTemp[0] = (char)((dwData & 0xFC) >> 2);
                        dwData = (pbyData[dwIndex] & 0x0003) << 4;
                        if ((pbsTemp[0] & 0x20) == 0)
                        {
                            pbsTemp[0] = (char)(pbsTemp[0] | 0x40);
                        }
                        pbsTemp[1] = '\0';
                        dwIndex++;
                        dwState++;
                        break;
                    case 1:
                        dwData |= (pbyData[dwIndex] & 0xF0) >> 4;
                        pbsTemp[0] = (char)(dwData & 0x3F);
                        dwData = (pbyData[dwIndex] & 0x0F) << 2;
                        if ((pbsTemp[0] & 0x20) == 0)
                        {
                            pbsTemp[0] = (char)(pbsTemp[0] | 0x40);
                        }
                        pbsTemp[1] = '\0';
                        dwIndex++;
                        dwState++;
                        break;
                    case 2:
                        dwData |= (pbyData[dwIndex] & 0xC0) >> 6;
                        pbsTemp[0] = (char)(dwData & 0x3F);
                        pbsTemp[1] = (char)(pbyData[dwIndex] & 0x3F);
                        pbsTemp[2] = '\0';
                        if ((pbsTemp[0] & 0x20) == 0)
                        {
                            pbsTemp[0] = (char)(pbsTemp[0] | 0x40);
                        }
                        if ((pbsTemp[1] & 0x20) == 0)
                        {
                            pbsTemp[1] = (char)(pbsTemp[1] | 0x40);
                        }
                        dwIndex++;
                        dwState = 0;
                        break;
                    default:
                        throw new System.ArgumentException();
                }

                // The '\0' after the last filled slot gives this step's character count; decoded
                // characters are never zero because low values get 0x40 added.
                int dwCount = 0;
                for (int i = 0; i < 3; i++)
                {
                    if (pbsTemp[i] == ' ')
                    {
                        pbsTemp[i] = (char)0x20;
                    }
                    if (pbsTemp[i] == '\0')
                    {
                        dwCount = i;
                        break;
                    }
                }

                strResultString += new string(pbsTemp, 0, dwCount);
            }
            return strResultString;
        }

        /// <summary>
        /// Reverse of UnpackAsciiString: each four characters of pcData keep their low 6 bits and
        /// fill three bytes at offsetIndex, so pcData needs at least 4 * dwPackedLength / 3
        /// characters, e.g. 32 for 24 bytes.
        /// </summary>
        public static void PackAsciiString(int dwPackedLength, int offsetIndex, byte[] pbsResultHexString, string pcData)
        {
            if (dwPackedLength <= 0 || null == pcData)
            {
                throw new System.ArgumentNullException();
            }
            if ((offsetIndex < 0) || (null == pbsResultHexString))
            {
                throw new System.ArgumentNullException();
            }
            // PackedASCII String length must be divisible by 3, e.g: 24/3=8, 36/3=12 ...
            if (dwPackedLength % 3 != 0)
            {
                throw new System.ArgumentException();
            }

            int dwUnpackedLength = 4 * (dwPackedLength / 3);

            // Uppercase
            pcData = pcData.ToUpper();

            for (byte i = 0; i < (byte)dwUnpackedLength / 4; i++)
            {
                byte[] d = new byte[4];
                for (int j = 0; j < 4; j++)
                {
                    // Only the low 6 bits survive, which is why the text is uppercased first: 'a'
                    // (0x61) would become 0x21 and unpack as '!'.
                    d[j] = (byte)(pcData[4 * i + j] & 0x3f);
                }
                // For "ABCD" (d = 1, 2, 3, 4) the bytes are (1<<2)+(2>>4) = 0x04, (2<<4)+(3>>2) =
                // 0x20 and (3<<6)+4 = 0xC4; the byte casts drop bits shifted past bit 7.
                byte x = (byte)((d[0] << 2) + (d[1] >> 4));
                pbsResultHexString[offsetIndex + i * 3] = x;
                x = (byte)((d[1] << 4) + (d[2] >> 2));
                pbsResultHexString[offsetIndex + 1 + i * 3] = x;
                x = (byte)((d[2] << 6) + d[3]);
                pbsResultHexString[offsetIndex + 2 + i * 3] = x;
            }
        }

        /// <summary>
        /// The band is chosen from the absolute value but the signed value is formatted in the
        /// current culture, e.g. -3.14159f uses "0.00000" and gives "-3.14159", and 123.456f uses
        /// "###.000" and gives "123.456".
        /// </summary>
        public static String Float2String(float fVal)
        {
            string strReturn = null;
            float fDigit = Math.Abs(fVal);
            string strFormat = ":f";
            if (100000.0f <= fDigit)
            {
                strFormat = ".0";
            }
            else if (100000.0f > fDigit && fDigit >= 10000.0f)
            {
                strFormat = "#####.0";
            }
            else if (10000.0f > fDigit && fDigit >= 1000.0f)
            {
                strFormat = "####.00";
            }
            else if (1000.0f > fDigit && fDigit >= 100.0f)
            {
                strFormat = "###.000";
            }
            else if (100.0f > fDigit && fDigit >= 10.0f)
            {
                strFormat = "##.0000";
            }
            else if (10.0f > fDigit && fDigit >= 1.0)
            {
                strFormat = "0.00000";
            }
            else if (1 > fDigit && fDigit >= 0.01)
            {
                strFormat = "0.000000";
            }
            else if (0.01 > fDigit)
            {
                strFormat = "0.000000";
            }
            double d = Convert.ToDouble(fVal);
            strReturn = String.Format("{0:" + strFormat + "}", d);
            return strReturn;
        }


    }
}
