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
        VALTYPE_BYTEARRAY,
        // Names that the module pages use for the same types.
        FLOAT = VALTYPE_SINGLE,
        INTEGER = VALTYPE_INT32,
        ASCII = VALTYPE_STRING,
        PACKEDASCII = VALTYPE_PACKEDASCII,
        VISIBLESTRING = 13,
        // Names of the TORSADEX module.
        PARVALUE_BYTE = VALTYPE_BYTE,
        PARVALUE_USHORT = VALTYPE_UINT16,
        PARVALUE_ULONG = VALTYPE_UINT32,
        PARVALUE_CSTRING = VALTYPE_STRING,
        // Names of the loop test module.
        vtString = VALTYPE_STRING,
        vtLong = VALTYPE_UINT32,
        vtFloat = VALTYPE_SINGLE,
        valTypeFloat = VALTYPE_SINGLE,
        ContainerType = VALTYPE_SINGLE,
        IntType = VALTYPE_INT32,
        observeValue = VALTYPE_INT32,
        BoolType = VALTYPE_BYTE,
        VALUE1_BYTE = VALTYPE_BYTE,
        VALUE10_NULL = VALTYPE_OBJECT,
        // Names of the AXF service module.
        VT_DOUBLE = VALTYPE_DOUBLE,
        VT_FLOAT = VALTYPE_SINGLE,
        VT_BOOL = VALTYPE_BYTE,
        // Names of the pulse/status loop test module.
        ValueTypeFloat = VALTYPE_SINGLE,
        ValueTypeBool = VALTYPE_BYTE,
        ValueTypeOctet = VALTYPE_BYTEARRAY,
        // Names of the EJX service modules (Service1, Service2): their text fields (serial
        // numbers, tags) are HART packed ASCII; the fillers that skip reply bytes are raw bytes.
        STRING = VALTYPE_PACKEDASCII,
        BSTRING = VALTYPE_PACKEDASCII,
        PACKED_ASCII = VALTYPE_PACKEDASCII,
        VT_STRING = VALTYPE_PACKEDASCII,
        OTVT_BSTR_ASCII = VALTYPE_PACKEDASCII,
        OTVT_BSTR_EBCDIC = VALTYPE_STRING,
        DATE = VALTYPE_DATE,
        TIME = VALTYPE_DATE,
        VT_DATE = VALTYPE_DATE,
        OTVT_DATE = VALTYPE_DATE,
        BYTE = VALTYPE_BYTE,
        VT_HEX2 = VALTYPE_BYTE,
        INT = VALTYPE_INT16,
        WORD = VALTYPE_UINT16,
        VT_HEX4 = VALTYPE_UINT16,
        LONG = VALTYPE_UINT32,
        VT_HEX = VALTYPE_UINT32,
        HEX_STRING = VALTYPE_UINT32,
        INT32 = VALTYPE_INT32,
        UNSIGNED24 = VALTYPE_INT32,
        VT_INTEGER = VALTYPE_INT32,
        BINARY_STRING = VALTYPE_BYTEARRAY,
        OCTET = VALTYPE_BYTEARRAY,
        VT_SPARE = VALTYPE_BYTEARRAY,
        // Names of the EJA service module (vtInt is its one-byte integer).
        vtBYTE = VALTYPE_BYTE,
        vtInt = VALTYPE_BYTE,
        vtWord = VALTYPE_UINT16,
        vtDWord = VALTYPE_UINT32,
        vtULONG = VALTYPE_UINT32,
        vtCustom = VALTYPE_BYTEARRAY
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
        STTYPE_Last = 15,
        // Names that the module pages use for the same states.
        UNDEFINED = STTYPE_Undefined,
        WRITEINVALID = STTYPE_Error,
        READVALID = STTYPE_Default,
        WRITEVALID = STTYPE_ValidOffline,
        WRITEVALIDTOGGLE1 = STTYPE_Valid1,
        WRITEVALIDTOGGLE2 = STTYPE_Valid2,
        // Names of the YTA process variable page.
        PS_UNKNOWN = STTYPE_Undefined,
        PS_READ_ONLY = STTYPE_Error,
        PS_WRITE_ONLY = STTYPE_ToBeWritten,
        PS_ACTUAL = STTYPE_Default,
        PS_AUTOMATIC = STTYPE_ValidOffline,
        PS_MANUAL = STTYPE_Valid1,
        PS_MANUAL2 = STTYPE_Valid2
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
        LABEL  = 5,
        // Names that the status and write-protect modules use for the same categories.
        tscSdkEnumBitNormal = OTHERS,
        tscSdkEnumBitWarning = STATUS_WARNING,
        tscSdkEnumBitError = STATUS_ERROR,
        tscSdkEnumBitWarningActive = INVALID_STATUS_WARNING,
        tscSdkEnumBitErrorActive = INVALID_STATUS_ERROR,
        tscSdkLabel = LABEL,
        statusCategoryWarning = STATUS_WARNING,
        statusCategoryError = STATUS_ERROR,
        TSCAT_CORRECTION = PARAM,
        TSCAT_VIEW = LABEL
    }

    public enum TVariableType:byte		//参数类型标志
	{										//
		VARIABLETYPE_DEFAULT		 = 0	,	//Variable
		VARIABLETYPE_ENUMERATION	 = 1	,	//Enumerated
		VARIABLETYPE_BITENUMERATION	 = 2	,	//Bit-Enumerated
		VARIABLETYPE_INVALID		 = 0xFF	,	//No valid type
		// Names that the module pages use: ASCII for a plain (not enumerated) variable.
		ASCII = VARIABLETYPE_DEFAULT,
		ENUM = VARIABLETYPE_ENUMERATION,
		PARVAR_ENUM = VARIABLETYPE_ENUMERATION,
		vartypEnum = VARIABLETYPE_ENUMERATION,
		intVar = VARIABLETYPE_DEFAULT,
		VT_V2 = VARIABLETYPE_DEFAULT,
		VT_V3 = VARIABLETYPE_BITENUMERATION,
		TV_UNSPECIFIED = VARIABLETYPE_DEFAULT,
		TV_ENUM = VARIABLETYPE_ENUMERATION,
		VT_FLOAT = VARIABLETYPE_DEFAULT,
		VT_ENUMERATED = VARIABLETYPE_ENUMERATION,
		ptEnum = VARIABLETYPE_BITENUMERATION,
		// Names of the EJX and EJA service modules; the EJA error records enumerate single bits.
		PRIMARY = VARIABLETYPE_DEFAULT,
		Simple = VARIABLETYPE_DEFAULT,
		Enumerated = VARIABLETYPE_BITENUMERATION,
		Bitfield = VARIABLETYPE_BITENUMERATION
	}

	public enum TAsyncStatusEventArg:byte
	{
		EVTNARG_ERRINFO,
		EVNTARG_OWNERDATA,
		EVNTARG_RESULT,
		EVNTARG_STATUS,
		EVNTARG_WORKDATA,
		EVNTARG_OTHERS,
		USERROLECHANGE,
		// A reader's communication state changed; the new state is the message.
		COMM_STATE_CHANGE,
		REQSTAT_ACCEPT = COMM_STATE_CHANGE,
		STARTED = COMM_STATE_CHANGE,
		STATUS_CHANGED = COMM_STATE_CHANGE,
		aseCommState = COMM_STATE_CHANGE,
		AsyncStateChange = COMM_STATE_CHANGE,
		// The host changed the status of a request (as EVNTARG_STATUS).
		TeArgIsMessage = EVNTARG_STATUS,
		ASYNCSTATUS_TRANSACTION = EVNTARG_STATUS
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
        // Names that the module pages use for the same modes.
        dmodeConfig = IS_DLGMODE_EDIT,
        dmodeOperation = IS_DLGMODE_EDIT,
        dmodeDisplay = IS_DLGMODE_NONE,
        TDM_ONLINE = IS_DLGMODE_EDIT,
        dlgReadOnly = IS_DLGMODE_NONE,
        dlgListView = IS_DLGMODE_LIST,
        REFRESH = IS_DLGMODE_NONE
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
        PS_STATEMASK    = (PS_TRANSIENT| PS_UNINITIALIZED| PS_WRITEERROR),
        PS_WRITEPENDING = 0x1000,
        PS_NOTACCESSIBLE= 0x2000,
        PS_WRONGTYPE    = 0x4000,
        PS_OUTOFRANGE   = 0x8000,
        PS_UNKNOWN      = 0x10000,
        // The two masks together cover the state bits that a measurement type sets.
        PS_TUNINGERRORMASK = PS_WRITEERROR,
        PS_QUALITYMASK  = (PS_TRANSIENT| PS_UNINITIALIZED),
        // Names that the module pages use for the same bits.
        MODIFIED = PS_MODIFIED,
        INVALID = PS_INVALID,
        READONLY = PS_READABLE,
        NAK = PS_WRITEERROR,
        QUEUED = PS_WRITEPENDING,
        ENVIRONMENT = 0x20000,
        DEVICE = 0x40000,
        // Names of the TORSADEX module.
        PARST_R_BASIC = PS_READABLE,
        PARST_W_BASIC = PS_WRITEABLE,
        PARST_WRITE_STATIC = PS_WRITEABLE,
        // Names of the loop test module.
        tsSHOW = PS_READABLE,
        tsREADTX = PS_READABLE,
        tsAVAILABLE = PS_READABLE,
        tsEDIT = PS_MODIFIABLE,
        tsWRITETX = PS_WRITEABLE,
        tsDUMMY = PS_NOTEXIST,
        FLAG_NEED_UNPACK = PS_NOTEXIST,
        STATUSNULL = PS_NOTEXIST,
        STATUSLOC_DISPONLY = PS_READABLE,
        STATUSLOC_DISPEDIT = PS_READWRITEABLE,
        STATUSLOC_DEVICE = DEVICE,
        STATUSNEEDREAD = PS_UNINITIALIZED,
        STATUSNOTAPPLY = PS_INVALID,
        STATUSDIRTY = PS_MODIFIED,
        stsEdited = PS_MODIFIED,
        stsErrValidity = PS_INVALID,
        stsUpdateSource = PS_TRANSIENT,
        TSCommitRequest = PS_MODIFIED,
        TSValidateFailed = PS_INVALID,
        altObserver = PS_READABLE,
        // Names of the AXF service module.
        ST_WRITEONLY = PS_WRITEABLE,
        // Names of the pulse/status loop test module.
        ParStatusNoSupport = 0,
        EDITING = PS_MODIFIED,
        StatusEditing = PS_MODIFIED,
        INVALIDBYTHIS = PS_INVALID,
        MISSING = PS_NOTEXIST,
        InfoError = PS_NOTEXIST,
        // Name of the write protect module for a placeholder.
        TYPDEF_ALL = PS_NOTEXIST,
        // Names of the EJX Service2 module.
        READ = PS_READABLE,
        NOREAD = PS_WRITEABLE,
        HIDDEN_READ = PS_READWRITEABLE,
        QUAL = PS_READABLE,
        MOD_OP = PS_READABLE,
        MOD_IDENT = PS_READABLE,
        MOD_CONFIG = PS_WRITEABLE,
        MOD_COMMAND = PS_READWRITEABLE,
        // Names of the EJX Service1 module.
        ReadOnly = PS_READABLE,
        ReadWrite = PS_READWRITEABLE,
        Initial = PS_UNINITIALIZED,
        NotReady = PS_UNINITIALIZED,
        VolatileData = PS_TRANSIENT,
        ST_READABLE = PS_READABLE,
        ST_DISPLAY_ONLY = PS_READABLE,
        ST_WRITABLE = PS_WRITEABLE,
        ST_HART_INTERNAL = PS_READWRITEABLE,
        ST_DEVICE_INTERNAL = DEVICE,
        // Names of the EJA service module.
        PRI_NORMAL = 0,
        CAN_READ = PS_READABLE,
        CAN_WRITE = PS_WRITEABLE,
        CATEGORY_DEVPARAM = PS_UPDOWNLOADABLE,
        RREF_READER = PS_READABLE,
        psWritable = PS_WRITEABLE,
        psModified = PS_MODIFIED,
        psInvalid = PS_INVALID,
        psNotSupported = PS_NOTEXIST
    }
}
