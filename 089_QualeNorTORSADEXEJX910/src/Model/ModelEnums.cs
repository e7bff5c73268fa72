/*
 * Enums for display style and combinable access rights.
 */
using System;

namespace QualeNor.TORSADEX.EJX910.Model
{
    public enum TORSADEXDisplayType
    {
        Value,
        Enum,
    }

    /// <summary>
    /// Flags lets bits combine, e.g. Readable|Writable gives 0x03.
    /// </summary>
    [Flags]
    public enum TORSADEXAccessType
    {
        Unuse = 0x00,
        Readable = 0x01,
        Writable = 0x02,
        WritableOnStopDiagMode = 0x04,
    }
}
