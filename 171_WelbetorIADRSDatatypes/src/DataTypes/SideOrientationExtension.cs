namespace Welbetor.IA.DRS.Datatypes.DataTypes
{
    public static class SideOrientationExtension
    {
        public static bool IsVertical(this SideOrientation o)
        {
            // Left and Right carry the Vertical bit (16), so both give true here; None gives
            // false.
            return (o & SideOrientation.Vertical) != 0;
        }

        public static bool IsHorizontal(this SideOrientation o)
        {
            // Top and Bottom carry the Horizontal bit (32); the Vertical and Horizontal members
            // are themselves matched too.
            return (o & SideOrientation.Horizontal) != 0;
        }
    }
}
