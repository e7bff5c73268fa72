/*
 * Converts raw device bytes to parameter values and back, and formats those values as display
 * text. CopyToParInfo reads a value out of a received buffer into a ParameterInfo according to its
 * type and length. CopyToByteArray writes a ParameterInfo's EditValue into an outgoing buffer.
 * Both rely on the float, packed-ASCII and integer helpers below. Multi-byte numbers are
 * big-endian (most significant byte first), except dates and the reverse-byte-order path. The
 * static ReverseByteOrder flag is shared by every caller and switches CopyToParInfo to
 * little-endian integer decoding, while CopyToByteArray never consults it.
 */
using System;

namespace Welbetor.Dtm.QualeNor.Service
{
	/// <summary>
	/// This class deals with converting 4 byte value to display data format and vice versa
	/// </summary>
	public class DTMDataConverter
	{
		public DTMDataConverter()
		{
		}

		/// <summary>
		/// Gets or sets the shared m_bReverseByteOrder field, so a change applies to every later
		/// CopyToParInfo call.
		/// </summary>
		public static bool ReverseByteOrder
		{
            get { return m_bReverseByteOrder; }
            set { m_bReverseByteOrder = value; }
		}

        /// <summary>
        /// Formats a date packed into the low three bytes: bits 16–23 hold years after 1900, bits
        /// 8–15 the month and bits 0–7 the day. This is the same layout CopyToParInfo builds for
        /// VALTYPE_DATE. Zero yields an empty string.
        /// </summary>
        public static void DateDisplayValue( uint uIntDateVal, ref string szStrValue )
        {
            szStrValue = "";
            if (uIntDateVal == 0)
                return ;

            uint uiYear, uiMonth, uiDay ;
            uiYear = (uIntDateVal & 0x00FF0000) >> 16 ;
            uiMonth = (uIntDateVal & 0x0000FF00) >> 8 ;
            uiDay = (uIntDateVal & 0x000000FF) ;

            // A zero month or day becomes 1 so a partly filled date still builds. A month above 12
            // or a day past the month's end makes the DateTime constructor throw
            // ArgumentOutOfRangeException.
            if ( uiMonth < 1) uiMonth = 1 ;
            if ( uiDay < 1 ) uiDay = 1 ;

            DateTime myDateTime = new DateTime( (int)uiYear + 1900, (int)uiMonth, (int)uiDay) ;

            // Uses the current culture's short date pattern.
            szStrValue = myDateTime.ToShortDateString();
        }



		//---------------------- float / string arrangement ------------
		public static string Float2String( float fVal )
		{
            // Picks a custom format by magnitude so that bigger numbers get fewer decimals: one at
            // 10000 and above, two from 1000, three from 100, four from 10, five from 1 and six
            // below 1. The sign is ignored for the choice and kept in the output, e.g. -1234.567f
            // takes "####.00" and prints -1234.57.
            string sformat = ":f";
            float aval = Math.Abs(fVal);
            if (aval >= 100000.0f)
            {
                sformat = ".0";
            }
            else if ((100000.0f > aval) && (aval >= 10000.0f))
            {
                sformat = "#####.0";
            }
            else if ((10000.0f > aval) && (aval >= 1000.0f))
            {
                sformat = "####.00";
            }
            else if ((1000.0f > aval) && (aval >= 100.0f))
            {
                sformat = "###.000";
            }
            else if ((100.0f > aval) && (aval >= 10.0f))
            {
                sformat = "##.0000";
            }
            else if ((10.0f > aval) && (aval >= 1.0f))
            {
                sformat = "0.00000";
            }
            else if ((1.0f > aval) && (aval >= 0.01))
            {
                sformat = "0.000000";
            }
            else if (aval < 0.01)
            {
                sformat = "0.000000";
            }
            
            // The float is widened to double before formatting, and the fixed decimal count rounds
            // away the extra digits this exposes, so 0.1f prints as 0.100000.
            double dval = Convert.ToDouble(fVal);
            return string.Format("{0:" + sformat + "}", dval);
		}

