using System;

namespace Welbetor.IA.DRS.Datatypes.DataTypes
{
    /// <summary>
    /// Side orientation (mask)
    /// </summary>
    [Flags]
    public enum SideOrientationMask
    {
        /// <summary>
        /// Top (0x11) and Bottom (0x12) both carry this bit, so ANDing a SideOrientation with it
        /// shows the side is vertical.
        /// </summary>
        Vertical = 0x10,
        /// <summary>
        /// Left (0x21) and Right (0x22) both carry this bit; no SideOrientation value sets both
        /// mask bits.
        /// </summary>
        Horizontal = 0x20
    }

    /// <summary>
    /// Side orientation
    /// </summary>
    [Flags]
    public enum SideOrientation : uint
    {
        /// <summary> On Top side </summary>
        Top = 0x11,
        /// <summary> On Bottom side </summary>
        Bottom = 0x12,
        /// <summary> On Left side </summary>
        Left = 0x21,
        /// <summary> On Right side </summary>
        Right = 0x22
    }
}
