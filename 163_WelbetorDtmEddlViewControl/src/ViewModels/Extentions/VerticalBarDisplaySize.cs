/*
 * Holds the lookup tables for vertical bar gauge geometry, keyed by EddlSize: the overall display
 * size, the major tick font size, and the major and minor tick sizes. Each getter indexes its
 * dictionary directly and throws KeyNotFoundException for a size that has no entry.
 */
using System.Collections.Generic;
using System.Windows;
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    public static class VerticalBarDisplaySize
    {
        /// <summary>
        /// The width stays 72 at every size, while the height grows by 25 per step from 155 at
        /// XX_SMALL to 305 at XX_LARGE.
        /// </summary>
        static Dictionary<EddlSize, Size> sizeList = new Dictionary<EddlSize, Size>()
        {
            {EddlSize.XX_SMALL, new Size(72, 155)},
            {EddlSize.X_SMALL, new Size(72, 180)},
            {EddlSize.SMALL, new Size(72, 205)},
            {EddlSize.MEDIUM, new Size(72, 230)},
            {EddlSize.LARGE, new Size(72, 255)},
            {EddlSize.X_LARGE, new Size(72, 280)},
            {EddlSize.XX_LARGE, new Size(72, 305)},
        };
        
        /// <summary>
        /// The font size is 8 for the two smallest sizes and rises by 2 per step to 16. X_LARGE and
        /// XX_LARGE both use 16, unlike the round gauge table, which reaches 18.
        /// </summary>
        static Dictionary<EddlSize, double> mayorTickFontSizeList = new Dictionary<EddlSize, double>()
        {
            {EddlSize.XX_SMALL, 8},
            {EddlSize.X_SMALL, 8},
            {EddlSize.SMALL, 10},
            {EddlSize.MEDIUM, 12},
            {EddlSize.LARGE, 14},
            {EddlSize.X_LARGE, 16},
            {EddlSize.XX_LARGE, 16},
        };
        
        /// <summary>
        /// The first dimension grows from 5 at XX_SMALL to 14 at XX_LARGE, while the second stays
        /// 1. These are the same values as the round gauge's major tick table.
        /// </summary>
        static Dictionary<EddlSize, Size> mayorTickSizeList = new Dictionary<EddlSize, Size>()
        {
            {EddlSize.XX_SMALL, new Size(5, 1)},
            {EddlSize.X_SMALL, new Size(6, 1)},
            {EddlSize.SMALL, new Size(7, 1)},
            {EddlSize.MEDIUM, new Size(8, 1)},
            {EddlSize.LARGE, new Size(10, 1)},
            {EddlSize.X_LARGE, new Size(12, 1)},
            {EddlSize.XX_LARGE, new Size(14, 1)},
        };
        
        /// <summary>
        /// Each minor entry's first dimension is half that of the major entry for the same size,
        /// for example 5 against 10 at LARGE.
        /// </summary>
        static Dictionary<EddlSize, Size> minorTickSizeList = new Dictionary<EddlSize, Size>()
        {
            {EddlSize.XX_SMALL, new Size(2.5, 1)},
            {EddlSize.X_SMALL, new Size(3, 1)},
            {EddlSize.SMALL, new Size(3.5, 1)},
            {EddlSize.MEDIUM, new Size(4, 1)},
            {EddlSize.LARGE, new Size(5, 1)},
            {EddlSize.X_LARGE, new Size(6, 1)},
            {EddlSize.XX_LARGE, new Size(7, 1)},
        };
        
        public static Size GetDisplaySize(EddlSize size)
        {
            return sizeList[size];
        }
        
        public static double GetMayorTickFontSize(EddlSize eddlSize)
        {
            return mayorTickFontSizeList[eddlSize];
        }

        public static Size GetMayorTickSize(EddlSize eddlSize)
        {
            return mayorTickSizeList[eddlSize];
        }

        public static Size GetMinorTickSize(EddlSize eddlSize)
        {
            return minorTickSizeList[eddlSize];
        }
    }
}