		/// <summary>
		/// The function converts float value to byte array in any byte order.
		/// </summary>
		public static byte[] FloatToByteArray( float fVal )
		{
            // get byte array
            byte[] result = BitConverter.GetBytes(fVal);

            // swap the order of the 4 bytes in the array if litter-endian order
            byte tmp = 0;
            // BitConverter yields host order, so on a little-endian host the four bytes are
            // reversed. The result is therefore always big-endian IEEE 754, e.g. 1.0f becomes 3F
            // 80 00 00, the order ByteArrayToFloat reads back.
            if (BitConverter.IsLittleEndian)
            {
                if (result.GetLength(0) == 4)
                {
                    tmp = result[3];
                    result[3] = result[0];
                    result[0] = tmp;

                    tmp = result[2];
                    result[2] = result[1];
                    result[1] = tmp;
                }
            }
            return result;
		}

		/// <summary>
		/// This function converts byte array to float. Works in either byte order.
		/// </summary>
		public static float ByteArrayToFloat( byte[] byteArray, int startIndex )
		{
            if (byteArray == null)
			throw new ArgumentNullException();

            // Create a byte array containing the 4 bytes to be used to create the float
            byte[] tmpArr = new byte[4];
			// Reads four bytes from startIndex as a big-endian IEEE 754 float, reversing them into
			// host order on little-endian machines. If fewer than four bytes remain after
			// startIndex, the index or copy failure is caught and rethrown as
			// ArgumentOutOfRangeException without the original message.
			try
			{
                // swap the order of the 4 bytes in the array if in litter-endian order
				if ( BitConverter.IsLittleEndian )
				{
					tmpArr[0] = byteArray[startIndex + 3];
					tmpArr[1] = byteArray[startIndex + 2];
					tmpArr[2] = byteArray[startIndex + 1];
					tmpArr[3] = byteArray[startIndex + 0];
				}
				else
				{
					Array.Copy( byteArray, startIndex, tmpArr, 0, 4 ) ;
				}
			}
			catch // all exceptions
			{
				throw new ArgumentOutOfRangeException() ;
            }

            //Builds float number
            //first convert 4 byte data into float (ieee754) and then return it
            float result = 0 ;
            result = BitConverter.ToSingle( tmpArr, 0);

            return result;
		}

        /// <summary>
        /// Decodes a 32-bit word whose top byte is an exponent and whose low 24 bits are an
        /// unsigned mantissa. The value is mantissa × 2^(exponent − 88); an exponent of 0x80 or
        /// more marks a negative value and has 128 removed first. For example, 0x57000003 gives 3 ×
        /// 2^−1 = 1.5, and 0xD8000005 gives −5 × 2^0 = −5.
        /// </summary>
        public static float GetEJAServiceFloat(UInt32 uintVal)
        {
			// Last byte has exponent, the first 3 bytes contain the mantissa

			byte[] tmpArr = new byte[4] ;
            tmpArr[3] = (byte)((uintVal & 0xFF000000) >> 24);
            tmpArr[2] = (byte)((uintVal & 0x00FF0000) >> 16);
            tmpArr[1] = (byte)((uintVal & 0x0000FF00) >> 8);
            tmpArr[0] = (byte)(uintVal & 0x000000FF);

			byte exp = tmpArr[3];
			int mnts = 0;	
			float result = 0;

            // Rebuilds the low 24 bits as the mantissa; tmpArr[3] only supplies the exponent.
            mnts = (((int)tmpArr[2]) << 16) + (((int)tmpArr[1]) << 8) + (tmpArr[0]);

            if (exp < 0x80)
            {
                result = (float)((double)(mnts) * Math.Pow(2.0, (double)((int)exp - 88)));
            }
            else
            {
                result = (float)((-1.0 * (double)(mnts) * Math.Pow(2.0, (double)((int)exp - 88 - 128))));
            }

			return result;
		}

		/// <summary>
		/// Decodes with GetEJAServiceFloat, then formats with Float2String's magnitude-based
		/// decimals.
		/// </summary>
		public static string EJAServiceFloat2String( UInt32 uintVal )
		{
            
            float dval = GetEJAServiceFloat(uintVal);
            return Float2String(dval);
		}
		
