using System;
using System.Collections;

namespace BelneDor
{
    /// <summary>
    /// Summary description for ParInfo.
    /// </summary>
    public class ParInfo
    {
        /// <summary>
        /// Identifies the parameter numerically; NameID is the text identifier and the two are set
        /// independently.
        /// </summary>
        protected int							m_dwParID;				/* ID of EDD parameter			*/
        protected string						m_szNameID;				/* new name ID of parameter     */

        protected string						m_szLabel;				/* Name of parameter			*/
        protected string						m_szTooltip;			/* Parameter description / tooltip text	*/
        protected long							m_lLabelInd;			/* Index for label text			*/
        protected string						m_szFormat;				/* Display format xxx.yy	*/
        protected TStatusType					m_dwStatus;				/* Machine values				*/
        protected TParamStateType				m_bState;				/* State of the parameter 		*/
        protected TVariableType					m_wVarType;				/* Type of parameter			*/
        protected TUnitType						m_bUnitType;			/* Unit type of variable (text of list of unit per unitIndex)	*/
        protected string						m_szUnit;				/* Name of unit					*/
        protected EnumRange						m_vEnumRange;			/* Enumeration values 			*/
        protected TValueType					m_wDataType;			/* Value type of parameter		*/
        protected Object						m_vMinValue;			/* Minimum value of range		*/
        protected Object						m_vMaxValue;			/* Maximum value of range		*/
        protected Object						m_vDefValue;			/* Default value of paramter	*/
        protected Object						m_vValue;				/* Actual value of parameter	*/
        /// <summary>
        /// EditValue holds unconfirmed user input and Value the accepted one; both pass through
        /// ConvertToLocalType, so they always have the current data type.
        /// </summary>
        protected Object						m_vEditValue;			/* the value displayed on UI which user is editing.
																	 * whenever the user(with this program) makes a change, 
																	 * this new input is kept here.																					 								 
																	 */
        protected bool							m_bValidity;			/* validity of parameter		*/

        /// <summary>
        /// -1 means the byte length is unknown; the constructor taking a byte length is the only
        /// one that sets it for byte arrays and strings.
        /// </summary>
        protected int							m_wByteLength;

        /// <summary>
        /// Starts with type VALTYPE_OBJECT so every value slot accepts any object until a real type
        /// is assigned.
        /// </summary>
        public ParInfo()
        {
            m_dwParID					= 0;
            m_szNameID					= String.Empty;
            m_szLabel					= String.Empty;
            m_szTooltip					= String.Empty;
            m_lLabelInd					= 0;
            m_szFormat					= String.Empty;
            m_szUnit					= String.Empty;
            m_dwStatus					= TStatusType.PS_UNINITIALIZED;
            m_bState					= TParamStateType.STTYPE_Undefined;
            m_wVarType					= TVariableType.VARIABLETYPE_DEFAULT;
            m_bUnitType					= TUnitType.NONE;
            m_vEnumRange				= null;
            m_wDataType					= TValueType.VALTYPE_OBJECT;
            m_vValue					= ObjectFactory.GetTypeInstance(m_wDataType);
            m_vMaxValue					= ObjectFactory.GetTypeInstance(m_wDataType);
            m_vMinValue					= ObjectFactory.GetTypeInstance(m_wDataType);
            m_vDefValue					= ObjectFactory.GetTypeInstance(m_wDataType);
            m_vEditValue				= ObjectFactory.GetTypeInstance(m_wDataType);
            m_bValidity					= true;
            m_wByteLength				= -1;

        } //of ParInfo()

