/*
 * Holds the lookup tables for round-gauge geometry, keyed by EddlSize: radius, major tick font
 * size, and major and minor tick sizes. The circle gauge item uses the radius to set its pointer
 * length. Each getter indexes its dictionary directly and throws KeyNotFoundException for a size
 * that has no entry.
 */
using System.Collections.Generic;
using System.Windows;
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    public static class GaugeDisplaySize
    {
        /// <summary>
        /// The radius grows by 15 per size step, from 45 at XX_SMALL to 135 at XX_LARGE.
        /// </summary>
        static Dictionary<EddlSize, double> radiusList = new Dictionary<EddlSize, double>()
        {
            {EddlSize.XX_SMALL, 45},
            {EddlSize.X_SMALL, 60},
            {EddlSize.SMALL, 75},
            {EddlSize.MEDIUM, 90},
            {EddlSize.LARGE, 105},
            {EddlSize.X_LARGE, 120},
            {EddlSize.XX_LARGE, 135},
        };
        
        /// <summary>
        /// The font size stays at 8 for the two smallest sizes, then rises by 2 per step up to 18
        /// at XX_LARGE.
        /// </summary>
        static Dictionary<EddlSize, double> mayorTickFontSizeList = new Dictionary<EddlSize, double>()
        {
            {EddlSize.XX_SMALL, 8},
            {EddlSize.X_SMALL, 8},
            {EddlSize.SMALL, 10},
            {EddlSize.MEDIUM, 12},
            {EddlSize.LARGE, 14},
            {EddlSize.X_LARGE, 16},
            {EddlSize.XX_LARGE, 18},
        };
        
        /// <summary>
        /// The first dimension grows from 5 at XX_SMALL to 14 at XX_LARGE, while the second stays 1
        /// at every size.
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
        /// for example 4 against 8 at MEDIUM. The second dimension stays 1.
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
        
        public static double GetRadius(EddlSize size)
        {
            return radiusList[size];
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