		//---------------------- Parameter to byte array ---------------
		// Static members                                        
		public static void CopyToParInfo( byte[] byteArray, ParameterInfo pInfo, int byteCounter )
		{
			// A null buffer or parameter, or a parameter flagged PS_NOTEXIST, returns without
			// touching the parameter or its status.
			if ( byteArray == null || pInfo == null )
				return ;

			if ( (pInfo.Status & TStatusType.PS_NOTEXIST) != 0 )
				return ;

			// On this path byteCounter is the offset of the value's first byte.
			if ( ! m_bReverseByteOrder )
			{
				switch ( pInfo.Type )
				{
					case TValueType.VALTYPE_PACKEDASCII:
						pInfo.Value = UnpackAsciiString( pInfo.ByteLength, byteArray, byteCounter ) ;
						break;
					
                    case TValueType.VALTYPE_DATE:
                        // Dates take three bytes with the lowest address least significant (day,
                        // month, year), giving the layout DateDisplayValue expects.
                        pInfo.Value = (((uint)byteArray[byteCounter + 2] << 16) + ((uint)byteArray[byteCounter + 1] << 8) + (uint)byteArray[byteCounter]);
                        break;
                    case TValueType.VALTYPE_UINT32:
                        // Integers here are big-endian. VALTYPE_UINT32 always reads four bytes and
                        // VALTYPE_UINT16 two, regardless of ByteLength.
                        pInfo.Value = (((uint)byteArray[byteCounter + 0] << 24) + ((uint)byteArray[byteCounter + 1] << 16) + ((uint)byteArray[byteCounter + 2] << 8) + (uint)byteArray[byteCounter + 3]);
                        break ;
					
                    case TValueType.VALTYPE_SINGLE:
                    {
                        pInfo.Value = ByteArrayToFloat(byteArray, byteCounter);
                    }
					break;
				
					case TValueType.VALTYPE_UINT16:
						pInfo.Value = (UInt16)((byteArray[byteCounter + 0] << 8) + byteArray[byteCounter + 1]) ;
						break;
					case TValueType.VALTYPE_BYTE:
						pInfo.Value = byteArray[byteCounter] ;
						break;

					case TValueType.VALTYPE_BYTEARRAY:
						// Copies exactly ByteLength bytes into a new array, so the stored value
						// does not share the receive buffer.
						byte[] byteArrayValue = new byte[pInfo.ByteLength];
						for ( int i = 0 ; i < pInfo.ByteLength ; ++i )
						{
							byteArrayValue[i] = byteArray[byteCounter + i];
						}
						pInfo.Value = byteArrayValue ;
						break ;

					// Other types, including VALTYPE_INT32 on this path, leave Value unchanged,
					// yet the status bits below are still cleared.
					default:
						break;
				}
			}
			else
			{
				// The reverse path accepts only the four integral types and decodes by ByteLength
				// rather than by type, little-endian: bytes 34 12 with length 2 give 0x1234. The
				// type check sits outside the try, so it surfaces as ArgumentException.
				if ( ! ( pInfo.Type == TValueType.VALTYPE_BYTE 
						|| pInfo.Type == TValueType.VALTYPE_UINT16 
						|| pInfo.Type == TValueType.VALTYPE_UINT32 
						|| pInfo.Type == TValueType.VALTYPE_INT32) )
				{
					throw new ArgumentException( "parameter type should be integral numetic type" ) ;
				}

				try
				{
					switch ( pInfo.ByteLength )
					{
						case 1: 
							pInfo.Value = byteArray[byteCounter] ;
							break ;
						case 2: 
							// The expressions for lengths 1 to 4 yield byte, uint, int and uint,
							// so the stored value's type follows the length, not pInfo.Type.
							pInfo.Value = ( (uint)byteArray[byteCounter + 1] << 8 ) + byteArray[byteCounter] ;
							break ;
						case 3: 
							pInfo.Value = ( byteArray[byteCounter + 2] << 16 ) + ( byteArray[byteCounter + 1] << 8 ) + byteArray[byteCounter] ;
							break ;
						case 4: 
							pInfo.Value = ( (uint)byteArray[byteCounter + 3] << 24 ) + ( (uint)byteArray[byteCounter + 2] << 16 ) + ( (uint)byteArray[byteCounter + 1] << 8 ) + byteArray[byteCounter] ;
							break ;
						default:
							throw new ArgumentException( "parameter byte length should be within [1,4]" ) ;
					}
				}
				catch ( Exception e )
				{
					// Any failure, including a short buffer or a length outside 1–4, is rethrown
					// as ArgumentNullException carrying the original message.
					throw new ArgumentNullException( e.Message ) ;
				}
			}

			// Clear the minor and major error status
            pInfo.Status = pInfo.Status & (~TStatusType.PS_MINOR) ;
            // Runs only after a read that did not throw; every other status bit is kept.
            pInfo.Status = pInfo.Status & (~TStatusType.PS_MAJOR) ;
		}

