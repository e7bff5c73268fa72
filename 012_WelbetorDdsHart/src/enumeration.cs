using System;
using System.Diagnostics.CodeAnalysis;

namespace Welbetor.Dds.Hart
{
    /// <summary>
    /// Choose when dictionary is used.
    /// </summary>
    [Serializable]
    public enum DictionaryType
    {
        /// <summary>
        /// Use NSI dictionary.
        /// </summary>
        NSI = 1,
        /// <summary>
        /// Use SI dictionary.
        /// </summary>
        SI = 0,
        /// <summary>
        /// Auto selection.
        /// </summary>
        Auto = -1,
    }

    /// <summary>
    /// Denotes the supported HART commands.
    /// </summary>
    [Serializable]
    public enum CommandType
    {
        /// <summary>
        /// Not a HART command.
        /// </summary>
        None = 0,
        /// <summary>
        /// Read HART Command
        /// </summary>
        Read = 1,
        /// <summary>
        /// Write HART Command
        /// </summary>
        Write = 2,
        /// <summary>
        /// This value follows Write in the same enumeration as Read and Write, and it has a value
        /// of its own.
        /// </summary>
        CmdCmd = 3,
        /// <summary>
        /// Second names used by the device DTM for the read and the write command of an item.
        /// </summary>
        Get = Read,
        Set = Write,
    }

    /// <summary>
    ///  Denotes the qualifiers of an item.
    /// </summary>
    [Serializable]
    [Flags]
    public enum QualifierType : uint
    {
        /// <summary>
        /// Read Only Item
        /// </summary>
        READ_ONLY_ITEM = 0x001,
        DISPLAY_VALUE_ITEM = 0x002,
        REVIEW_ITEM = 0x004,
        HIDDEN_ITEM = 0x008,
        NO_LABEL_ITEM = 0x010,
        NO_UNIT_ITEM = 0x020,
        SEPARATOR_ITEM = 0x040,
        STRING_ITEM = 0x080,
        IMAGE_ITEM = 0x100,
        INLINE_ITEM = 0x200,
        ROWBREAK_ITEM = 0x400,
        COLUMNBREAK_ITEM = 0x800,
        /// <summary>
        /// Each qualifier is a single bit, so values can be combined; for example, a read-only
        /// hidden item is 0x001 | 0x008, which gives 0x009.
        /// </summary>
        BIT_ENUM_WITH_MASK_ITEM = 0x01000,
        /// <summary>
        /// No qualifier bit set.
        /// </summary>
        NONE = 0x0,
    }

    /// <summary>
    /// These values are zero-based and in sequence, so Const is also the default value of a new
    /// field of this type.
    /// </summary>
    [Serializable]
    public enum CommandDataType
    {
        Const=0,                  /* constant value as data */
        Reference=1,              /* reference data */
        Flags=2,                  /* simple bit_defined data */
        Width=3,                  /* width based data */
        FlagWidth=4,              /* width with bit flags data */
        Float=5,                  /* floating point data */
        Channel=Reference,        /* a variable of the packet (second name) */
    }

    /// <summary>
    /// Read and write handling of a variable.
    /// </summary>
    [Flags]
    [Serializable]
    public enum Handling : uint
    {
        /// <summary>
        /// Handling is a flags enum, so a read-write variable combines both bits to give 0x3.
        /// </summary>
        Read = 0x1,
        Write = 0x2,
        /// <summary>
        /// READWRITE is READ | WRITE (1 | 2 = 3), so the values can be tested as bits.
        /// </summary>
        READ = 1,
        WRITE = 2,
        READWRITE = 3
    }

    /// <summary>
    /// Threading model of the host.
    /// </summary>
    public enum HostThredingModel : uint
    {
        /// <summary>
        /// Zero selects STA, so the default of this enum means an STA host.
        /// </summary>
        iamSTA = 0,
        iamMTA = 1,
    }