        /// <summary>
        /// Copies references, not contents: the EnumRange and any array values end up shared with
        /// pCopy. Tooltip and the default value are not copied, so they keep the values from the
        /// field initialisers.
        /// </summary>
        public ParInfo(ParInfo pCopy)
        {
            m_dwParID					= pCopy.ParID;
            m_szNameID					= pCopy.NameID;

            m_szLabel					= pCopy.Label;
            m_vEnumRange				= pCopy.EnumRange;
            m_szUnit					= pCopy.Unit;
            m_szFormat					= pCopy.DisplayFormat;
            m_dwStatus					= pCopy.Status;
            m_bState					= pCopy.State;
            m_vValue					= pCopy.Value;
            m_vMaxValue					= pCopy.Max;
            m_vMinValue					= pCopy.Min;
            m_bValidity					= pCopy.Validity;
            m_wByteLength				= pCopy.ByteLength;

            m_vEditValue				= pCopy.EditValue;
            m_wVarType					= pCopy.VariableType;
            // Assigns the field, not the Type property, so the copied Value is not converted a
            // second time.
            m_wDataType					= pCopy.Type;
        }

        /// <summary>
        /// Constructor using status and variable type
        /// </summary>
        /// <param name="NameID"></param>
        /// <param name="argStatus"></param>
        /// <param name="argVarType"></param>
        /// <param name="argType"></param>
        public ParInfo(string NameID, TStatusType argStatus, TVariableType argVarType, TValueType argType) : this()
        {
            m_szNameID					= NameID;
            m_dwStatus = argStatus;

            // this may throw an exception,
            if (!Enum.IsDefined(typeof(TVariableType), argVarType))
                throw new ArgumentOutOfRangeException();
            m_wVarType					= argVarType;
            m_wDataType					= argType;
            // Byte length comes from the data type here; for strings and arrays it stays -1.
            m_wByteLength				= GetDefaultTypeByteLength(m_wDataType);

            // The value slots are recreated after the data type changes, because the slots built
            // by this() are typed as VALTYPE_OBJECT.
            m_vValue					= ObjectFactory.GetTypeInstance(m_wDataType);
            m_vMaxValue					= ObjectFactory.GetTypeInstance(m_wDataType);
            m_vMinValue					= ObjectFactory.GetTypeInstance(m_wDataType);
            m_vDefValue					= ObjectFactory.GetTypeInstance(m_wDataType);
            m_vEditValue				= ObjectFactory.GetTypeInstance(m_wDataType);
        }

        public ParInfo(string NameID, TStatusType argStatus, string argDispFormat, TValueType argType) : this()
        {
            m_szNameID					= NameID;
            m_dwStatus = argStatus;
            m_szFormat					= argDispFormat;
            m_wDataType					= argType;
            m_wByteLength				= GetDefaultTypeByteLength(m_wDataType);

            m_vValue					= ObjectFactory.GetTypeInstance(m_wDataType);
            m_vMaxValue					= ObjectFactory.GetTypeInstance(m_wDataType);
            m_vMinValue					= ObjectFactory.GetTypeInstance(m_wDataType);
            m_vDefValue					= ObjectFactory.GetTypeInstance(m_wDataType);
            m_vEditValue				= ObjectFactory.GetTypeInstance(m_wDataType);
        }

        public ParInfo(string NameID, TStatusType argStatus, string argDispFormat, TValueType argType,
            string label, int byteLength) : this()
        {
            m_szNameID					= NameID;
            m_dwStatus = argStatus;
            m_szFormat					= argDispFormat;
            m_szLabel					= label;
            // The caller's byteLength is used as given; it is not checked against the data type.
            // VALTYPE_BYTEARRAY input must match this length exactly.
            m_wByteLength				= byteLength;
            m_wDataType					= argType;

            m_vValue					= ObjectFactory.GetTypeInstance(m_wDataType);
            m_vMaxValue					= ObjectFactory.GetTypeInstance(m_wDataType);
            m_vMinValue					= ObjectFactory.GetTypeInstance(m_wDataType);
            m_vDefValue					= ObjectFactory.GetTypeInstance(m_wDataType);
            m_vEditValue				= ObjectFactory.GetTypeInstance(m_wDataType);
        }

