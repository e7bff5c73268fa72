using System;

namespace Welbetor.Dtm.QualeNor.Service
{
    /// <summary>
    /// ValueType列挙型
    /// </summary>
    public enum TValueType : byte
    {
        /// <summary>
        /// Values are implicit and sequential from zero, so inserting a member shifts every later
        /// code.
        /// </summary>
        VALTYPE_OBJECT = 0x00,
        VALTYPE_BYTE,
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
    /// VariableType列挙型
    /// </summary>
    public enum TVariableType : byte
    {
        /// <summary>
        /// Zero is the default variable kind; enumeration kinds follow as 1 and 2.
        /// </summary>
        VARIABLETYPE_DEFAULT = 0x00,
        VARIABLETYPE_ENUMERATION,
        VARIABLETYPE_BITENUMERATION
    }
    /// <summary>
    /// 単位タイプ列挙型
    /// </summary>
    public enum TUnitType : uint
    {
        /// <summary>
        /// Backed by uint, unlike the byte-backed type enums above.
        /// </summary>
        NONE = 0,
        CONSTANT,
        PARREF
    }
    /// <summary>
    /// パラメータ状態列挙型
    /// </summary>
    public enum TParamStateType
    {
        /// <summary>
        /// The parameter cannot be written (read only); a new ParameterInfo starts in this state.
        /// </summary>
        NOT_WRITABLE = 1,
    }
    /// <summary>
    /// ステータス列挙型
    /// </summary>
    [FlagsAttribute]
    public enum TStatusType
    {
        PS_MODIFIABLE = 0x0001,
        PS_MODIFIED = 0x0002,
        PS_INVALID = 0x0004,
        PS_NOTEXIST = 0x0008,
        PS_READABLE = 0x0010,
        PS_WRITEABLE = 0x0020,
        /// <summary>
        /// Combined mask 0x0030; test with HasFlag or a mask compare, since either bit alone is not
        /// read-write.
        /// </summary>
        PS_READWRITEABLE = PS_READABLE | PS_WRITEABLE,
        PS_UPDOWNLOADABLE = 0x0040,
        PS_LOCKED = 0x0080,
        PS_TRANSIENT = 0x0100,
        PS_DIRECTMODE = 0x0200,
        PS_UNINITIALIZED = 0x0400,
        PS_WRITEERROR = 0x0800,
        /// <summary>
        /// Mask 0x0D00 covering transient, uninitialized and write-error states.
        /// </summary>
        PS_STATEMASK = PS_TRANSIENT | PS_UNINITIALIZED | PS_WRITEERROR,
        /// <summary>
        /// Minor and major error status of a converted value; cleared after a successful conversion.
        /// </summary>
        PS_MINOR = 0x1000,
        PS_MAJOR = 0x2000,
        
    }

}
