/*
 * Builds one export text line per device parameter, looking each parameter up by ID in the
 * ParameterInfoList assigned through ParameterList. Every Update method takes a parameter ID and a
 * caption and pads the caption left-aligned to 35 characters. It then appends a tab, a comma and
 * space, and the value in a format chosen by the ID or by the value type. ParameterList must be
 * set before any Update call, and the ID must be found; otherwise an exception is thrown.
 */
using System;

namespace Welbetor.Dtm.QualeNor.Service
{
    public class OutputStringFormater
    {
        private ParameterInfoList ParamInfoList;
        
        public OutputStringFormater()
        {
        }
        
        public ParameterInfoList ParameterList
        {
            get
            {
                return ParamInfoList;
            }
            
            set
            {
                // A null assignment is ignored, so once a list is set it can be replaced but never
                // cleared.
                if (value != null)
                {
                    ParamInfoList = value;
                }
            }
        }

        /// <summary>
        /// Produces the hexadecimal form of the value. Each cast unboxes, so the stored value must
        /// be exactly the CLR type of its TValueType, which ParameterInfo.Value keeps by converting
        /// on set. Types not handled here, such as SINGLE, DOUBLE, strings and dates, give an empty
        /// string.
        /// </summary>
        public string UpdateHEXorFLOATUploadString(string parName, string strTemp)
        {
            if (ParamInfoList == null)
                throw new ArgumentNullException("Parameter list is null.");

            ParameterInfo p1 = ParamInfoList.GetItemByID(parName);
            if (p1 == null)
                throw new ArgumentException("Parameter " + parName + " not found!");

            string strFormat = string.Empty;
            if (parName == "alarm_1")
            {
                ParameterInfo p2 = ParamInfoList.GetItemByID("alarm_2");
                // alarm_1 and alarm_2 are joined as two 8-digit hex words, alarm_1 first: values
                // 0x1 and 0xA0 give "00000001000000A0".
                strFormat = string.Format("{0,-35:s}\t, {1:X8}{2:X8}\r\n", strTemp, p1.Value, p2.Value);
            }
            else if (parName == "software_revision_2")
            {
                // Printed as a number with two decimals, e.g. 1.5 becomes "1.50".
                strFormat = string.Format("{0,-35:s}\t, {1:0.00}\r\n", strTemp, p1.Value);
            }
            else
            {
                switch (p1.Type)
                {
                    case TValueType.VALTYPE_BYTE:
                        // Caption "Mode" with byte 31 gives "Mode" followed by 31 spaces, then
                        // "\t, 1F\r\n".
                        strFormat = string.Format("{0,-35:s}\t, {1:X2}\r\n", strTemp, (byte)p1.Value);
                        break;
                    case TValueType.VALTYPE_UINT16:
                        strFormat = string.Format("{0,-35:s}\t, {1:X4}\r\n", strTemp, (UInt16)p1.Value);
                        break;
                    case TValueType.VALTYPE_UINT32:
                        strFormat = string.Format("{0,-35:s}\t, {1:X8}\r\n", strTemp, (UInt32)p1.Value);
                        break;
                    case TValueType.VALTYPE_INT16:
                        // Signed values print as two's complement hex, so Int16 -1 gives "FFFF".
                        strFormat = string.Format("{0,-35:s}\t, {1:X4}\r\n", strTemp, (Int16)p1.Value);
                        break;
                    case TValueType.VALTYPE_INT32:
                        strFormat = string.Format("{0,-35:s}\t, {1:X8}\r\n", strTemp, (Int32)p1.Value);
                        break;
                }
            }

            return strFormat;
        }

        /// <summary>
        /// Only string-typed parameters get the caption-and-value layout; any other type returns
        /// the caption alone. Unlike the other methods, the line ends with Environment.NewLine
        /// rather than a fixed CR LF.
        /// </summary>
        public string UpdateBSTRDataString(string parName, string strTemp)
        {
            if (ParamInfoList == null)
                throw new ArgumentNullException("Parameter list is null.");

            ParameterInfo p1 = ParamInfoList.GetItemByID(parName);
            if (p1 == null)
                throw new ArgumentException("Parameter " + parName + " not found!");

            string strFormat = string.Empty;
            if (p1.Type == TValueType.VALTYPE_PACKEDASCII || p1.Type == TValueType.VALTYPE_STRING)
            {
                strFormat = string.Format("{0,-35:s}\t, {1:s}", strTemp, p1.Value);
            }
            else
            {
                strFormat = strTemp;
            }

            return strFormat + Environment.NewLine;

        }

