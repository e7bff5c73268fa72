/*
 * Bit flags for image attributes; each member is a distinct power of two, so members combine with
 * OR.
 */
namespace Welbetor.Dds.Hart
{
    using System;

    [Serializable, Flags]
    public enum ImageAttributes : uint
    {
        BINARY_ID = 0x20,
        HELP_ID = 2,
        LABEL_ID = 1,
        LINK_ID = 8,
        MAX_AXIS_ID = 0x40,
        PATH_ID = 4,
        VALIDITY_ID = 0x10
    }
}
