using System;
using System.Text;

namespace ServiceCommonUtils
{
    /// <summary>
    /// Data exchange between Instrument and DTM
    /// For Upload, Parameter value is transfer to DTM message
    /// For Download, DTM message is transfer to Parameter value
    /// </summary>
    public class DTMDataConverter
    {
        private static readonly char[] szHexDigits = new char[] { '0', '1', '2', '3', '4', '5', 
            '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };     // for Hex string

        /// <summary>
        /// Process-wide switch read by CopyToParInfo: false decodes high byte first, true decodes
        /// low byte first and accepts only integral types of 1 to 4 bytes. It is public and static,
        /// so changing it affects every caller at once.
        /// </summary>
        public static bool m_bReverseByteOrder = false;
        private static string strNegativeInfinity = "-INF";
        private static string strPositiveInfinity = "+INF";
        private static string strIEEENegativeInfinity = "IEEE: -INFINITE";
        private static string strIEEEPositiveInfinity = "IEEE: +INFINITE";

        /// <summary>
        /// Convert uint32 date to string
        /// bit[31~24] unused, should be 0, bit[23~16] year offset from 1900
        /// bit[15~8] month in "1~12", bit[7~0] day in "1~31"
        /// uint32 will be converted to a string using ymd format and short date
        /// </summary>
        public static void DateDisplayValue(uint uIntDateVal, ref string szStrValue)
        {
            // The output is always assigned first, so a zero input or an invalid date never leaves
            // an earlier value behind.
            szStrValue = "";

            // Zero means no date is set and gives an empty string, not 1900.
            if (uIntDateVal == 0)
            {
                return;
            }

            // Bits 31 to 24 are ignored. Example: 0x00630C1F gives year 0x63 = 99 + 1900 = 1999,
            // month 12, day 31.
            uint uYear = (uIntDateVal & 0xFF0000) >> 16;

            uint uMonth = (uIntDateVal & 0xFF00) >> 8;
            uint uDay = (uIntDateVal & 0xFF);

            try
            {
                // A month or day out of range makes the DateTime constructor throw, and this is
                // reported as "Illegal Data" rather than passed on.
                DateTime dt = new DateTime((int)uYear + 1900, (int)uMonth, (int)uDay);
                // ToShortDateString follows the current culture, so the text changes with the
                // machine's regional settings.
                szStrValue = dt.ToShortDateString();
            }
            catch(Exception)
            {
                szStrValue = "Illegal Data";
            }
        }

        /// <summary>
        /// Convert time and Date to string
        /// bit[55~48] year, offset from 2000
        /// bit[47~40] month
        /// bit[36~32] day
        /// bit[28~24] hour, taken modulo 24
        /// bit[23~16] minute
        /// bit[15~0] milliseconds with low and high byte swapped,
        /// split into seconds {value/1000} and milliseconds {value%1000}
        /// </summary>
        public static void DateAndTimeDisplayValue(ulong uIntDateVal, ref string szStrValue)
        {
            szStrValue = "";

            if (uIntDateVal == 0)
            {
                return;
            }

            ulong uYear = (uIntDateVal & (0xFFUL << 48)) >> 48;
            ulong uMonth = (uIntDateVal & (0xFFUL << 40)) >> 40;
            // Day and hour are masked to 5 bits here, so bits 39 to 37 and 31 to 29 never reach
            // the result.
            ulong uDay = (uIntDateVal & (0x1FUL << 32)) >> 32;
            ulong uHour = (uIntDateVal & (0x1FUL << 24)) >> 24;
            ulong uMinute = (uIntDateVal & (0xFFUL << 16)) >> 16;

            // The two low bytes are swapped back before use. Example: low word 0x3075 becomes
            // 0x7530 = 30000, which gives 30 s and 0 ms.
            ulong uMicrSec = ((uIntDateVal & 0xFFUL) << 8) + ((uIntDateVal & 0xFF00UL) >> 8);
            ulong uMSec = uMicrSec / 1000;
            ulong uLSec = uMicrSec % 1000;

            try
            {
                // Any seconds value of 60 or more makes the constructor throw and gives "Illegal
                // Data". The two low bytes can reach 65535, which is 65 s.
                DateTime dt = new DateTime((int)uYear + 2000, (int)uMonth, (int)(uDay % 0x20), (int)(uHour % 0x18), 
                                                                                        (int)uMinute, (int)uMSec, (int)uLSec);
                szStrValue = dt.ToShortDateString() + " " + dt.TimeOfDay.ToString();
            }
            catch (Exception)
            {
                szStrValue = "Illegal Data";
            }
        }

        /// <summary>
        /// Convert float value to a string
        /// Remarks: format output float value according to round rule
        /// </summary>
        public static string Float2String(float fVal)
        {
            // Digits are chosen by magnitude, so the sign does not affect which format is picked.
            float fAbsVal = Math.Abs(fVal);
            string strNumFormat = ":f";

            // Max float number is 3.402823E+38, not more than:7 5 2 2 3 3 8
            if (fAbsVal >= 100000.0)
            {
                // This custom format has no integer digit placeholder, so values of 100000 and
                // above come out as whole numbers with no ".0" part.
                strNumFormat = ".0";
            }
            else if (100000.0 > fAbsVal && fAbsVal >= 10000.0)
            {
                strNumFormat = "#####.0";
            }
            else if (10000.0 > fAbsVal && fAbsVal >= 1000.0)
            {
                strNumFormat = "####.00";
            }
            else if (1000.0 > fAbsVal && fAbsVal >= 100.0)
            {
                strNumFormat = "###.000";
            }
            else if (100.0 > fAbsVal && fAbsVal >= 10.0)
            {
                strNumFormat = "##.0000";
            }
            else if (10.0 > fAbsVal && fAbsVal >= 1.0)
            {
                strNumFormat = "0.00000";
            }
            else if (1.0 > fAbsVal && fAbsVal >= (1 / 100.0))
            {
                strNumFormat = "0.000000";
            }
            else if (fAbsVal < (1 / 100.0))
            {
                strNumFormat = "0.000000";
            }

            // The value is widened to double before formatting. Formatting uses the current
            // culture, so the decimal separator may be a comma.
            double dblVal = Convert.ToDouble(fVal);
            string strOutput = String.Format("{0:" + strNumFormat + "}",dblVal);

            return strOutput;
        }

        /// <summary>
        /// Returns the four IEEE 754 bytes most significant byte first, whatever the host order.
        /// This is the order ByteArrayToFloat reads.
        /// </summary>
        public static byte[] FloatToByteArray(float fVal)
        {
            byte[] bByteArray = BitConverter.GetBytes(fVal);
            byte bTemp = 0;

            // On a little-endian host the order is reversed by swapping bytes 0 with 3 and 1 with
            // 2.
            if (BitConverter.IsLittleEndian)
            {
                if (bByteArray.GetLength(0) == 4)   // always true
                {
                    bTemp = bByteArray[3];
                    bByteArray[3] = bByteArray[0];
                    bByteArray[0] = bTemp;

                    bTemp = bByteArray[2];
                    bByteArray[2] = bByteArray[1];
                    bByteArray[1] = bTemp;
                }
            }

            return bByteArray;
        }

        /// <summary>
        /// Reads four bytes starting at startIndex as a big-endian IEEE 754 single. It is the
        /// inverse of FloatToByteArray.
        /// </summary>
        public static float ByteArrayToFloat(byte[] byteArray, int startIndex)
        {
            if (byteArray == null)
            {
                throw new ArgumentNullException();
            }

            byte[] byteActual = new byte[4];
            // get 4 bytes from startIndex
            try
            {
                // Bytes are copied in reverse so BitConverter, which uses host order, sees them
                // little-endian.
                if (BitConverter.IsLittleEndian)
                {
                    byteActual[0] = byteArray[startIndex + 3];
                    byteActual[1] = byteArray[startIndex + 2];
                    byteActual[2] = byteArray[startIndex + 1];
                    byteActual[3] = byteArray[startIndex];
                }
                else
                {
                    Array.Copy(byteArray, startIndex, byteActual, 0, 4);
                }

            }
            catch
            {
                // An index past the end of the array comes out as ArgumentOutOfRangeException, and
                // the original exception is dropped.
                throw new ArgumentOutOfRangeException();
            }

            // convert to float
            float fResVal = 0;
            fResVal = BitConverter.ToSingle(byteActual, 0);

            return fResVal;
        }

        /// <summary>
        /// Convert uint32 value in DTM message to a float value
        /// highest bits[31-24] means exponetial part
        /// remaining 24bits means mantissa part
        /// bit[31] mantissa symbol [0 is positive, 1 is negative]
        /// bit[30-24] exponetial [unsigned integer value bit[30-24] - 0x58]
        /// bit[23-0] mantissa as unsigned integer value
        /// </summary>
        public static float GetEJAServiceFloat(uint uintVal)
        {
            // The value is split into bytes, buff[3] being the most significant, so the layout
            // does not depend on host order.
            byte[] buff = new byte[4];

            buff[3] = (byte)((uintVal & 0xFF000000) >> 24);
            buff[2] = (byte)((uintVal & 0xFF0000) >> 16);
            buff[1] = (byte)((uintVal & 0xFF00) >> 8);
            buff[0] = (byte)((uintVal & 0xFF));

            //convert exponential part (8 bit)
            byte sign = buff[3];

            //convert mantissa part (24 bit)
            int mentissa = 0;

            // Mantissa is an unsigned 24-bit integer from 0 to 0xFFFFFF, with no implied leading
            // bit.
            mentissa = (buff[2] << 16) + (buff[1] << 8) + buff[0];

            float val = 0.0f;

            // Bit 31 is the sign. The negative branch subtracts 128 to remove the sign bit,
            // leaving the same 7-bit exponent.
            if (sign < 0x80)
            {
                //positive
                val = (float)((mentissa) * Math.Pow(2, (sign - 0x58)));
            }
            else
            {
                //negative
                val = (float)((-1) * (mentissa) * Math.Pow(2, (sign - 0x58 - 128)));
            }

            return val;
        }

        #region Copy Style conversion

        /// <summary>
        /// float-to-string converter
        /// </summary>
        /// <param name="uintVal">raw uint32 value that need to be converted</param>
        /// <returns>string type converted from float data</returns>
        public static string EJAServiceFloat2String(uint uintVal)
        {
            float view = GetEJAServiceFloat(uintVal);

            return DTMDataConverter.Float2String(view);
        }

        #endregion

        #region code for byte stream format conversion

        /// <summary>
        /// If reverse the byte order when parsing PSP value
        /// actually we don't need this function because our byte stream always match IP4 order
        /// keep this method just for backward compatibility
        /// </summary>
        public static bool ReverseByteOrder
        {
            get
            {
                return m_bReverseByteOrder;
            }
            set
            {
                m_bReverseByteOrder = value;
            }
        }

        /// <summary>
        /// convert bytes in DTM message to pInfo.Value property which is type of object
        /// NB: we should customize rule of transfer here when pInfo.Type is PackedAscii
        /// </summary>
        /// <param name="byteArray">DTM response or upload byte array</param>
        /// <param name="pInfo">ParameterInfo instance</param>
        /// <param name="byteCounter">byte offset within byteArray</param>
        public static void CopyToParInfo(byte[] byteArray, ParameterInfo pInfo, int byteCounter)
        {
            // Null input is ignored without error, and the status flags stay unchanged.
            if (byteArray == null || pInfo == null)
            {
                return;
            }

            // if this parameter not exists, value of ParameterInfo is null
            if ((pInfo.Status & TStatusType.PS_NOTEXIST) == TStatusType.PS_NOTEXIST)
            {
                return;
            }

            // integral numeric byte order is not reversed, means parameter received in IP4 order:
            // high byte <--> low byte
            if (m_bReverseByteOrder == false)
            {
                if (pInfo.Type == TValueType.VALTYPE_PACKEDASCII)
                {
                    pInfo.Value = UnpackAsciiString(pInfo.ByteLength, byteArray, byteCounter);
                }
                else if (pInfo.Type == TValueType.VALTYPE_DATE)
                {
                    // DATE takes three bytes, least significant first, from byteCounter. This
                    // gives the year/month/day layout DateDisplayValue expects, with bits 31 to 24
                    // at zero. Example: bytes 1F 0C 63 give 0x00630C1F.
                    pInfo.Value = ((((UInt32)(byteArray[byteCounter + 2])) << 16) +
                                   (((UInt32)(byteArray[byteCounter + 1])) << 8) +
                                    byteArray[byteCounter]);
                }
                else if (pInfo.Type == TValueType.VALTYPE_UINT32)
                {
                    // UINT32 is read most significant byte first. Example: 12 34 56 78 gives
                    // 0x12345678.
                    pInfo.Value = ((((UInt32)(byteArray[byteCounter])) << 24) +
                                   (((UInt32)(byteArray[byteCounter + 1])) << 16) +
                                   (((UInt32)(byteArray[byteCounter + 2])) << 8) +
                                    byteArray[byteCounter + 3]);
                }
                else if (pInfo.Type == TValueType.VALTYPE_INT32)
                {
                    pInfo.Value = (Int32)((byteArray[byteCounter] << 24) |
                                          (byteArray[byteCounter + 1] << 16) |
                                          (byteArray[byteCounter + 2] << 8) |
                                           byteArray[byteCounter + 3]);
                }
                else if (pInfo.Type == TValueType.VALTYPE_SINGLE)
                {
                    // Floats ignore m_bReverseByteOrder and are always read big-endian by
                    // ByteArrayToFloat.
                    pInfo.Value = ByteArrayToFloat(byteArray, byteCounter);
                }
                else if (pInfo.Type == TValueType.VALTYPE_UINT16)
                {
                    pInfo.Value = (UInt16)((byteArray[byteCounter] << 8) +
                                            byteArray[byteCounter + 1]);
                }
                else if (pInfo.Type == TValueType.VALTYPE_BYTE)
                {
                    // A type not matched by this chain leaves Value unchanged, but the status
                    // flags below are still cleared.
                    pInfo.Value = byteArray[byteCounter];
                }
                else if (pInfo.Type == TValueType.VALTYPE_BYTEARRAY)
                {
                    // The bytes are copied into a new array, so later changes to the message
                    // buffer do not reach Value.
                    byte[] result = new byte[pInfo.ByteLength];
                    for (int i = 0; i < pInfo.ByteLength; i++)
                    {
                        result[i] = byteArray[byteCounter + i];
                    }
                    pInfo.Value = result;
                }
            }
            else // byte order is reversed: low byte <--> high byte
            {
                // In reversed mode only integral types are accepted. Length is taken from
                // ByteLength, not from the type.
                if (pInfo.Type != TValueType.VALTYPE_BYTE &&
                    pInfo.Type != TValueType.VALTYPE_UINT16 &&
                    pInfo.Type != TValueType.VALTYPE_UINT32 &&
                    pInfo.Type != TValueType.VALTYPE_INT32)
                {
                    throw new ArgumentException("parameter type should be integral numetic type");
                }

                try
                {
                    switch (pInfo.ByteLength)
                    {
                        case 1:
                            pInfo.Value = byteArray[byteCounter];
                            break;
                        case 2:
                            // Two-byte values are stored here as UInt32, while the normal branch
                            // stores UInt16, so the boxed type depends on byte order.
                            pInfo.Value = (UInt32)((((UInt32)(byteArray[byteCounter + 1])) << 8) +
                                                    byteArray[byteCounter]);
                            break;
                        case 3:
                            // The three-byte case produces a boxed int, unlike the UInt32 of the
                            // other cases.
                            pInfo.Value = ((byteArray[byteCounter + 2]) << 16) +
                                           ((byteArray[byteCounter + 1]) << 8) +
                                             byteArray[byteCounter];
                            break;
                        case 4:
                            pInfo.Value = (((UInt32)(byteArray[byteCounter + 3])) << 24) +
                                           (((UInt32)(byteArray[byteCounter + 2])) << 16) +
                                           (((UInt32)(byteArray[byteCounter + 1])) << 8) +
                                            byteArray[byteCounter];
                            break;
                        default:
                            throw new ArgumentException("parameter byte length should be within [1,4]");

                    }
                }
                catch (Exception e)
                {
                    // Any failure here, including a short array or a bad length, is thrown again
                    // as ArgumentNullException that keeps only the message.
                    throw new ArgumentNullException(e.Message);
                }
            }

            // change status of ParameterInfo
            pInfo.Status &= ~TStatusType.PS_EDITED;
            // Clearing EDITED and ERROR marks the value as freshly read from the device.
            pInfo.Status &= ~TStatusType.PS_ERROR;
        }

        /// <summary>
        /// convert pInfo.EditValue(type is object) to bytes in DTM request message which is type of byte array
        /// there are two types conversion actually in this method:
        /// 1. string to byte array, this conversion is Pack operation
        /// 2. integral numeric type to byte array, exactly as the code shown below
        /// </summary>
        /// <param name="byteArray">byteArray reference used to save conversion output</param>
        /// <param name="pInfo">ParameterInfo instance used to provide conversion pair</param>
        /// <param name="byteCounter">byte offset within byteArray</param>
        public static void CopyToByteArray(ref byte[] byteArray, ParameterInfo pInfo, int byteCounter)
        {
            try
            {
                if (pInfo.Type == TValueType.VALTYPE_PACKEDASCII)
                {
                    // For PACKEDASCII, ByteLength must be a multiple of 3 and EditValue must
                    // supply 4 characters for every 3 bytes, or PackAsciiString throws.
                    DTMDataConverter.PackAsciiString(pInfo.ByteLength, byteCounter, byteArray, pInfo.EditValue.ToString());     // Fill For packed ascii type
                }
                else if (pInfo.Type == TValueType.VALTYPE_SINGLE)
                {
                    // EditValue must be boxed as float. The unboxing cast fails for any other
                    // boxed type.
                    byte[] bFloatArray = DTMDataConverter.FloatToByteArray((float)pInfo.EditValue);
                    Array.Copy(bFloatArray, 0, byteArray, byteCounter, 4);
                }
                else if (pInfo.Type == TValueType.VALTYPE_BYTEARRAY)
                {
                    Array.Copy((byte[])pInfo.EditValue, 0, byteArray, byteCounter, pInfo.ByteLength);
                }
                else if (pInfo.Type == TValueType.VALTYPE_DATE && pInfo.ByteLength == 3)
                {
                    // DATE is written least significant byte first, the order CopyToParInfo reads.
                    UInt32 uDate = Convert.ToUInt32(pInfo.EditValue);
                    byteArray[byteCounter] = (byte)(uDate & 0xFF);
                    byteArray[byteCounter + 1] = (byte)((uDate & 0xFF00) >> 8);
                    byteArray[byteCounter + 2] = (byte)((uDate & 0xFF0000) >> 16);
                }
                else            //unsigned integer type 
                {
                    // Integers are written most significant byte first. Each case unboxes a
                    // specific type, so EditValue must hold byte, UInt16, int or UInt32 to match
                    // lengths 1, 2, 3 or 4.
                    switch (pInfo.ByteLength)
                    {
                        case 1:
                            byteArray[byteCounter] = (byte)((byte)(pInfo.EditValue) & 0xFF);
                            break;

                        case 2:
                            byteArray[byteCounter] = (byte)(((UInt16)(pInfo.EditValue) & 0xFF00) >> 8);
                            byteArray[byteCounter + 1] = (byte)((UInt16)(pInfo.EditValue) & 0xFF);
                            break;

                        case 3:
                            byteArray[byteCounter] = (byte)(((int)(pInfo.EditValue) & 0xFF0000) >> 16);
                            byteArray[byteCounter + 1] = (byte)(((int)(pInfo.EditValue) & 0xFF00) >> 8);
                            byteArray[byteCounter + 2] = (byte)((int)(pInfo.EditValue) & 0xFF);
                            break;

                        case 4:
                            byteArray[byteCounter] = (byte)(((UInt32)(pInfo.EditValue) & 0xFF000000) >> 24);
                            byteArray[byteCounter + 1] = (byte)(((UInt32)(pInfo.EditValue) & 0xFF0000) >> 16);
                            byteArray[byteCounter + 2] = (byte)(((UInt32)(pInfo.EditValue) & 0xFF00) >> 8);
                            byteArray[byteCounter + 3] = (byte)((UInt32)(pInfo.EditValue) & 0xFF);
                            break;

                        default:
                            throw new ArgumentException("Integral type parameter byte length should be within [1,4]");
                    }
                }

            }
            catch (Exception e)
            {
                // Every failure, cast errors included, comes out as ArgumentNullException that
                // carries the original message.
                throw new ArgumentNullException(e.Message);
            }
        }

        /// <summary>
        /// unpack groups of 3 bytes into 4 characters of 6 bits each
        /// this result should fill up its tial blanks, not cleared in this method
        /// </summary>
        /// <param name="dwLength">bytes length in Ascii format pbyData[dwLength]</param>
        /// <param name="pbyData">bytes array which will be converted to string</param>
        /// <param name="offsetIndex">offset the beginning index in pbyData</param>
        /// <returns>the unpacked Ascii string</returns>
        public static string UnpackAsciiString(int dwLength, byte[] pbyData, int offsetIndex)
        {
            // A zero length is rejected here, while a negative length just gives an empty string.
            if (dwLength == 0 || pbyData == null)
            {
                throw new ArgumentNullException();
            }

            int c = 0;
            int dwState = 0;
            int j = 0;

            j = offsetIndex;    // initialize loop variable j to offset

            string szResult = "";
            // Each pass handles one byte and emits up to two characters. The state cycles 0, 1, 2
            // so every 3 bytes give 4 six-bit characters.
            while (j < dwLength + offsetIndex)
            {
                // Unfilled slots stay 0 and mark where the valid characters end in this buffer.
                Char[] szBuffer = new Char[3] { (char)0, (char)0, (char)0 };

                switch (dwState)
                {
                    case 0:
                        c = pbyData[j];
                        szBuffer[0] = (char)((c & 0xFC) >> 2);
                        c = (pbyData[j] & 0x03) << 4;
                        // Six-bit codes below 0x20 get 0x40 added, mapping them to '@' to '_'.
                        // Codes from 0x20 to 0x3F stay as space, digits and punctuation. Example:
                        // 0x01 gives 'A'.
                        if ((szBuffer[0] & 0x20) == 0)                    // fill blank
                        {
                            szBuffer[0] |= (char)0x40;
                        }
                        // States 0 and 1 emit one character. The 2 or 4 leftover bits are carried
                        // in c to the next byte.
                        szBuffer[1] = (char)0;
                        j += 1;
                        dwState += 1;
                        break;

                    case 1:
                        c |= (pbyData[j] & 0xF0) >> 4;
                        szBuffer[0] = (char)(c & 0x3F);
                        c = (pbyData[j] & 0x0F) << 2;
                        if ((szBuffer[0] & 0x20) == 0)                    // fill blank
                        {
                            szBuffer[0] |= (char)0x40;
                        }
                        szBuffer[1] = (char)0;
                        j += 1;
                        dwState += 1;
                        break;

                    case 2:
                        c |= (pbyData[j] & 0xC0) >> 6;
                        szBuffer[0] = (char)(c & 0x3F);
                        szBuffer[1] = (char)(pbyData[j] & 0x3f);
                        szBuffer[2] = (char)0;
                        if ((szBuffer[0] & 0x20) == 0)                   // fill blank
                        {
                            szBuffer[0] |= (char)0x40;
                        }
                        if ((szBuffer[1] & 0x20) == 0)                   // fill blank
                        {
                            szBuffer[1] |= (char)0x40;
                        }
                        j += 1;
                        dwState = 0;
                        break;

                    default:
                        throw new ArgumentException();
                }

                // count valid Ascii string length in szBuffer[3]
                int iFlg = 0;
                for (int k = 0; k < 3; k++)
                {
                    if (szBuffer[k] == 0x20)            // 0x20 means " " space char
                    {
                        szBuffer[k] = (char)0x20;
                    }

                    // The first NUL sets the count of characters to take. szBuffer[2] is always 0,
                    // so at most two are appended.
                    if (szBuffer[k] == 0)
                    {
                        iFlg = k;
                        break;
                    }
                }

                // A length that is not a multiple of 3 leaves the last carried bits unused.
                szResult += new string(szBuffer, 0, iFlg);
            }

            return szResult;
        }

        /// <summary>
        /// pack Ascii charachters into bytes, 4 characters of 6 bits each into 3 bytes
        /// </summary>
        /// <param name="dwPackedLength">packed byte length, must be a multiple of 3</param>
        /// <param name="offsetIndex">offset the beginning index in pbsResultHexString</param>
        /// <param name="pbsResultHexString">destination array</param>
        /// <param name="pcData">source string</param>
        public static void PackAsciiString(int dwPackedLength, int offsetIndex, byte[] pbsResultHexString, string pcData)
        {
            // A null string or a non-positive length throws ArgumentNullException, the same type
            // used for a null buffer.
            if (dwPackedLength <= 0 || pcData == null)
            {
                throw new ArgumentNullException();
            }

            if (offsetIndex < 0 || pbsResultHexString == null)
            {
                throw new ArgumentNullException();
            }

            if ((dwPackedLength % 3) != 0)
            {
                throw new ArgumentException();
            }

            // Example: 12 packed bytes hold 16 characters. pcData must have at least that many or
            // the indexer throws.
            int dwBufferLen = 4 * (dwPackedLength / 3);

            // Upper case is needed because only the low 6 bits are kept, and lower-case letters
            // would map onto other characters.
            pcData = pcData.ToUpper();

            // 1 Ascii char will convert to 6 bits
            // dwBufferlen / 4 is a group index here, suppose 00H is set in buf
            for (Byte j = 0; j < (Byte)dwBufferLen / 4; j++)
            {
                byte[] buf = new byte[4] { 0, 0, 0, 0 };

                int i;
                for (i = 0; i < 4; i++)
                {
                    buf[i] = (byte)(pcData[4 * j + i] & 0x3F);
                }

                // fill byteBuf
                Byte temp;

                // Each 4 characters of 6 bits are packed into 3 bytes, most significant bits
                // first. This is the inverse of UnpackAsciiString.
                temp = (byte)((buf[0] << 2) + (buf[1] >> 4));
                pbsResultHexString[offsetIndex + 0 + j * 3] = temp;



                temp = (byte)((buf[1] << 4) + (buf[2] >> 2));
                pbsResultHexString[offsetIndex + 1 + j * 3] = temp;



                temp = (byte)((buf[2] << 6) + (buf[3]));
                pbsResultHexString[offsetIndex + 2 + j * 3] = temp;
            }
        }

        /// <summary>
        /// Data conversion from Object to float type
        /// EJAService return "IEEE: -INFINITE"/"IEEE: +INFINITE" to InValid Value or Overlimit value
        /// MUST be converted to float.NegativeInfinity or float.PositiveInfinity
        /// For EJA960 product
        /// </summary>
        /// <param name="objVal"></param>
        /// <returns></returns>
        public static object ConvertToSingle(object objVal)
        {
            // objVal must not be null. The text markers are checked first, and anything else goes
            // through Convert.ToSingle.
            string strVal = objVal.ToString();

            if (strVal == strIEEENegativeInfinity || strVal == strNegativeInfinity)
            {
                return  Single.NegativeInfinity;
            }

            if (strVal == strIEEEPositiveInfinity || strVal == strPositiveInfinity)
            {
                return Single.PositiveInfinity;
            }
            return Convert.ToSingle(objVal);
        }

        /// <summary>
        /// Data conversion from float to string type
        /// Float.NegativeInfinity or float.PositiveInfinity MUST be converted to "IEEE: -INFINITE" or "IEEE: +INFINITE"
        /// EJAService not support float.NegativeInfinity or float.PositiveInfinity
        /// For EJA960 product
        /// </summary>
        /// <param name="objVal"></param>
        /// <returns></returns>
        public static string ConvertInfinityFloatToString(object objVal)
        {
            float fVal = Convert.ToSingle(objVal);
            if (Single.IsNegativeInfinity(fVal))
            {
                return strIEEENegativeInfinity;
            }

            if (Single.IsPositiveInfinity(fVal))
            {
                return strIEEEPositiveInfinity;
            }

            // Returns null for finite values, so callers must supply their own text for those.
            return null;
        }

        /// <summary>
        /// HexStr2HexArray - convert string to Array type
        /// </summary>
        /// <param name="szSource">input string, value is from <0,255>, so string length is within: <0,255></param>
        /// <returns>Array type value that convert from HexStr</returns>
        public static System.Array HexStr2HexArray(string szSource)
        {
            if (szSource == null)
            {
                throw new ArgumentNullException();
            }

            int szLength = szSource.Length;

            // create an array instance
            int[] dimension = new int[1] { szLength };
            Type elementType = typeof(Byte);
            System.Array HexArray = System.Array.CreateInstance(elementType, dimension);

            // fill the array instance
            try
            {
                for (int i = 0; i < szLength; i++)
                {
                    // Each char is cast to a byte, so code points above 255 lose their high byte.
                    // The catch below is not reached by this loop.
                    Byte temp = (byte)szSource[i];
                    HexArray.SetValue(temp, i);
                }
            }
            catch
            {
                throw new ArgumentException();
            }

            return HexArray;
        }
        #endregion
    }
}