        public string UpdateDATEDataString(string parName, string strTemp)
        {
            if (ParamInfoList == null)
                throw new ArgumentNullException("Parameter list is null.");

            ParameterInfo p1 = ParamInfoList.GetItemByID(parName);
            if (p1 == null)
                throw new ArgumentException("Parameter " + parName + " not found!");

            string strOutDate = string.Empty;
            string strAll = string.Empty;
            if (p1.Type == TValueType.VALTYPE_DATE)
            {
                // DTMDataConverter.DateDisplayValue fills strOutDate from the date value. The cast
                // requires the value to be boxed as uint, which is how ParameterInfo stores DATE.
                DTMDataConverter.DateDisplayValue((uint)p1.Value, ref strOutDate);
                strAll = string.Format("{0,-35:s}\t, {1:s}\r\n", strTemp, strOutDate);
            }
            else
                strAll = strTemp+Environment.NewLine;

            return strAll;
        }

        /// <summary>
        /// Produces the decimal form of the value, except for the named entries below.
        /// </summary>
        public string UpdateHEXorFLOATDecodeString(string parName, string strTemp)
        {
            if (ParamInfoList == null)
                throw new ArgumentNullException("Parameter list is null.");

            ParameterInfo p1 = ParamInfoList.GetItemByID(parName);
            if (p1 == null)
                throw new ArgumentException("Parameter " + parName + " not found!");

            string strFormat = string.Empty;
            switch (parName)
            {
                case "software_revision_2":
                    strFormat = string.Format("{0,-35:s}\t, {1:0.00}\r\n", strTemp, p1.Value);
                    break;
                case "DP Max Range":
                case "SP Max Range":
                case "DPcomp Max":
                case "DPcomp Min":
                case "SPcomp Max":
                case "SPcomp Min":
                case "CapTemp Max":
                case "CapTemp Min":
                case "AmpTemp Max":
                case "AmpTemp Min":
                case "FlowRate Max":
                case "FlowRate Min":
                case "ExtTemp Max":
                case "ExtTemp Min":
                case "ExtTemp Reg Max":
                case "ExtTemp Reg Min":
                case "Fc@Error":
                case "Fr@Error":
                case "Fts@Error":
                case "Fta@Error":
                    // These IDs hold a float's bit pattern in a UInt32. The bytes are
                    // reinterpreted, not converted, so 0x3F800000 yields 1.0f, which Float2String
                    // then formats. GetBytes and ToSingle both use the machine byte order, so the
                    // round trip is consistent.
                    UInt32 ui32;
                    byte[] bytes;
                    Single fDef = 0;
                    ui32 = (UInt32)p1.Value;
                    bytes = new byte[4];
                    fDef = 0;

                    bytes = BitConverter.GetBytes(ui32);
                    fDef = BitConverter.ToSingle(bytes, 0);

                    strFormat = string.Format("{0,-35:s}\t, {1:s}\r\n", strTemp, DTMDataConverter.Float2String(fDef));
                    break;
                default:
                    // Other IDs print in decimal by type, e.g. UInt16 0x00FF as "255". Types not
                    // listed leave the result empty.
                    if (p1.Type == TValueType.VALTYPE_BYTE)
                    {
                        strFormat = string.Format("{0,-35:s}\t, {1:d}\r\n", strTemp, (byte)p1.Value);
                    }
                    else if (p1.Type == TValueType.VALTYPE_UINT16)
                    {
                        strFormat = string.Format("{0,-35:s}\t, {1:d}\r\n", strTemp, (UInt16)p1.Value);
                    }
                    else if (p1.Type == TValueType.VALTYPE_UINT32)
                    {

                        strFormat = string.Format("{0,-35:s}\t, {1:d}\r\n", strTemp, (UInt32)p1.Value);
                    }
                    else if (p1.Type == TValueType.VALTYPE_INT16)
                    {
                        strFormat = string.Format("{0,-35:s}\t, {1:d}\r\n", strTemp, (Int16)p1.Value);
                    }
                    else if (p1.Type == TValueType.VALTYPE_INT32)
                    {
                        strFormat = string.Format("{0,-35:s}\t, {1:d}\r\n", strTemp, (Int32)p1.Value);
                    }
                    break;
            }

            return strFormat;
        }
    }
}