        #region supporting routines
        /// <summary>
        /// Get the DDItem Type Byte size
        /// </summary>
        /// <param name="varType"></param>
        /// <returns> -1 incase of unknown type</returns>
        private int GetDefaultTypeByteLength(TValueType varType)
        {
            // Only fixed-size numeric types get a length; string, packed ASCII, date, byte array
            // and object return -1.
            int retLength = -1;

            switch (varType)
            {
                case TValueType.VALTYPE_BYTE:
                {
                    retLength = 1;
                    break;
                }
                case TValueType.VALTYPE_SINGLE:
                {
                    retLength = 4;
                    break;
                }
                case TValueType.VALTYPE_INT16:
                case TValueType.VALTYPE_UINT16:
                {
                    retLength = 2;
                    break;
                }
                case TValueType.VALTYPE_INT32:
                case TValueType.VALTYPE_UINT32:
                {
                    retLength = 4;
                    break;
                }
                case TValueType.VALTYPE_INT64:
                case TValueType.VALTYPE_DOUBLE:
                {
                    retLength = 8;
                    break;
                }
                default:
                {
                    retLength = -1;
                    break;
                }
            }
            return retLength;
        } //of GetDefaultTypeByteLength

        /// <summary>
        /// Diese Funktion bereinigt die Enmerations-Werte des Parametrs wenn die variable "varNewValue"
        /// an den Enumerationswerten mangelt. Mangelt ein Wert, so wird er automatisch aktiviert.
        /// Somit kann sichergestellt werden, dass der DeviceType konsistent bleibt wenn
        /// ein Ger?ev6 nicht alle Enum-Werte des EDD unterst?zt.
        /// </summary>
        /// <param name="varNewValue">Variable, ander die Enumerations synchonisiert werden (aus UDT)</param>
        public void SyncEnumValidity(ArrayList varNewValue)
        {
            // Only enumeration and bit-enumeration parameters have an enum list to narrow; for any
            // other type the call does nothing.
            if ((this.m_wVarType != TVariableType.VARIABLETYPE_ENUMERATION) && (this.m_wVarType != TVariableType.VARIABLETYPE_BITENUMERATION))
                return;

            if (this.m_vEnumRange != null) 
            {
                // May throw ArgumentOutOfRangeException when varNewValue holds a value that has no
                // caption in the range.
                this.m_vEnumRange.Synchronize(varNewValue);
            }
        } //of SyncEnumValidity

        /// <summary>
        /// Konvertiert m_vValue in einem long Wert (wird f? bitenum und enum Prim?arfkt gebraucht)
        /// </summary>
        /// <returns></returns>
        public long Value2Int64()
        {
            long lValue = 0;
            try 
            {
                // Goes through the string form, so a float value such as "3.5" fails to parse and
                // is reported as a FormatException.
                lValue = long.Parse(this.m_vValue.ToString());
            }
            catch (Exception e)
            {
                throw new FormatException("Unable to convert value to Int64. " + e.Message);
            }
            return lValue;
        } //of Value2Int64

        #endregion //of supporting routines

        #region members of the class

        public int ParID
        {
            get { return m_dwParID; }
            set { m_dwParID = value;}
        }

        public string Unit
        {
            get { return m_szUnit; }
            set { m_szUnit = value.Trim(); }
        }
        public string NameID
        {
            get { return m_szNameID; }
            set { m_szNameID = value.Trim(); }
        }
        public string Label
        {
            get { return m_szLabel; }
            set { m_szLabel = value.Trim(); }
        }
        public string Tooltip
        {
            get { return m_szTooltip; }
            set { m_szTooltip = value.Trim(); }
        }
        public TStatusType Status
        {
            get { return m_dwStatus; }
            set { m_dwStatus = value; }
        }
        public TParamStateType State
        {
            get { return m_bState; }
            set { m_bState = value; }
        }
        public string DisplayFormat
        {
            get { return m_szFormat; }
            set { m_szFormat = value.Trim(); }
        }
        public int ByteLength
        {
            get { return m_wByteLength; }
            set { m_wByteLength = value; }
        }

