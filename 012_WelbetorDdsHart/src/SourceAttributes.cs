/*
 * Defines SourceAttributes, single-bit flags for a source's attributes, and LineType, plain values
 * for a line's kind.
 */
namespace Welbetor.Dds.Hart
{
    using System;

    [Serializable, Flags]
    public enum SourceAttributes : uint
    {
        EMPHASIS_ID = 4,
        EXIT_ACTIONS_ID = 0x200,
        HELP_ID = 2,
        INIT_ACTIONS_ID = 0x80,
        LABEL_ID = 1,
        LINE_COLOR_ID = 0x40,
        LINE_TYPE_ID = 8,
        /// <summary>
        /// MAX_SOURCE_ID, 0x800, is the highest bit; the other members fill every bit from 0x1 to
        /// 0x400.
        /// </summary>
        MAX_SOURCE_ID = 0x800,
        MEMBER_ID = 0x10,
        REFRESH_ACTIONS_ID = 0x100,
        VALID_ID = 0x400,
        Y_AXIS_ID = 0x20
    }

    /// <summary>
    /// Not a Flags enum, so values are compared, not combined; LOW_LOW_LIMIT_LINETYPE is 0, the
    /// default of an unset LineType.
    /// </summary>
    [Serializable]
    public enum LineType : uint
    {
        DATA_N_LINETYPE = 0x10,
        HIGH_HIGH_LIMIT_LINETYPE = 3,
        HIGH_LIMIT_LINETYPE = 2,
        LOW_LIMIT_LINETYPE = 1,
        LOW_LOW_LIMIT_LINETYPE = 0,
        TRANSPARENT_LINETYPE = 4
    }
}