		/// <summary>
		/// Writes pInfo.EditValue at byteCounter, big-endian for every numeric case, and unlike
		/// CopyToParInfo it ignores ReverseByteOrder. The array is not resized, so it must already
		/// have room for the bytes written.
		/// </summary>
		public static void CopyToByteArray( ref byte[] byteArray, ParameterInfo pInfo, int byteCounter )
		{
			try
			{
				if ( pInfo.Type == TValueType.VALTYPE_PACKEDASCII )
				{
					// ByteLength must be a multiple of 3, and the text must hold at least four
					// characters per three bytes.
					PackAsciiString( pInfo.ByteLength, byteCounter, byteArray, 
                                     pInfo.EditValue.ToString() );
				}
				else if ( pInfo.Type == TValueType.VALTYPE_SINGLE )
				{
					// Unboxing needs EditValue to hold a float; a boxed double or string fails
					// with InvalidCastException.
					byte[] tmpArr = FloatToByteArray( (float)( pInfo.EditValue ) ) ;
					Array.Copy ( tmpArr, 0, byteArray, byteCounter, 4 ) ;		
				}
				else
				{
					// The unboxing casts need EditValue boxed as exactly byte, ushort, int or uint
					// for lengths 1 to 4. For example, length 3 with 0x123456 writes 12 34 56.
					switch ( pInfo.ByteLength )
					{
						case 1: 
							byteArray[byteCounter] = (byte)((byte)( pInfo.EditValue ) & 0x00FF) ;							
							break ;
						case 2:		
							byteArray[byteCounter] = (byte)( ( (ushort)( pInfo.EditValue ) & 0xFF00 ) >> 8 ) ;
							byteArray[byteCounter +1] = (byte)( (ushort)( pInfo.EditValue ) & 0x00FF ) ;
							break ;
						case 3:
							byteArray[byteCounter] = (byte)( ( (int)( pInfo.EditValue ) & 0x00FF0000 ) >> 16 ) ;
							byteArray[byteCounter +1] = (byte)( ( (int)( pInfo.EditValue ) & 0x0000FF00 ) >> 8 ) ;
							byteArray[byteCounter +2] = (byte)( ( (int)( pInfo.EditValue ) & 0x000000FF ) ) ;
							break ;
						case 4: 
							byteArray[byteCounter] = (byte)( ( (uint)( pInfo.EditValue ) & 0xFF000000 ) >> 24 ) ;
							byteArray[byteCounter +1] = (byte)( ( (uint)( pInfo.EditValue ) & 0x00FF0000 ) >> 16 ) ;
							byteArray[byteCounter +2] = (byte)( ( (uint)( pInfo.EditValue ) & 0x0000FF00 ) >> 8 ) ;
							byteArray[byteCounter +3] = (byte)( ( (uint)( pInfo.EditValue ) & 0x000000FF ) ) ;
							break ;
						default:
							throw new ArgumentException( "Integral type parameter byte length should be within [1,4]" ) ;
					}
				}
			}
			catch ( Exception e )
			{
				// Every failure, including a cast mismatch or a short buffer, becomes
				// ArgumentNullException with the original message.
				throw new ArgumentNullException( e.Message ) ;
			}
		}
		