    /// <summary>
    /// Value type of variables.
    /// </summary>
    [Serializable]
    public enum ValueType : uint
    {
        /// <summary>
        /// The values jump from 0 to 2; no name is defined for 1, so a cast from 1 has no named
        /// value.
        /// </summary>
        UNUSED          = 0,
        INTEGER         = 2,
        UNSIGNED        = 3,
        FLOAT           = 4,
        DOUBLE          = 5,
        ENUMERATED      = 6,
        BIT_ENUMERATED  = 7,
        INDEX           = 8,
        ASCII           = 9,
        PACKED_ASCII    = 10,
        PASSWORD        = 11,
        BITSTRING       = 12,
        DATE            = 13,
        TIME            = 14,
        DATE_AND_TIME   = 15,
        DURATION        = 16,
        EUC             = 17,
        OCTETSTRING     = 18,
        VISIBLESTRING   = 19,
        TIME_VALUE      = 20,
        BOOLEAN_T       = 21,
        /// <summary>
        /// MAX_TYPE sits past the last real type and marks the top of the range.
        /// </summary>
        MAX_TYPE        = 22,
    }

    /// <summary>
    /// Denotes 'class' of the variable. Bit enum value is specified.
    /// </summary>
    [Serializable]
    [Flags]
    public enum Classes : uint
    {
        /// <summary>
        /// Classes is a flags enum, so a variable may belong to several classes at once, for
        /// example Dynamic | HART, which gives 0x82.
        /// </summary>
        Diagnostic = 0x00000001,
        Dynamic = 0x00000002,
        Service = 0x00000004,
        Correction = 0x00000008,
        Computation = 0x00000010,
        Input_block = 0x00000020,
        Analog_output = 0x00000040,
        HART = 0x00000080,
        Local_display = 0x00000100,
        Frequency = 0x00000200,
        Discrete = 0x00000400,
        Device = 0x00000800,
        Local = 0x00001000,
        Input = 0x00002000,
        Output = 0x00004000,
        Contained = 0x00008000,
        Operate = 0x00010000,
        Alarm = 0x00020000,
        Tune = 0x00040000,
    }

    /// <summary>
    /// This enum is not sorted by value: RESERVED1 is zero and RESERVED2 sits between COLLECTION
    /// and BLOCK. MAX marks the end of the range and is used for items of unknown type.
    /// </summary>
    [Serializable]
    public enum ItemType : uint
    {
        VARIABLE = 0x00000001,
        COMMAND = 0x00000002,
        MENU = 0x00000003,
        EDIT_DISP = 0x00000004,
        METHOD = 0x00000005,
        REFRESH = 0x00000006,
        UNIT = 0x00000007,
        WAO = 0x00000008,
        ITEM_ARRAY = 0x00000009,
        COLLECTION = 0x0000000A,
        RESERVED1 = 0x00000000,
        RESERVED2 = 0x0000000B,
        BLOCK = 0x0000000C,
        PROGRAM = 0x0000000D,
        RECORD = 0x0000000E,
        ARRAY = 0x0000000F,
        VAR_LIST = 0x00000010,
        RESP_CODES = 0x00000011,
        DDSDOMAIN = 0x00000012,
        MEMBER = 0x00000013,
        FILE = 0x00000014,
        CHART = 0x00000015,
        GRAPH = 0x00000016,
        AXIS = 0x00000017,
        WAVEFORM = 0x00000018,
        SOURCE = 0x00000019,
        LIST = 0x0000001A,
        GRID = 0x0000001B,
        IMAGE = 0x0000001C,
        MAX = 0x0000001D,
        /// <summary>
        /// Static text item of a menu (past MAX: not a DD item type of its own).
        /// </summary>
        STATIC_STRING = 0x0000001E,
    }

    /// <summary>
    /// Negative values are used as markers; UNDEFINED, DUMMYMENU and MINIMUNM are not display
    /// styles.
    /// </summary>
    [Serializable]
    public enum MenuStyle
    {
        DIALOG = 0,
        WINDOW = 1,
        PAGE = 2,
        GROUP = 3,
        MENU = 4,
        USER_STRING = 5,
        TABLE = 6,
        UNDEFINED = -1,
        DUMMYMENU = -2,
        MINIMUNM = -3,
        BLOCK = 7,
        METHOD = 8,
    }
}