        public TValueType Type
        {
            get { return m_wDataType; }
            // Changing the type converts the current Value at once, so an existing value that does
            // not fit the new type throws here. Max, Min and EditValue are left unconverted.
            set { m_wDataType = value; m_vValue = ConvertToLocalType(m_vValue); }
        }
        public TVariableType VariableType
        {
            get { return m_wVarType; }
            set { m_wVarType = value; }
        }
        public Object Max
        {
            get { return m_vMaxValue; }
            set 
            { 
                // For string-like and byte-array types, Max and Min hold length limits rather than
                // values of the data type, so they are stored without conversion.
                if ( (m_wDataType == TValueType.VALTYPE_STRING)			|| 
                    (m_wDataType == TValueType.VALTYPE_PACKEDASCII)    ||
                    (m_wDataType == TValueType.VALTYPE_BYTEARRAY) )
                    m_vMaxValue = value; 
                else
                    m_vMaxValue = ConvertToLocalType(value);
            }
        }
        public Object Min
        {
            get { return m_vMinValue; }
            set 
            { 
                if ( (m_wDataType == TValueType.VALTYPE_STRING)			|| 
                    (m_wDataType == TValueType.VALTYPE_PACKEDASCII)	||
                    (m_wDataType == TValueType.VALTYPE_BYTEARRAY) )
                    m_vMinValue = value;
                else
                    m_vMinValue = ConvertToLocalType(value);
            }
        }
        public Object Value
        {
            get { return m_vValue; }
            // Null passes through unchanged; a value that cannot be converted throws from the
            // Convert call.
            set { m_vValue = ConvertToLocalType(value); }
        }
        public Object EditValue
        {
            get { return m_vEditValue; }
            set { m_vEditValue = ConvertToLocalType(value); }
        }
        public bool Validity
        {
            get { return m_bValidity; }
            set { m_bValidity = value;}
        }

            
        public EnumRange EnumRange
        {
            get { return m_vEnumRange; }
            set { m_vEnumRange = value;}
        }

        #endregion // members of the class

        /// <summary>
        /// Kopiert "Variable" logischen Inhalt in einen
        /// String
        /// </summary>
        public override string ToString()
        {
            string szValue="";

            szValue = m_szLabel + ":\t";

            // default(TVariableType) is the enum member whose value is zero; this branch prints
            // the raw value followed by the unit.
            if (this.VariableType == default(TVariableType))   
            {
                szValue += this.m_vValue + "\t";
                szValue += this.m_szUnit;
            }
            else if (this.VariableType == TVariableType.VARIABLETYPE_ENUMERATION) 
            {
                // The value is converted to long, so any integer type of Value is accepted.
                szValue += this.m_vEnumRange.GetCaptionByValue(Convert.ToInt64(this.m_vValue));
                szValue += this.m_szUnit;
            }
            else if (this.VariableType == TVariableType.VARIABLETYPE_BITENUMERATION) 
            {
                long value = Value2Int64();
                for (int k=0; k<m_vEnumRange.Count; k++)
                {
                    long enumValue = m_vEnumRange.GetValueByIndex(k);
                    // Lists every enum entry whose bits overlap the value, and each caption is
                    // followed by a comma. Example: value 5 with entries 1, 2 and 4 gives "A,C,"
                    // for captions A, B and C.
                    if ((enumValue & value)>0)  
                    {
                        szValue = szValue + m_vEnumRange.GetCaptionByIndex(k) + ",";
                    }
                }
            }
            return szValue;
        } // of ToString()


