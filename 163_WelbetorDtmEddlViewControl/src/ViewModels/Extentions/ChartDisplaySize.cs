/*
 * Gives the fixed display settings used to draw charts. Chart width and height come from a lookup
 * by EddlSize, and axis font sizes, tick lengths, the tick baseline thickness and the tick pen
 * come from methods that take no arguments. All of it is static, so every chart of the same size
 * gets the same values.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    public static class ChartDisplaySize
    {
        /// <summary>
        /// Width grows by 75 and height by 25 per size step, from 400x250 at XX_SMALL to 850x400 at
        /// XX_LARGE.
        /// </summary>
        static Dictionary<EddlSize, Size> sizeList = new Dictionary<EddlSize, Size>()
        {
            {EddlSize.XX_SMALL, new Size(400, 250)},
            {EddlSize.X_SMALL, new Size(475, 275)},
            {EddlSize.SMALL, new Size(550, 300)},
            {EddlSize.MEDIUM, new Size(625, 325)},
            {EddlSize.LARGE, new Size(700, 350)},
            {EddlSize.X_LARGE, new Size(775, 375)},
            {EddlSize.XX_LARGE, new Size(850, 400)},
        };
        
        public static Size GetDisplaySize(EddlSize size)
        {
            // An EddlSize value with no entry in the table makes the dictionary indexer throw
            // KeyNotFoundException.
            return sizeList[size];
        }
        
        public static double GetDisplayYAxisTitleFontSize()
        {
            return 12;
        }
        
        public static double GetDisplayYAxisTickLabelFontSize()
        {
            return 12;
        }
        
        public static double GetDisplayXAxisTitleFontSize()
        {
            return 12;
        }
        
        public static double GetDisplayXAxisTickLabelFontSize()
        {
            return 12;
        }
        
        public static double GetYAxisMayorTickLength()
        {
            return 10;
        }
        
        public static double GetXAxisMayorTickLength()
        {
            return 10;
        }
        
        public static Pen GetTickPen()
        {
            // A new gray Pen one unit thick is built on every call, so no two callers share one
            // Pen instance.
            return new Pen(Brushes.Gray, 1);
        }
        
        public static double GetTickBaseLineThickness()
        {
            return 5;
        }
    }
}
