namespace Welbetor.IA.DRS.Datatypes.DataTypes
{
    public static class SideOrientationExtension
    {
        public static bool IsVertical(this SideOrientation o)
        {
            // Top and Bottom carry the Vertical mask bit (0x10), so both give true here.
            return ((uint)o & (uint)SideOrientationMask.Vertical) != 0;
        }

        public static bool IsHorizontal(this SideOrientation o)
        {
            // Left and Right carry the Horizontal mask bit (0x20).
            return ((uint)o & (uint)SideOrientationMask.Horizontal) != 0;
        }
    }
}