        /// <summary>
        /// the parameter value is valid?
        /// check a param of primitive type and an enum or bitennum type.
        /// this may throw an exception.
        /// </summary>
        /// <param name="varNewValue"></param>
        /// <returns></returns>
        public bool IsValidInput(Object varNewValue)
        {
            // Any conversion failure counts as invalid input, so this check itself never throws
            // because of conversion.
            Object oNewValue = null;
            bool bValidInput = true;

            try
            {
                oNewValue = this.ConvertToLocalType(varNewValue);
            }
            catch (Exception)
            {
                // this is not perfect as it will always say error if there is a problem converting
                // to int32 (or whatever the m_wDataType say) but the value is -2147483648 -
                // but DTM lets you write this value. This would have to be special earlier ...
                oNewValue = null;
            }
            if (oNewValue == null)
                return false;

            // Enumerations are checked only for membership in the range, never against Max and
            // Min.
            if ((this.m_wVarType == TVariableType.VARIABLETYPE_BITENUMERATION) || 
                (this.m_wVarType == TVariableType.VARIABLETYPE_ENUMERATION))
            {
                if (this.m_vEnumRange != null)
                {
                    if (!m_vEnumRange.ContainsValue(Convert.ToInt64(oNewValue))) 	
                        //vValue is enum but not in enum range; return error
                        bValidInput = false;
                }
                else
                    // m_vEnumRange == null and is enum , return invalid
                    bValidInput = false;
            }
            else
            {
                double dNewValue; 
                double dMax, dMin;

                switch(m_wDataType)
                {
                    case TValueType.VALTYPE_BYTE:
                    case TValueType.VALTYPE_INT16:
                    case TValueType.VALTYPE_INT32:
                    case TValueType.VALTYPE_INT64:
                    case TValueType.VALTYPE_UINT16:
                    case TValueType.VALTYPE_UINT32:
                    case TValueType.VALTYPE_SINGLE:
                    case TValueType.VALTYPE_DOUBLE:
                        dMax = Convert.ToDouble(m_vMaxValue);
                        dMin = Convert.ToDouble(m_vMinValue);
                        dNewValue = Convert.ToDouble(oNewValue);

                        //check: Max == Min => not checked; 
                        if (dMax > dMin)
                        {
                            if ((dNewValue<dMin) || (dNewValue>dMax)) 
                                bValidInput = false;
                        }
                        else
                            bValidInput = true;

                        break;
                    case TValueType.VALTYPE_STRING:
                    case TValueType.VALTYPE_PACKEDASCII:
                                                
                        long intMax, intMin, sLen;

                        intMax = Convert.ToInt64(m_vMaxValue);
                        intMin = Convert.ToInt64(m_vMinValue);
                        sLen = oNewValue.ToString().Length;

                        //check: Max < Min or Max<=0 => not checked
                        if ((intMax >= intMin) && (intMax > 0))
                        {
                            if (sLen> intMax) bValidInput=false;
                        }
                        else
                            bValidInput = true;

                        break;
                    case TValueType.VALTYPE_BYTEARRAY:
                        // the check of byte length is done by the conversion function,
                        // no way to input a byte array of a different lenght

                        long lLen = ((Array)oNewValue).Length;				

                        if (lLen != this.ByteLength) 
                            bValidInput = false;
                        break;
                }
            }

            return bValidInput;
        } //of IsValidInput


