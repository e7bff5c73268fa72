/*
 * Attaches RGB values to DisplayColors members, reads them back through reflection, and hands out
 * chart colours in a fixed rotation.
 */
using System;
using System.Windows.Media;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    public class DisplayColorsAttribute : Attribute
    {
        public Color Color { get; set; }

        public uint ColorCode { get; set; }

        public DisplayColorsAttribute(byte r, byte g, byte b)
        {
            Color = Color.FromRgb(r, g, b);
            // Packs the bytes as 0xRRGGBB: Red's 220, 80, 44 give 220×65536 + 80×256 + 44 =
            // 0xDC502C.
            ColorCode = (uint)(r << 16) + (uint)(g << 8) + b;
        }
    }

    public static class DisplayColorsAttributeExtention
    {
        /// <summary>
        /// Looks up the enum field by its name, so the value must be a defined member; a member
        /// without the attribute falls back to black.
        /// </summary>
        public static Color GetColor(this DisplayColors color)
        {
            System.Reflection.FieldInfo fieldInfo = color.GetType().GetField(color.ToString());

            DisplayColorsAttribute[] objs =
                (DisplayColorsAttribute[])fieldInfo.GetCustomAttributes(
                typeof(DisplayColorsAttribute), false);

            if (objs != null && objs.Length > 0)
                return objs[0].Color;
            return Colors.Black;

        }

        /// <summary>
        /// Same lookup as GetColor; a member without the attribute yields 0.
        /// </summary>
        public static uint GetColorRGBCode(this DisplayColors color)
        {
            System.Reflection.FieldInfo fieldInfo = color.GetType().GetField(color.ToString());

            DisplayColorsAttribute[] objs =
                (DisplayColorsAttribute[])fieldInfo.GetCustomAttributes(
                typeof(DisplayColorsAttribute), false);

            if (objs != null && objs.Length > 0)
                return objs[0].ColorCode;
            return 0x000000;
        }
    }

    #region "Display Color Table"

    /// <summary>
    /// Each instance keeps its own position in the rotation.
    /// </summary>
    public class PriorityDisplayColors
    {
        private int colorIndex;

        public void Reset()
        {
            colorIndex = 0;
        }

        /// <summary>
        /// Returns the seven colours other than Black and White in turn, wrapping from Beige back
        /// to Red; Reset restarts at Red.
        /// </summary>
        public DisplayColors GetPriorityColor()
        {
            DisplayColors[] colors = new DisplayColors[]  
            {
                DisplayColors.Red,
                DisplayColors.Orange ,
                DisplayColors.YellowGreen ,
                DisplayColors.Cyan ,
                DisplayColors.StealBlue,
                DisplayColors.Magenta ,
                DisplayColors.Beige ,
            };
            if (colorIndex >= colors.Length)
            {
                colorIndex = 0;
            }
            return colors[colorIndex++];
        }
    }

    #endregion
}