		/// <summary>
        /// PackedAscii uses 6 bits per character - 3 bytes of packed data comprise 4 characters
		/// </summary>
		public static string UnpackAsciiString( int dwLength, byte[] pbyData, int offsetIndex )
		{
			if ( dwLength == 0 || pbyData == null )
				throw new ArgumentNullException() ;

			// Decodes dwLength bytes from offsetIndex, emitting one, one, then two characters for
			// the three bytes of each group. Each 6-bit code gets 0x40 added when its bit 5 is
			// clear, mapping codes into 0x20–0x5F, so bytes 04 20 C4 unpack to "ABCD". When the
			// length is not a multiple of 3, trailing bytes are still decoded as the start of a
			// new group.
			int	bsCol, inCol, byteCol;

			bsCol = 0 ;					// bits carried over to the next character
			inCol = 0 ;					// position within the 3 byte group
			byteCol = 0 ;				// target column for byte array

            byteCol = offsetIndex;
            
            string str = "";
            while (byteCol < dwLength + offsetIndex)		// unpack dwLength bytes ...
			{
                char[] Input = new char[3];

				switch (inCol)       // prepare characters from the 24 bit input
				{
					case 0:
						bsCol = pbyData[byteCol];
                        Input[0] = (char)((bsCol & 0xFC) >> 2);    // Set up with bit#0-1 cut off
						bsCol = (pbyData[byteCol] & 0x03) << 4; // 2 bits left. Save & go to next byte
                        if ((Input[0] & 0x20) == 0)          // if bit#5 is 0,
						{
							Input[0] += (char)0x40;	// Set bit#6
						}
						Input[1] = (char)0;
                        byteCol++;
                        inCol++;
						break ;
					case 1:
						bsCol |= (pbyData[byteCol] & 0xF0) >> 4;
						Input[0] = (char)(bsCol & 0x3F);
						bsCol = (pbyData[byteCol] & 0x0F) << 2;
                        if ((Input[0] & 0x20) == 0)          // if bit#5 is 0,
						{
							Input[0] += (char)0x40 ; // Set bit#6
						}
						Input[1] = (char)0;
                        byteCol++;
                        inCol++;
						break ;
					case 2:
						bsCol |= (pbyData[byteCol] & 0xC0) >> 6;
						Input[0] = (char)(bsCol & 0x3F);
						Input[1] = (char)(pbyData[byteCol] & 0x3F);
						Input[2] = (char)0;
                        if ((Input[0] & 0x20) == 0)          // if bit#5 is 0,
						{
							Input[0] += (char)0x40 ; // Set bit#6
						}
                        if ((Input[1] & 0x20) == 0)          // if bit#5 is 0,
						{
							Input[1] += (char)0x40 ; // Set bit#6
						}
						byteCol++;
						inCol = 0;
						break ;
					default:
						throw new ArgumentException() ;
				}

				int dataLength = 0;
                for (int i = 0; i < 3; i++)                 // Check data length
				{
					// Every produced code is non-zero, so the first zero is the slot left unset;
					// cases 0 and 1 therefore emit one character and case 2 emits two.
					if (Input[i] == 0x00)           // if it's terminator,
					{
						dataLength = i;
						break;
					}
				}
                str += new string(Input, 0, dataLength);
			}

            return str;
		}