        #region HEX input
        /// <summary>
        /// This method verifies if the hexadecimal input value is valid or not !
        /// Note that valid/invalid doesnt mean "allowed" or "forbidden" 
        /// There could be cases like you can input only odd numbers , in such
        /// cases a valid check may pass but the device would not allow so
        /// 
        /// This method does the nearly same as the one above except that this
        /// fires exceptions when you try to convert to the exact type
        /// </summary>
        /// <param name="varNewValue"></param>
        /// <returns></returns>
        public bool IsValidHEXInput(Object varNewValue)
        {
            Object oNewValue = null;
            bool bValidInput = true;

            try
            {
                // ConvertHEXToLocalType catches its own failures and returns the current value. A
                // bad hex string therefore passes as valid unless the current value is null.
                oNewValue = this.ConvertHEXToLocalType(varNewValue);
            }
            catch (Exception)
            {
                // this is not perfect as it will always say error if there is a problem converting
                // to int32 (or whatever the m_wDataType say) but the value is -2147483648 -
                // but DTM lets you write this value. This would have to be special earlier ...
                oNewValue = null;
            }
            if (oNewValue == null)
                return false;

            if ((this.m_wVarType == TVariableType.VARIABLETYPE_BITENUMERATION) || 
                (this.m_wVarType == TVariableType.VARIABLETYPE_ENUMERATION))
            {
                if (this.m_vEnumRange != null)
                {
                    if (!m_vEnumRange.ContainsValue(Convert.ToInt64(oNewValue))) 	
                        //vValue is enum but not in enum range; return error
                        bValidInput = false;
                }
                else
                    // m_vEnumRange == null and is enum , return invalid
                    bValidInput = false;
            }
            else
            {
                double dNewValue; 
                double dMax, dMin;

                switch(m_wDataType)
                {
                    case TValueType.VALTYPE_BYTE:
                    case TValueType.VALTYPE_INT16:
                    case TValueType.VALTYPE_INT32:
                    case TValueType.VALTYPE_INT64:
                    case TValueType.VALTYPE_UINT16:
                    case TValueType.VALTYPE_UINT32:
                    case TValueType.VALTYPE_SINGLE:
                    case TValueType.VALTYPE_DOUBLE:
                        dMax = Convert.ToDouble(m_vMaxValue);
                        dMin = Convert.ToDouble(m_vMinValue);
                        dNewValue = Convert.ToDouble(oNewValue);

                        //check: Max == Min => not checked; 
                        if (dMax > dMin)
                        {
                            if ((dNewValue<dMin) || (dNewValue>dMax)) 
                                bValidInput = false;
                        }
                        else
                            bValidInput = true;

                        break;
                    case TValueType.VALTYPE_STRING:
                    case TValueType.VALTYPE_PACKEDASCII:
                                                
                        long intMax, intMin, sLen;

                        intMax = Convert.ToInt64(m_vMaxValue);
                        intMin = Convert.ToInt64(m_vMinValue);
                        sLen = oNewValue.ToString().Length;

                        //check: Max < Min or Max<=0 => not checked
                        if ((intMax >= intMin) && (intMax > 0))
                        {
                            if (sLen> intMax) bValidInput=false;
                        }
                        else
                            bValidInput = true;

                        break;
                    case TValueType.VALTYPE_BYTEARRAY:
                        // the check of byte length is done by the conversion function,
                        // no way to input a byte array of a different lenght

                        long lLen = ((Array)oNewValue).Length;				

                        if (lLen != this.ByteLength) 
                            bValidInput = false;
                        break;
                }
            }

            return bValidInput;
        } //of IsValidHEXInput

        #endregion

        /// <summary>
        /// if the incoming data is of Array type then this function would check type and convert the same
        /// </summary>
        /// <param name="vValue"></param>
        /// <returns></returns>
        public object ConvertToLocalType(object vValue)
        {
            // if the incoming object is null, just return null
            if (vValue == null)
                return null;

            object oNewValue;

            switch(m_wDataType)
            {
                case TValueType.VALTYPE_BYTE:
                    // Integer types convert through the string form, so "12" and 12 give the same
                    // result, while a fractional value such as 1.5 throws FormatException.
                    oNewValue = Convert.ToByte(vValue.ToString()); 
                    break;
                case TValueType.VALTYPE_INT16:
                    oNewValue = Convert.ToInt16(vValue.ToString());
                    break;
                case TValueType.VALTYPE_INT32:
                    oNewValue = Convert.ToInt32(vValue.ToString());
                    break;
                case TValueType.VALTYPE_INT64:
                    oNewValue = Convert.ToInt64(vValue.ToString());
                    break;
                case TValueType.VALTYPE_UINT16:
                    oNewValue = Convert.ToUInt16(vValue.ToString());
                    break;
                case TValueType.VALTYPE_UINT32:
                    oNewValue = Convert.ToUInt32(vValue.ToString());
                    break;
                case TValueType.VALTYPE_SINGLE:
                    // Float types convert the object directly, so a string is parsed with the
                    // current culture's decimal separator.
                    oNewValue = Convert.ToSingle(vValue);
                    break;
                case TValueType.VALTYPE_DOUBLE:
                    oNewValue = Convert.ToDouble(vValue);
                    break;
                case TValueType.VALTYPE_STRING:
                    oNewValue = vValue.ToString();
                    break;
                case TValueType.VALTYPE_PACKEDASCII:
                    oNewValue = vValue.ToString();
                    break;
                case TValueType.VALTYPE_DATE:
                    // Dates are stored as 32-bit unsigned numbers.
                    oNewValue = Convert.ToUInt32(vValue.ToString());
                    break;
                case TValueType.VALTYPE_BYTEARRAY:
                    if (vValue is Array)                    
                    {
                        // first see, if the array is of byte and of right length, if not generate prob
                        Array byteArray = (Array) vValue;

                        // is this the right byte array length?
                        if ( (byteArray.GetType().GetElementType() == typeof(byte)) 
                            && (byteArray.Length == this.m_wByteLength) )
                            oNewValue = byteArray; 
                        else
                            throw new ArgumentException();
                    }
                    else
                        oNewValue = DTMDataConverter.HexStr2HexArray(vValue.ToString());
                    break;
                case TValueType.VALTYPE_OBJECT:
                    oNewValue = vValue;
                    break;
                default:
                    // An unhandled data type returns null, which IsValidInput treats as invalid.
                    oNewValue = null;
                    break;
            }
            return oNewValue;
        } //of ConvertToLocalType


