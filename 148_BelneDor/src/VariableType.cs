namespace BelneDor
{
	/// <summary>
	/// Summary description for TValueType.
	/// </summary>
    public enum TValueType:byte
    {
        /// <summary>
        /// Order matters: the byte values from 0 to 12 follow this declaration order, so anything
        /// that stores or exchanges these numbers breaks if entries are reordered or inserted.
        /// </summary>
        VALTYPE_OBJECT,
        VALTYPE_BYTE ,
        VALTYPE_INT16, 
        VALTYPE_INT32, 
        VALTYPE_INT64, 
        VALTYPE_UINT16, 
        VALTYPE_UINT32, 
        VALTYPE_SINGLE, 
        VALTYPE_DOUBLE, 
        VALTYPE_DATE, 
        VALTYPE_STRING, 
        VALTYPE_PACKEDASCII,
        VALTYPE_BYTEARRAY
    }

    /// <summary>
    /// 传输状态
    /// </summary>
    public enum TParamStateType
    {
        /// <summary>
        /// Values are explicit from 0 to 15; STTYPE_Last marks the end and can serve as a count
        /// bound.
        /// </summary>
        STTYPE_Undefined = 0,
        STTYPE_Error = 1,
        STTYPE_ToBeWritten = 2,
        STTYPE_Default = 3,
        STTYPE_ValidOffline = 4,
        STTYPE_DynStart = 5,
        STTYPE_Valid1 = 6,
        STTYPE_Valid2 = 7,
        STTYPE_COMError = 8,
        STTYPE_COMWarning = 9,
        STTYPE_Blank = 10,
        STTYPE_Grey = 11,
        STTYPE_Green = 12,
        STTYPE_Yellow = 13,
        STTYPE_Red = 14,
        STTYPE_Last = 15
    }

    public enum  TUnitType:uint             //参数描述属性之一，定义单位的类型
    {
        NONE=0,                             //无参考（单位定义了无参考标志）
        CONSTANT=1,                         //定义单位为常数
        PARREF=2,                           //单位定义了对另外一个参数的引用
    }

    public enum TStatusCategory
    {
        /// <summary>
        /// The invalid categories are the negatives of the valid ones: -2 for warning and -3 for
        /// error.
        /// </summary>
        INVALID_STATUS_ERROR = -3,
        INVALID_STATUS_WARNING = -2,
        OTHERS = 0,
        STATUS_WARNING = 2,
        STATUS_ERROR = 3,
        PARAM  = 4,
        LABEL  = 5
    }

    public enum TVariableType:byte		//参数类型标志
	{										//
		VARIABLETYPE_DEFAULT		 = 0	,	//Variable
		VARIABLETYPE_ENUMERATION	 = 1	,	//Enumerated
		VARIABLETYPE_BITENUMERATION	 = 2	,	//Bit-Enumerated
	}

	public enum TAsyncStatusEventArg:byte
	{
		EVTNARG_ERRINFO,
		EVNTARG_OWNERDATA,
		EVNTARG_RESULT,
		EVNTARG_STATUS,
		EVNTARG_WORKDATA,
		EVNTARG_OTHERS
	}

	public enum TConstant
	{
		VALID   = 1,
		INVALID = 0,
		DYNAMIC = -1,
		NONE = -100
	}

	public enum TDlgModeType:uint
	{					   //When wDLGMode==0x0000, there is no mode definition for the 
				            //dialog box.  When wDLGMode is non-zero, the dialog box is 
                            //either a Select-From-List, Update-From-List, or a Combo 
                            //dialog and has the indicated display/update mode.  When 
                            //Menu of the DIALOG is selected for an item, the sub-items 
                            //in the dialog are put into the matrix and index is advanced 
                            //to point just past the end of the matrix.  All later 
                            //selections are then added to the matrix at that point.
        IS_DLGMODE_NONE	   =0x0000,		//No dialog mode is defined
        IS_DLGMODE_EDIT    =0x0001,		//Pops up an edit box to be used to modify the parameter
        IS_DLGMODE_LIST    =0x0002,		//Pops up a dropdown list for selecting item values 
        IS_DLGMODE_COMBO   =0x0003,		//Use a combo box to select a value or add new value and use a dialog for help
	}

    [System.Flags]
    public enum TStatusType
    {
        PS_MODIFIABLE   = 0x0001,
        PS_MODIFIED     = 0x0002,
        PS_INVALID      = 0x0004,
        PS_NOTEXIST     = 0x0008,
        PS_READABLE     = 0x0010,
        PS_WRITEABLE    = 0x0020,
        /// <summary>
        /// Composite value 0x0030; test it with (status &amp; PS_READWRITEABLE) ==
        /// PS_READWRITEABLE, because a nonzero result alone only means one of the two bits is set.
        /// </summary>
        PS_READWRITEABLE= PS_WRITEABLE|PS_READABLE,
        PS_UPDOWNLOADABLE = 0x0040,
        PS_LOCKED       = 0x0080,
        PS_TRANSIENT    = 0x0100,
        PS_DIRECTMODE   = 0x0200,
        PS_UNINITIALIZED= 0x0400,
        PS_WRITEERROR   = 0x0800,
        /// <summary>
        /// Mask 0x0D00 gathers the state bits, transient, uninitialized and write error; masking
        /// with it clears the capability bits below 0x0100.
        /// </summary>
        PS_STATEMASK    = (PS_TRANSIENT| PS_UNINITIALIZED| PS_WRITEERROR)
    }
}