        /// <summary>
        /// Inverse of UnpackAsciiString: writes dwPackedLength bytes at offsetIndex, taking four
        /// characters for each three bytes. pcData must hold at least 4 × dwPackedLength / 3
        /// characters. Shorter text makes the indexer throw, extra characters are ignored, and no
        /// padding is added.
        /// </summary>
        public static void PackAsciiString(int dwPackedLength, int offsetIndex, byte[] pbsResultHexString, string pcData)
		{
			if ( dwPackedLength <= 0 || pcData == null)
				throw new ArgumentNullException();

			if ( offsetIndex < 0 || pbsResultHexString == null )
				throw new ArgumentNullException() ;

			if (dwPackedLength % 3 != 0)       // PackedLength must be multiple of 3
				throw new ArgumentException() ;

			int InputByteNum = 4 * (dwPackedLength/3);

            // Upper-casing keeps letters in 0x40–0x5F. A lowercase 'a' (0x61) would keep code 0x21
            // and unpack as '!'.
            pcData = pcData.ToUpper();	// upper case char support

            // Convert to the 24 bit Output char string
            for (byte i=0; i < InputByteNum/4; i++)
            {
                byte[] Input = new byte[4];    // save 24 bits

                for ( int j = 0; j < 4; j++ )
                {
                    // Only the low 6 bits of each character survive.
                    Input[j] = (byte)( pcData[4 * i + j] & 0x3F );
                }

                byte tmp;
                // The byte casts drop bits shifted above bit 7. "ABCD" gives codes 1, 2, 3, 4 and
                // bytes 04 20 C4.
                tmp = (byte)( (Input[0] << 2) + (Input[1] >> 4) );
                pbsResultHexString[i * 3 + offsetIndex] = tmp;
                tmp = (byte)( (Input[1] << 4) + (Input[2] >> 2) );
                pbsResultHexString[i * 3 + 1 + offsetIndex] = tmp;
                tmp = (byte)( (Input[2] << 6) + Input[3] );
                pbsResultHexString[i * 3 + 2 + offsetIndex] = tmp;
            }
		}


        /// <summary>
        /// Accepts either spelling of each infinity string, the IEEE form
        /// ConvertInfinityFloatToString produces or the short "+INF"/"-INF". Any other value goes
        /// through Convert.ToSingle, which throws on text it cannot parse.
        /// </summary>
        public static object ConvertToSingle(object objVal)
        {
            string strval = objVal.ToString();
            if (strval == DTMDataConverter.strIEEENegativeInfinity ||
                strval == DTMDataConverter.strNegativeInfinity)
            {
                return Single.NegativeInfinity;
            }
            else if(strval == DTMDataConverter.strIEEEPositiveInfinity ||
                    strval == DTMDataConverter.strPositiveInfinity)
            {
                return Single.PositiveInfinity;
            }
            else
            {
                return Convert.ToSingle(objVal);
            }
        }
        /// <summary>
        /// Returns the IEEE text for an infinite value and null for any finite one, so callers must
        /// format finite values themselves.
        /// </summary>
        public static string ConvertInfinityFloatToString(object objVal)
        {
            Single floatval = Convert.ToSingle(objVal);
            if (Single.IsNegativeInfinity(floatval))
            {
                return DTMDataConverter.strIEEENegativeInfinity;
            }
            else if (Single.IsPositiveInfinity(floatval))
            {
                return DTMDataConverter.strIEEEPositiveInfinity;
            }
            return null;
        }

		/// <summary>
		/// Each character's UTF-16 code is cast to a byte, keeping only its low 8 bits. The text is
		/// not parsed as hex digits, so "1A" gives 0x31 0x41.
		/// </summary>
		public static Array HexStr2HexArray( string szSource )
		{
			if ( szSource == null )
				throw new ArgumentNullException() ;

			int count = szSource.Length ;
			Array arr = Array.CreateInstance( typeof(byte), count ) ;
			try
			{
				for (int iIndex = 0 ; iIndex < count ; iIndex ++ )
				{
					byte item = (byte)( szSource[iIndex] ) ;
					arr.SetValue( item, iIndex ) ;
				}
			}
			catch
			{
				throw new ArgumentException() ;
			}
			return arr ;
		}

		private static readonly char[] szHexDigits = new char[16] {'0', '1', '2', '3', '4', '5', '6', '7',
														   '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};

		/// <summary>
		/// Backing field of ReverseByteOrder. Being public, it can also be set directly; only
		/// CopyToParInfo reads it.
		/// </summary>
		public static bool		m_bReverseByteOrder = false ;
        /// <summary>
        /// These are the text forms ConvertToSingle recognises; ConvertInfinityFloatToString
        /// produces only the two IEEE forms.
        /// </summary>
        static string strIEEENegativeInfinity = "IEEE: -INFINITE";
        static string strIEEEPositiveInfinity = "IEEE: +INFINITE";
        static string strNegativeInfinity = "-INF";
        static string strPositiveInfinity = "+INF";
	}
}