        #region input in HEX format
        /// <summary>
        /// This function converts the input string in exact type ,, for 
        /// example convert "FE" to type byte , etc
        /// </summary>
        /// <param name="vValue"></param>
        /// <returns></returns>
        public object ConvertHEXToLocalType(object vValue)
        {
            // if the incoming object is null, just return null
            if (vValue == null)
                return null;

            object oNewValue;
            try 
            {
                switch(m_wDataType)
                {
                    case TValueType.VALTYPE_INT16:
                        // HexNumber accepts hex digits without a prefix, and a set top bit gives a
                        // negative value. For example, "FFFF" becomes -1 as Int16.
                        oNewValue = (short)Int16.Parse(vValue.ToString(), System.Globalization.NumberStyles.HexNumber);
                        break;
                    case TValueType.VALTYPE_INT32:
                        oNewValue = (int)Int32.Parse(vValue.ToString(), System.Globalization.NumberStyles.HexNumber);
                        break;
                    case TValueType.VALTYPE_INT64:
                        oNewValue = (long)Int64.Parse(vValue.ToString(), System.Globalization.NumberStyles.HexNumber);
                        break;
                    case TValueType.VALTYPE_BYTE:
                        oNewValue = (byte)byte.Parse(vValue.ToString(), System.Globalization.NumberStyles.HexNumber);
                        break;
                    case TValueType.VALTYPE_UINT16:
                        // UINT16 and UINT32 are parsed with the unsigned types, so "FFFF" gives
                        // 65535.
                        oNewValue = UInt16.Parse(vValue.ToString(), System.Globalization.NumberStyles.HexNumber);
                        break;
                    case TValueType.VALTYPE_UINT32:
                        oNewValue = UInt32.Parse(vValue.ToString(), System.Globalization.NumberStyles.HexNumber);
                        break;
                    case TValueType.VALTYPE_SINGLE:
                        // AllowHexSpecifier is accepted only by integral types, so the float and
                        // double branches throw and end in the catch below.
                        oNewValue = (float) Single.Parse(vValue.ToString(), System.Globalization.NumberStyles.AllowHexSpecifier);
                        break;
                    case TValueType.VALTYPE_DOUBLE:
                        oNewValue = (double) Double.Parse(vValue.ToString(), System.Globalization.NumberStyles.AllowHexSpecifier);
                        break;
                    default:
                        // HEX conversion a special operation, given that every block (byte, int, float, etc) 
                        // can be written as byte[] array
                        // So if our type is not int32/uint32, int16/uint16, float, double, byte[]
                        // we just use normal methods insted of special Hex to blahblah conversions
                        oNewValue = this.m_vValue;
                        break;
                }
            }
            catch
            {
                // On any parse failure the current Value is returned, so callers cannot tell a
                // failure from an input equal to the current value.
                oNewValue = this.m_vValue;
            }
            return oNewValue;
        } //of ConvertHEXToLocalType
        #endregion
    }
}
