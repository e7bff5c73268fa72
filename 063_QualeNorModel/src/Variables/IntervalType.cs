/*
 * Bit flags for which ends of a range are closed; OPEN means neither.
 */
using System;

namespace QualeNor.Model.Variables
{
    [Flags]
    public enum IntervalType : int
    {
        OPEN = 0x0,
        LEFT_CLOSED = 0x1,
        RIGHT_CLOSED = 0x2
    };
}
