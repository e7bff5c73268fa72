/*
 * Models one device parameter: its identity and captions, a data type, the current value, an edit
 * value, min and max limits, an optional enumeration range and a display string for binding.
 * Value, EditValue and, for numeric types, Min and Max pass through ConvertToLocalType, so they
 * are stored boxed as the CLR type matching the current TValueType. Setting Type reconverts only
 * Value, so the type should be set before the limits and the edit value. IsValidInput and
 * IsValidHEXInput parse a candidate the same way, then check it against the enum range or the
 * limits, and DisplayValue raises PropertyChanged so bound views refresh.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Welbetor.Dtm.QualeNor.Service
{
    public class ParameterInfo : INotifyPropertyChanged
    {
        #region Creator
        /// <summary>
        /// With type OBJECT, ObjectFactory's default branch makes each of the five value fields the
        /// string "0". Byte length -1 marks an unknown size, and "----" is the placeholder display
        /// text.
        /// </summary>
        public ParameterInfo()
        {
            m_dwParID = 0;
            m_szNameID = string.Empty;
            m_szLabel = string.Empty;
            m_szTooltip = string.Empty;
            m_lLabelInd = 0L;
            m_szFormat = string.Empty;
            m_szUnit = string.Empty;
            m_dwStatus = TStatusType.PS_UNINITIALIZED;
            m_bState = TParamStateType.NOT_WRITABLE;
            m_wVarType = TVariableType.VARIABLETYPE_DEFAULT;
            m_bUnitType = TUnitType.NONE;
            m_vEnumRange = null;
            m_wDataType = TValueType.VALTYPE_OBJECT;
            m_vValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_vMaxValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_vMinValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_vDefValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_vEditValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_bValidity = true;
            m_wByteLength = -1;
            m_DisplayValue = "----";
        }

        /// <summary>
        /// Copies field by field. Object fields such as Value, Max, Min, EditValue and EnumRange
        /// share references with the source, so a change made through the shared EnumRange shows in
        /// both. This constructor does not chain to the default one, so tooltip, default value,
        /// unit type, label index and display value keep CLR defaults, and DisplayValue starts
        /// null. The type is assigned last, and the copied value is not reconverted.
        /// </summary>
        public ParameterInfo(ParameterInfo pCopy)
        {
            m_dwParID = pCopy.ParID;
            m_szNameID = pCopy.NameID;
            m_szLabel = pCopy.Label;
            m_vEnumRange = pCopy.EnumRange;
            m_szUnit = pCopy.Unit;
            m_szFormat = pCopy.DisplayFormat;
            m_dwStatus = pCopy.Status;
            m_bState = pCopy.State;
            m_vValue = pCopy.Value;
            m_vMaxValue = pCopy.Max;
            m_vMinValue = pCopy.Min;
            m_bValidity = pCopy.Validity;
            m_wByteLength = pCopy.ByteLength;
            m_vEditValue = pCopy.EditValue;
            m_wVarType = pCopy.VariableType;
            m_wDataType = pCopy.Type;
        }

        /// <summary>
        /// The name is written to the field directly, so unlike the NameID setter it is not
        /// trimmed. The value fields are recreated for the given type: UINT16 yields boxed ushort 0
        /// and byte length 2, while STRING yields the string "0" and length -1.
        /// </summary>
        public ParameterInfo(string NameID, TStatusType argStatus, TVariableType argVarType, TValueType argType)
            : this()
        {
            m_szNameID = NameID;
            m_dwStatus = argStatus;

            // An undefined variable type throws ArgumentOutOfRangeException before the type and
            // values are set, so no instance is produced.
            if (!Enum.IsDefined(typeof(TVariableType), argVarType))
                throw new ArgumentOutOfRangeException();

            m_wVarType = argVarType;
            m_wDataType = argType;
            m_wByteLength = GetDefaultTypeByteLength(m_wDataType);
            m_vValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_vMaxValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_vMinValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_vDefValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_vEditValue = ObjectFactory.GetTypeInstance(m_wDataType);
        }

        /// <summary>
        /// Same as the previous constructor, but takes a display format instead of a variable type.
        /// The variable type therefore stays DEFAULT, and no enum check is made.
        /// </summary>
        public ParameterInfo(string NameID, TStatusType argStatus, string argDispFormat, TValueType argType)
            : this()
        {
            m_szNameID = NameID;
            m_dwStatus = argStatus;
            m_szFormat = argDispFormat;
            m_wDataType = argType;
            m_wByteLength = GetDefaultTypeByteLength(m_wDataType);
            m_vValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_vMaxValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_vMinValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_vDefValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_vEditValue = ObjectFactory.GetTypeInstance(m_wDataType);
        }

        /// <summary>
        /// The caller supplies the byte length instead of the type default, and this is what
        /// BYTEARRAY validation compares against. For numeric types it is stored as given, even if
        /// it differs from the type's size.
        /// </summary>
        public ParameterInfo(string NameID, TStatusType argStatus, string argDispFormat, TValueType argType, string label, int byteLength)
            : this()
        {
            m_szNameID = NameID;
            m_dwStatus = argStatus;
            m_szFormat = argDispFormat;
            m_szLabel = label;
            m_wByteLength = byteLength;
            m_wDataType = argType;
            m_vValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_vMaxValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_vMinValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_vDefValue = ObjectFactory.GetTypeInstance(m_wDataType);
            m_vEditValue = ObjectFactory.GetTypeInstance(m_wDataType);
        }
        #endregion

        #region Method
        /// <summary>
        /// Sizes of the fixed-width numeric types in bytes. STRING, PACKEDASCII, DATE, BYTEARRAY
        /// and OBJECT fall to the default branch.
        /// </summary>
        private int GetDefaultTypeByteLength(TValueType varType)
        {
            int nLength = -1;    // -1:Not Support.
            switch (varType)
            {
                case TValueType.VALTYPE_BYTE: nLength = 1; break;
                case TValueType.VALTYPE_SINGLE: nLength = 4; break;
                case TValueType.VALTYPE_INT16: nLength = 2; break;
                case TValueType.VALTYPE_UINT16: nLength = 2; break;
                case TValueType.VALTYPE_INT32: nLength = 4; break;
                case TValueType.VALTYPE_UINT32: nLength = 4; break;
                case TValueType.VALTYPE_INT64: nLength = 8; break;
                case TValueType.VALTYPE_DOUBLE: nLength = 8; break;
                default: nLength = -1; break;
            }

            return nLength;
        }

        /// <summary>
        /// Only enumeration and bit-enumeration parameters forward the list to
        /// EnumRange.Synchronize. Other kinds, or a missing range, leave the parameter unchanged.
        /// </summary>
        public void SyncEnumValidity(ArrayList varNewValue)
        {
            if ((m_wVarType != TVariableType.VARIABLETYPE_ENUMERATION) && (m_wVarType != TVariableType.VARIABLETYPE_BITENUMERATION))
                return;

            if (m_vEnumRange != null)
                m_vEnumRange.Synchronize(varNewValue);
        }

        /// <summary>
        /// Converts through the value's text form, so boxed integers of any width work. A Single
        /// such as 1.5 gives "1.5", which Int64.Parse rejects, and the resulting FormatException
        /// carries the parser's message after a fixed prefix.
        /// </summary>
        public Int64 Value2Int64()
        {
            Int64 nenum = 0;
            try
            {
                nenum = Int64.Parse(m_vValue.ToString());
            }
            catch (Exception e1)
            {
                throw new FormatException("Unable to convert value to Int64. " + e1.Message);
            }

            return nenum;
        }

        /// <summary>
        /// Every result starts with the label, a colon and a tab. In the default kind, label
        /// "Temp", value 25 and unit "C" give "Temp:\t25\tC". Variable kinds not handled below
        /// produce only that prefix.
        /// </summary>
        public override string ToString()
        {
            string stringRet = string.Empty;

            stringRet = m_szLabel + ":" + "\t";
            if (VariableType == TVariableType.VARIABLETYPE_DEFAULT)
            {
                stringRet = stringRet + m_vValue + "\t";

                stringRet = stringRet + m_szUnit;
            }
            else if (VariableType == TVariableType.VARIABLETYPE_ENUMERATION)
            {
                // The stored value is converted to Int64, so any integer type is accepted here.
                stringRet = stringRet + m_vEnumRange.GetCaptionByValue(Convert.ToInt64(m_vValue));
                // The unit follows the enum caption directly, with no separator.
                stringRet = stringRet + m_szUnit;
            }
            else if (VariableType == TVariableType.VARIABLETYPE_BITENUMERATION)
            {
                // Lists the caption of every range entry whose mask shares a bit with the value,
                // each followed by a comma, and adds no unit. For example, value 5 with masks 1, 2
                // and 4 captioned A, B and C gives "A,C,".
                Int64 nenum = Value2Int64();
                for (int i = 0; i < m_vEnumRange.Count; i++)
                {
                    Int64 mask = m_vEnumRange.GetValueByIndex(i);
                    if ((mask & nenum) > 0)
                        stringRet = stringRet + m_vEnumRange.GetCaptionByIndex(i) + ",";
                }
            }

            return stringRet;
        }

        /// <summary>
        /// Returns false when the candidate cannot be converted to the parameter's type; conversion
        /// errors are swallowed, not thrown. Enumeration kinds need a range that contains the
        /// value. Other kinds are checked by data type below, and types with no case, such as DATE
        /// or OBJECT, pass once converted.
        /// </summary>
        public bool IsValidInput(object varNewValue)
        {
            object localValue = null;
            bool bCheck = true;

            try
            {
                localValue = ConvertToLocalType(varNewValue);   // Try to convert value to local type.
            }
            catch (Exception ex)
            {
                localValue = null;
            }

            // ConvertToLocalType returns null for null input and for a type code it does not
            // handle; both cases are rejected here.
            if (localValue == null)
                return false;

            if ((VariableType == TVariableType.VARIABLETYPE_BITENUMERATION) || (VariableType == TVariableType.VARIABLETYPE_ENUMERATION))
            {
                if (m_vEnumRange != null)
                {
                    // Value range validation.
                    if (m_vEnumRange.ContainsValue(Convert.ToInt64(localValue)) == false)
                        bCheck = false;
                }
                else
                    bCheck = false;
            }
            else
            {
                double maxValue, minValue, inputValue;
                Int64 maxLenght, minLenght, inputLength;

                switch (m_wDataType)
                {
                    case TValueType.VALTYPE_BYTE:
                    case TValueType.VALTYPE_INT16:
                    case TValueType.VALTYPE_INT32:
                    case TValueType.VALTYPE_INT64:
                    case TValueType.VALTYPE_UINT16:
                    case TValueType.VALTYPE_UINT32:
                    case TValueType.VALTYPE_SINGLE:
                    case TValueType.VALTYPE_DOUBLE:
                        maxValue = Convert.ToDouble(m_vMaxValue);  // Max value of parameter limits.
                        minValue = Convert.ToDouble(m_vMinValue);  // Min value of parameter limits.
                        inputValue = Convert.ToDouble(localValue);  // New value to be validated.

                        // Limits apply only when max is greater than min. With min 0 and max 100,
                        // "150" fails, but while both limits are still zero, as after
                        // construction, any convertible number passes.
                        if (maxValue > minValue)
                        {
                            if ((inputValue < minValue) || (inputValue > maxValue))
                                bCheck = false;
                        }
                        else
                            bCheck = bCheck; //error
                        break;
                    case TValueType.VALTYPE_STRING:
                    case TValueType.VALTYPE_PACKEDASCII:
                        // For text, Max and Min hold lengths. The Max and Min setters store them
                        // unconverted, so Convert.ToInt64 here must be able to read them, for
                        // example as an int or as numeric text.
                        maxLenght = Convert.ToInt64(m_vMaxValue);  // Max value of parameter limits.
                        minLenght = Convert.ToInt64(m_vMinValue);  // Min value of parameter limits.
                        inputLength = localValue.ToString().Length;  // New value to be validated.

                        // Only the maximum length is enforced, and only when it is positive and
                        // not below the minimum. With max 8, "ABCDEFGHI" (9 characters) fails, and
                        // a string shorter than min still passes.
                        if ((maxLenght < minLenght) || (maxLenght <= 0))
                            bCheck = bCheck; //error
                        else 
                        {
                            if ((inputLength > maxLenght))
                                bCheck = false;
                        }
                        break;
                    case TValueType.VALTYPE_BYTEARRAY:
                        // A byte array must have exactly m_wByteLength elements, e.g. 4 when the
                        // six-argument constructor was given 4.
                        long length = ((Array)localValue).Length;
                        if (length != m_wByteLength)
                            bCheck = false;
                        break;
                    default:
                        break;
                }
            }

            return bCheck;
        }

        /// <summary>
        /// Runs the same checks as IsValidInput, but the candidate is read as hexadecimal text
        /// through ConvertHEXToLocalType.
        /// </summary>
        public bool IsValidHEXInput(object varNewValue)
        {
            object localValue = null;
            bool bCheck = true;

            try
            {
                localValue = ConvertHEXToLocalType(varNewValue);   // Try to convert value to local type.
            }
            catch (Exception ex)
            {
                localValue = null;
            }

            // ConvertHEXToLocalType returns null only for a null argument, so this test rejects
            // just that case.
            if (localValue == null)
                return false;

            if ((VariableType == TVariableType.VARIABLETYPE_BITENUMERATION) || (VariableType == TVariableType.VARIABLETYPE_ENUMERATION))
            {
                if (m_vEnumRange != null)
                {
                    // Value range validation.
                    if (m_vEnumRange.ContainsValue(Convert.ToInt64(localValue)) == false)
                        bCheck = false;
                }
                else
                    bCheck = false;
            }
            else
            {
                double maxValue, minValue, inputValue;
                Int64 maxLenght, minLenght, inputLength;

                switch (m_wDataType)
                {
                    case TValueType.VALTYPE_BYTE:
                    case TValueType.VALTYPE_INT16:
                    case TValueType.VALTYPE_INT32:
                    case TValueType.VALTYPE_INT64:
                    case TValueType.VALTYPE_UINT16:
                    case TValueType.VALTYPE_UINT32:
                    case TValueType.VALTYPE_SINGLE:
                    case TValueType.VALTYPE_DOUBLE:
                        maxValue = Convert.ToDouble(m_vMaxValue);  // Max value of parameter limits.
                        minValue = Convert.ToDouble(m_vMinValue);  // Min value of parameter limits.
                        inputValue = Convert.ToDouble(localValue);  // New value to be validated.

                        // Same rule as in IsValidInput: the limits are ignored unless max is
                        // greater than min.
                        if (maxValue > minValue)
                        {
                            if ((inputValue < minValue) || (inputValue > maxValue))
                                bCheck = false;
                        }
                        else
                            bCheck = bCheck; //error
                        break;
                    case TValueType.VALTYPE_STRING:
                    case TValueType.VALTYPE_PACKEDASCII:
                        maxLenght = Convert.ToInt64(m_vMaxValue);  // Max value of parameter limits.
                        minLenght = Convert.ToInt64(m_vMinValue);  // Min value of parameter limits.
                        inputLength = localValue.ToString().Length;  // New value to be validated.

                        // As in IsValidInput, a maximum length is enforced only when it is
                        // positive and not below the minimum.
                        if ((maxLenght < minLenght) || (maxLenght <= 0))
                            bCheck = bCheck; //error
                        else
                        {
                            if ((inputLength > maxLenght))
                                bCheck = false;
                        }
                        break;
                    case TValueType.VALTYPE_BYTEARRAY:
                        long length = ((Array)localValue).Length;
                        if (length != m_wByteLength)
                            bCheck = false;
                        break;
                    default:
                        break;
                }
            }

            return bCheck;
        }

        /// <summary>
        /// Converts any input into the boxed CLR type of m_wDataType; Value, EditValue, Type and
        /// the numeric Max and Min all depend on this. Integer types go through the input's text,
        /// so a boxed double 3.0 becomes "3" and then 3. An input of 3.5 or "abc" raises
        /// FormatException, and "300" for BYTE raises OverflowException; none of these is caught
        /// here. Null input returns null.
        /// </summary>
        public object ConvertToLocalType(object vValue)
        {
            if (vValue == null)
                return null;

            object var;
            switch (m_wDataType)
            {
                case TValueType.VALTYPE_BYTE:
                    var = Convert.ToByte(vValue.ToString());
                    break;
                case TValueType.VALTYPE_INT16:
                    var = Convert.ToInt16(vValue.ToString());
                    break;
                case TValueType.VALTYPE_INT32:
                    var = Convert.ToInt32(vValue.ToString());
                    break;
                case TValueType.VALTYPE_INT64:
                    var = Convert.ToInt64(vValue.ToString());
                    break;
                case TValueType.VALTYPE_UINT16:
                    var = Convert.ToUInt16(vValue.ToString());
                    break;
                case TValueType.VALTYPE_UINT32:
                    var = Convert.ToUInt32(vValue.ToString());
                    break;
                case TValueType.VALTYPE_SINGLE:
                    // Single and Double convert the object directly, so numeric inputs keep their
                    // value and text is parsed with the current culture.
                    var = Convert.ToSingle(vValue);
                    break;
                case TValueType.VALTYPE_DOUBLE:
                    var = Convert.ToDouble(vValue);
                    break;
                case TValueType.VALTYPE_STRING:
                    var = vValue.ToString();
                    break;
                case TValueType.VALTYPE_PACKEDASCII:
                    var = vValue.ToString();
                    break;
                case TValueType.VALTYPE_DATE:
                    var = Convert.ToUInt32(vValue.ToString());
                    break;
                // An existing byte array is kept only if its length equals m_wByteLength. A byte
                // array of any other length, or an array of another element type, throws
                // ArgumentException. Any non-array input is treated as hex text.
                case TValueType.VALTYPE_BYTEARRAY:
                    if (vValue is Array)
                    {
                        Array arry = (Array)vValue;
                        if ((arry.GetType().GetElementType() == typeof(byte)) && (arry.Length == m_wByteLength))
                            var = arry;
                        else
                            throw new ArgumentException();
                    }
                    else
                    {
                        var = DTMDataConverter.HexStr2HexArray(vValue.ToString());
                    }
                    break;
                // OBJECT accepts anything unchanged. An unknown type code yields null, which the
                // validators treat as invalid.
                case TValueType.VALTYPE_OBJECT:
                    var = vValue;
                    break;
                default:
                    var = null;
                    break;
            }
            return var;
        }

        /// <summary>
        /// Parses text as hexadecimal digits with no prefix: "FF" gives 255 for UINT16, and "FFFF"
        /// gives -1 for INT16 because hex text sets the raw bits. Every exception is caught, and a
        /// failed parse or a type without a hex case returns the current value instead.
        /// </summary>
        public object ConvertHEXToLocalType(object vValue)
        {
            if (vValue == null)
                return null;

            object var;
            try
            {
                switch (m_wDataType)
                {
                    case TValueType.VALTYPE_INT16:
                        var = Int16.Parse(vValue.ToString(), System.Globalization.NumberStyles.HexNumber);
                        break;
                    case TValueType.VALTYPE_INT32:
                        var = Int32.Parse(vValue.ToString(), System.Globalization.NumberStyles.HexNumber);
                        break;
                    case TValueType.VALTYPE_INT64:
                        var = Int64.Parse(vValue.ToString(), System.Globalization.NumberStyles.HexNumber);
                        break;
                    case TValueType.VALTYPE_BYTE:
                        var = Byte.Parse(vValue.ToString(), System.Globalization.NumberStyles.HexNumber);
                        break;
                    case TValueType.VALTYPE_UINT16:
                        var = UInt16.Parse(vValue.ToString(), System.Globalization.NumberStyles.HexNumber);
                        break;
                    case TValueType.VALTYPE_UINT32:
                        var = UInt32.Parse(vValue.ToString(), System.Globalization.NumberStyles.HexNumber);
                        break;
                    case TValueType.VALTYPE_SINGLE:
                        var = Single.Parse(vValue.ToString(), System.Globalization.NumberStyles.AllowHexSpecifier);
                        break;
                    case TValueType.VALTYPE_DOUBLE:
                        var = Double.Parse(vValue.ToString(), System.Globalization.NumberStyles.AllowHexSpecifier);
                        break;
                    default:
                        var = m_vValue;
                        break;
                }
            }
            catch
            {
                var = m_vValue;
            }
            return var;
        }
        #endregion

        #region Property
        public int ParID
        {
            get
            {
                return m_dwParID;
            }
            set
            {
                m_dwParID = value;
            }
        }

        /// <summary>
        /// Unit, NameID, Label, Tooltip and DisplayFormat all trim on set, so assigning null to any
        /// of them throws NullReferenceException.
        /// </summary>
        public string Unit
        {
            get
            {
                return m_szUnit;
            }
            set
            {
                m_szUnit = value.Trim();
            }
        }

        public string NameID
        {
            get
            {
                return m_szNameID;
            }
            set
            {
                m_szNameID = value.Trim();
            }
        }

        public string Label
        {
            get
            {
                return m_szLabel;
            }
            set
            {
                m_szLabel = value.Trim();
            }
        }

        public string Tooltip
        {
            get
            {
                return m_szTooltip;
            }
            set
            {
                m_szTooltip = value.Trim();
            }
        }

        public TStatusType Status
        {
            get
            {
                return m_dwStatus;
            }
            set
            {
                m_dwStatus = value;
            }
        }

        public TParamStateType State
        {
            get
            {
                return m_bState;
            }
            set
            {
                m_bState = value;
            }
        }

        public string DisplayFormat
        {
            get
            {
                return m_szFormat;
            }
            set
            {
                m_szFormat = value.Trim();
            }
        }

        /// <summary>
        /// Only the constructors and this setter change the length; setting Type does not update
        /// it, so BYTEARRAY checks keep using this value.
        /// </summary>
        public int ByteLength
        {
            get
            {
                return m_wByteLength;
            }
            set
            {
                m_wByteLength = value;
            }
        }

        /// <summary>
        /// Changing the type reconverts only the current value; EditValue, Max and Min keep their
        /// old boxed types. From the default "0", switching to UINT16 yields ushort 0. The type is
        /// stored first, so if the old value cannot be converted (for example "abc" to INT32), the
        /// exception leaves the new type paired with the old value.
        /// </summary>
        public TValueType Type
        {
            set 
            {
                m_wDataType = value;
                m_vValue = ConvertToLocalType(m_vValue);
            }
            get
            {
                return m_wDataType;
            }
        }

        public TVariableType VariableType
        {
            get
            {
                return m_wVarType;
            }
            set
            {
                m_wVarType = value;
            }
        }

        /// <summary>
        /// For string, packed-ASCII and byte-array types the limit is kept as given, since the
        /// validators read string limits as lengths. Other types convert the limit, so Type must be
        /// set first or the limit is stored under the old type.
        /// </summary>
        public object Max
        {
            set
            {
                if (m_wDataType == TValueType.VALTYPE_STRING ||
                    m_wDataType == TValueType.VALTYPE_PACKEDASCII ||
                    m_wDataType == TValueType.VALTYPE_BYTEARRAY)
                {
                    m_vMaxValue = value;
                }
                else
                {
                    m_vMaxValue = ConvertToLocalType(value);
                }
            }
            get
            {
                return m_vMaxValue;
            }
        }

        /// <summary>
        /// Follows the same storage rule as Max.
        /// </summary>
        public object Min
        {
            set 
            {
                if (m_wDataType == TValueType.VALTYPE_STRING ||
                    m_wDataType == TValueType.VALTYPE_PACKEDASCII ||
                    m_wDataType == TValueType.VALTYPE_BYTEARRAY)
                {
                    m_vMinValue = value;
                }
                else
                {
                    m_vMinValue = ConvertToLocalType(value);
                }
            }
            get 
            {
                return m_vMinValue;
            }
        }

        public object Value
        {
            get
            {
                return m_vValue;
            }
            // Converts before storing and lets conversion exceptions propagate, so a failed
            // assignment leaves the old value in place. Assigning null stores null.
            set
            {
                m_vValue = ConvertToLocalType(value);

            }
        }

        public object EditValue
        {
            get
            {
                return m_vEditValue;
            }
            // Kept separate from Value but converted the same way, so it always holds the
            // parameter's current CLR type or null.
            set
            {
                m_vEditValue = ConvertToLocalType(value);

            }
        }
       
        public bool Validity
        {
            get
            {
                return m_bValidity;
            }
            set
            {
                m_bValidity = value;
            }
        }

        /// <summary>
        /// Stored and returned by reference; the copy constructor shares it rather than cloning it.
        /// </summary>
        public EnumRange EnumRange
        {
            get
            {
                return m_vEnumRange;
            }
            set
            {
                m_vEnumRange = value;
            }
        }

        public string DisplayValue
        {
            // The event fires only when the trimmed text differs from the stored text, so setting
            // " 12.5 " when "12.5" is stored changes nothing. Assigning null throws
            // NullReferenceException from Trim.
            set
            {
                if (m_DisplayValue != value.Trim())
                {
                    m_DisplayValue = value.Trim();
                    OnPropertyChanged("DisplayValue");
                }
            }
            get
            {
                return m_DisplayValue;
            }
        }

        #endregion


        #region Event & Field
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event synchronously on the calling thread, with this as sender, and only when
        /// at least one handler is attached.
        /// </summary>
        private void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected int m_dwParID;
        protected string m_szNameID;
        protected string m_szLabel;
        protected string m_szTooltip;
        protected Int64 m_lLabelInd;
        protected string m_szFormat;
        protected TStatusType m_dwStatus;
        protected TParamStateType m_bState;
        protected TVariableType m_wVarType;
        protected TUnitType m_bUnitType;
        protected string m_szUnit;
        protected EnumRange m_vEnumRange;
        protected TValueType m_wDataType;
        protected Object m_vMinValue;
        protected Object m_vMaxValue;
        protected Object m_vDefValue;
        protected Object m_vValue;
        protected Object m_vEditValue;
        protected bool m_bValidity;
        /// <summary>
        /// Starts at -1 from the default constructor, and BYTEARRAY validation compares array
        /// lengths against it.
        /// </summary>
        protected int m_wByteLength;

        /// <summary>
        /// Bound text shown for the parameter; after construction only the DisplayValue setter
        /// changes it.
        /// </summary>
        protected string m_DisplayValue;

        #endregion
    }
}
