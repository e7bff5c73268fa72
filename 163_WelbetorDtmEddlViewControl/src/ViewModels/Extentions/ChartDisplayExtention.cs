namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    using System.Windows.Media;
    using Welbetor.Dds.Hart;

    /// <summary> 
    /// Provides an Converter for Chart dispaly Extentions.
    /// </summary> 
    public static class ChartDisplayExtention
    {
        /// <summary>
        /// Converts the display size uint type to eddl display size.
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public static EddlSize ConvertToEddlSize(this uint size)
        {
            var ssize = (DisplaySizeType)(int)size;
            EddlSize Esize = EddlSize.MEDIUM;
            switch (ssize)
            {
                case DisplaySizeType.XX_SMALL:
                    Esize = EddlSize.XX_SMALL;
                    break;
                case DisplaySizeType.X_SMALL:
                    Esize = EddlSize.X_SMALL;
                    break;
                case DisplaySizeType.SMALL:
                    Esize = EddlSize.SMALL;
                    break;
                case DisplaySizeType.MEDIUM:
                    Esize = EddlSize.MEDIUM;
                    break;
                case DisplaySizeType.LARGE:
                    Esize = EddlSize.LARGE;
                    break;
                case DisplaySizeType.X_LARGE:
                    Esize = EddlSize.X_LARGE;
                    break;
                case DisplaySizeType.XX_LARGE:
                    Esize = EddlSize.XX_LARGE;
                    break;
            }
            return Esize;
        }

        /// <summary>
        /// Convert to RGB color from uint to EDDL color
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        /// <remarks>
        /// hartmalfunc.h <br/>
        /// #define HART_RGB(r,g,b) (((unsigned long)b) | (((unsigned long)g) << 8) | (((unsigned long)r) << 16))
        /// </remarks>
        public static Color ConvertToDisplayColor(this uint value)
        {
            byte r = (byte)((value & 0x00FF0000) >> 16);
            byte g = (byte)((value & 0x0000FF00) >> 8);
            byte b = (byte)((value & 0x000000FF));

            return Color.FromRgb(r, g, b);
        }
    }
}
