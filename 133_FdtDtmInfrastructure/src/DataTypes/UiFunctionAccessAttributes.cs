/*
 * Bit flags for UI function access attributes that combine with OR; for example, LABEL_ID |
 * ENABLED_ID is 5.
 */
using System;

namespace Fdt.Dtm.Infrastructure.DataTypes
{
    [Flags]
    public enum UiFunctionAccessAttributes : int
    {
        LABEL_ID = 0x00000001,
        DESCRIPTION_ID = 0x00000002,
        ENABLED_ID = 0x00000004,
        HIDDEN_ID = 0x00000008,
        FUNCTION_ID_ID = 0x00000010,
    }
}
