/*
 * Builds one text line per configured parameter, pairing a caller-supplied label with the
 * parameter's current value for upload or decode output. Each formatting method needs the list to
 * be set through ParameterList first, looks the parameter up by ID, and throws if the list or the
 * parameter is missing. The label is left-aligned in a 35-character field, then a tab, a comma and
 * the value. Upload output shows integers in hexadecimal, while decode output shows them in
 * decimal and reads some 32-bit values as float bit patterns.
 */
using System;
using System.Text;

namespace ServiceCommonUtils
{
    public class OutputStringFormater
    {
        /// <summary>
        /// Stays null until ParameterList is assigned; every formatting method throws while it is
        /// null.
        /// </summary>
        private ParameterInfoList ParamInfoList;
        /// <summary>
        /// OutputStringFormater object.
        /// </summary>
        public OutputStringFormater()
        {
        }
        /// <summary>
        /// ParameterList property.
        /// </summary>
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
        /// a string that shows the hex or float data for upload operation.
        /// </summary>
        public string UpdateHEXorFLOATUploadString(string parName, string strTemp)
        {
            if (ParamInfoList == null)
            {
                throw new ArgumentNullException("Parameter list is null.");
            }
            ParameterInfo temp = ParamInfoList.GetItemByID(parName);
            if (temp == null)
            {
                throw new ArgumentException("Parameter "+ parName + " not found!"); 
            }
            string strValue = string.Empty;
            // The alarm_1 line carries both alarm words as two 8-digit hex blocks, e.g. values 0x1
            // and 0x2A give "000000010000002A".
            if (parName == "alarm_1") //combines two cmd for alarm case
            {
                ParameterInfo alarm2 = ParamInfoList.GetItemByID("alarm_2");
                strValue = string.Format("{0,-35:s}\t, {1:X8}{2:X8}\r\n", strTemp, temp.Value, alarm2.Value);
            }
            else if (parName == "software_revision_2") //excludes one cmd for revision case
            {
                // The revision is printed with two decimals whatever its stored type, e.g. 1.5
                // becomes "1.50".
                strValue = string.Format("{0,-35:s}\t, {1:0.00}\r\n", strTemp, temp.Value);
            }
            else
            {
                // The hex width follows the type size: 2 digits for a byte, 4 for 16-bit and 8 for
                // 32-bit. Signed values show their two's-complement bits, e.g. Int16 -1 gives
                // "FFFF".
                switch (temp.Type)
                {
                    case TValueType.VALTYPE_BYTE:
                        strValue = string.Format("{0,-35:s}\t, {1:X2}\r\n", strTemp, (Byte)temp.Value);
                        break;
                    case TValueType.VALTYPE_UINT16:
                        strValue = string.Format("{0,-35:s}\t, {1:X4}\r\n", strTemp, (UInt16)temp.Value);
                        break;
                    case TValueType.VALTYPE_UINT32:
                        strValue = string.Format("{0,-35:s}\t, {1:X8}\r\n", strTemp, (UInt32)temp.Value);
                        break;
                    case TValueType.VALTYPE_INT16:
                        strValue = string.Format("{0,-35:s}\t, {1:X4}\r\n", strTemp, (Int16)temp.Value);
                        break;
                    case TValueType.VALTYPE_INT32:
                        strValue = string.Format("{0,-35:s}\t, {1:X8}\r\n", strTemp, (Int32)temp.Value);
                        break;
                    case TValueType.VALTYPE_SINGLE:
                        // The "F" format uses the current culture's default number of decimals and
                        // its decimal separator.
                        strValue = string.Format("{0,-35:s}\t, {1:F}\r\n", strTemp, (float)temp.Value);
                        break;
                    // Any other type leaves strValue empty, so the caller gets "" and not even the
                    // label.
                    default:
                        break;
                }
            }
            return strValue;
        }
        /// <summary>
        ///  a string that shows BSTR data for upload operation.
        /// </summary>
        public string UpdateBSTRDataString(string parName, string strTemp)
        {
            if (ParamInfoList == null)
            {
                throw new ArgumentNullException("Parameter list is null.");
            }
            ParameterInfo tempInfo = ParamInfoList.GetItemByID(parName);
            if (tempInfo == null)
            {
                throw new ArgumentException("Parameter " + parName + " not found!");
            }
            string strValue = string.Empty;
            // Only packed ASCII and string parameters get a value column; any other type returns
            // just the label.
            if (tempInfo.Type == TValueType.VALTYPE_PACKEDASCII
                || tempInfo.Type == TValueType.VALTYPE_STRING)
            {
                strValue = string.Format("{0,-35:s}\t, {1:s}", strTemp, tempInfo.Value);
            }
            else
            {
                strValue = strTemp;
            }
            // The line ends with Environment.NewLine, while the other methods end with a literal
            // "\r\n".
            return strValue + Environment.NewLine;
        }

        /// <summary>
        /// a string that shows date or date and time for upload operation.
        /// </summary>
        public string UpdateDATEDataString(string parName, string strTemp)
        {
            if (ParamInfoList == null)
            {
                throw new ArgumentNullException("Parameter list is null.");
            }
            ParameterInfo tempInfo = ParamInfoList.GetItemByID(parName);
            if (tempInfo == null)
            {
                throw new ArgumentException("Parameter " + parName + " not found!");
            }
            string strValue = string.Empty;
            string strPrintDesc = string.Empty;
            // A date is held as a 32-bit value and a date-and-time as a 64-bit value.
            // DTMDataConverter writes the display text into strValue through the ref argument.
            if (tempInfo.Type == TValueType.VALTYPE_DATE)
            {
                DTMDataConverter.DateDisplayValue((UInt32)tempInfo.Value, ref strValue);
                strPrintDesc = string.Format("{0,-35:s}\t, {1:s}\r\n", strTemp, strValue);
            }
            else if (tempInfo.Type == TValueType.VALTYPE_DATEANDTIME)
            {
                DTMDataConverter.DateAndTimeDisplayValue((UInt64)tempInfo.Value, ref strValue);
                strPrintDesc = string.Format("{0,-35:s}\t, {1:s}\r\n", strTemp, strValue);
            }
            else
            {
                // Non-date parameters produce the bare label on its own line.
                strPrintDesc = strTemp + Environment.NewLine;
            }
            return strPrintDesc;
        }

        /// <summary>
        /// returns a string that denotes the Hex or float value of a configured parameter. 
        /// </summary>
        public string UpdateHEXorFLOATDecodeString(string parName, string strTemp)
        {
            if (ParamInfoList == null)
            {
                throw new ArgumentNullException("Parameter list is null.");
            }

            ParameterInfo temp = ParamInfoList.GetItemByID(parName);
            if (temp == null)
            {
                throw new ArgumentException("Parameter " + parName + " not found!");
            }

            string strValue = string.Empty;
            UInt32 valUInt32;
            byte[] desBuffer;
            float valFloat;

            // The parameter name is checked before the type. The listed names are given special
            // float handling instead of the type-based formatting in the default branch.
            switch (parName)
            {
                case "Soft rev":
                case "DP Max Range":
                case "SP Max Range":
                case "FlowRate Max":
                case "FlowRate Min":
                case "ExtTemp Max":
                case "ExtTemp Min":
                case "ExtTemp Reg Max":
                case "ExtTemp Reg Min":
                    // special convert for float type
                    if (String.Compare(parName, "Soft rev") == 0)
                    {
                        // Soft rev is printed with two decimals, e.g. 2.1 becomes "2.10".
                        strValue = string.Format("{0,-35:s}\t, {1:0.00}\r\n", strTemp, temp.Value);
                    }
                    else
                    {
                        // The 32-bit value is read as IEEE float bits. GetBytes and ToSingle use
                        // the same byte order, so 0x3F800000 gives bytes that turn back into 1.0f.
                        // DTMDataConverter then formats that float.
                        valUInt32 = (uint)temp.Value;
                        desBuffer = new byte[4] { 0, 0, 0, 0 };
                        valFloat = 0.0F;
                        desBuffer = BitConverter.GetBytes(valUInt32);
                        valFloat = BitConverter.ToSingle(desBuffer, 0);
                        strValue = string.Format("{0,-35:s}\t, {1:s}\r\n", strTemp, DTMDataConverter.Float2String(valFloat));
                    }
                    break;
                default:
                    // Outside the special names, integers are shown in decimal rather than the hex
                    // used for upload, e.g. a UInt16 of 255 prints "255", not "00FF".
                    if (temp.Type == TValueType.VALTYPE_BYTE)
                    {
                        strValue = string.Format("{0,-35:s}\t, {1:d}\r\n", strTemp, (Byte)temp.Value);
                    }
                    else if (temp.Type == TValueType.VALTYPE_UINT16)
                    {
                        strValue = string.Format("{0,-35:s}\t, {1:d}\r\n", strTemp, (UInt16)temp.Value);
                    }
                    else if (temp.Type == TValueType.VALTYPE_UINT32)
                    {
                        strValue = string.Format("{0,-35:s}\t, {1:d}\r\n", strTemp, (UInt32)temp.Value);
                    }
                    else if (temp.Type == TValueType.VALTYPE_INT16)
                    {
                        strValue = string.Format("{0,-35:s}\t, {1:d}\r\n", strTemp, (Int16)temp.Value);
                    }
                    else if (temp.Type == TValueType.VALTYPE_INT32)
                    {
                        strValue = string.Format("{0,-35:s}\t, {1:d}\r\n", strTemp, (Int32)temp.Value);
                    }
                    else if (temp.Type == TValueType.VALTYPE_SINGLE)
                    {
                        // "G" uses the general format, the shortest of fixed or scientific
                        // notation.
                        strValue = string.Format("{0,-35:s}\t, {1:G}\r\n", strTemp, temp.Value);
                    }
                    // Types not handled above leave strValue empty, so this method also returns ""
                    // for them.
                    break;
            }

            return strValue;
        }
    }
}
