/*
 * Holds shared numeric settings, file naming values, colour brushes and the 29 OctaveBandCF
 * values. The fields are static readonly rather than const, so other assemblies read them at run
 * time instead of copying them in at compile time.
 */
using System.Windows.Media;
using System.Collections.Generic;

namespace QualeNor.Common.WN100.Common
{
    public static class SettingsConst
    {
        public static readonly int AddExtendBandsSum = 5;
        public static readonly int BarWidth = 10;
        public static readonly int DataProduceInterval = 30;
        /// <summary>
        /// PackedDataParser reads this many band levels, one per OctaveBandCF field below.
        /// </summary>
        public static readonly int FrequencyBandsSum = 29;
        public static readonly int PointsSum = 30;
        /// <summary>
        /// Equals AutoRefreshInterval 60 times TimeUnitConvertCoef 1000.
        /// </summary>
        public static readonly int RefreshInterval = 60000;
        public static readonly int RetryTimes = 3;
        public static readonly int ScreenPointsCount = 30;
        public static readonly int TimeUnitConvertCoef = 1000;
        /// <summary>
        /// Its value 60 is one of the entries in AutoRefreshIntervalList.
        /// </summary>
        public static readonly int AutoRefreshInterval = 60;
        /// <summary>
        /// MeasuredDataCSVFile copies this into its FileExtention and appends it to generated file
        /// names.
        /// </summary>
        public static readonly string FileExtention = ".csv";
        /// <summary>
        /// MeasuredDataCSVFile creates this folder when it is missing and offers it as the default
        /// save location.
        /// </summary>
        public static readonly string DefaultDirctory = @"C:\FM\DTM\";
        /// <summary>
        /// readonly only fixes the reference; the list's contents can still be changed by any
        /// caller.
        /// </summary>
        public static readonly IList<int> AutoRefreshIntervalList = new List<int>() { 30, 60, 120 };
        /// <summary>
        /// Each brush is one shared instance, so changing its Color changes every element that uses
        /// it.
        /// </summary>
        public static readonly SolidColorBrush Blue = new SolidColorBrush(Color.FromRgb(0, 81, 252));
        public static readonly SolidColorBrush Black = new SolidColorBrush(Color.FromRgb(0, 0, 0));
        public static readonly SolidColorBrush Green = new SolidColorBrush(Color.FromRgb(124, 187, 0));
        public static readonly SolidColorBrush Red = new SolidColorBrush(Color.FromRgb(220, 80, 44));
        public static readonly SolidColorBrush StealBlue = new SolidColorBrush(Color.FromRgb(70, 130, 180));
        public static readonly SolidColorBrush TicksBlue = new SolidColorBrush(Color.FromRgb(190, 200, 210));
        /// <summary>
        /// One value per band in ascending order; CF02 is the only float, 31.5.
        /// </summary>
        public static readonly int OctaveBandCF01 = 25;
        public static readonly float OctaveBandCF02 = 31.5f;
        public static readonly int OctaveBandCF03 = 40;
        public static readonly int OctaveBandCF04 = 50;
        public static readonly int OctaveBandCF05 = 63;
        public static readonly int OctaveBandCF06 = 80;
        public static readonly int OctaveBandCF07 = 100;
        public static readonly int OctaveBandCF08 = 125;
        public static readonly int OctaveBandCF09 = 160;
        public static readonly int OctaveBandCF10 = 200;
        public static readonly int OctaveBandCF11 = 250;
        public static readonly int OctaveBandCF12 = 315;
        public static readonly int OctaveBandCF13 = 400;
        public static readonly int OctaveBandCF14 = 500;
        public static readonly int OctaveBandCF15 = 630;
        public static readonly int OctaveBandCF16 = 800;
        public static readonly int OctaveBandCF17 = 1000;
        public static readonly int OctaveBandCF18 = 1250;
        public static readonly int OctaveBandCF19 = 1600;
        public static readonly int OctaveBandCF20 = 2000;
        public static readonly int OctaveBandCF21 = 2500;
        public static readonly int OctaveBandCF22 = 3150;
        public static readonly int OctaveBandCF23 = 4000;
        public static readonly int OctaveBandCF24 = 5000;
        public static readonly int OctaveBandCF25 = 6300;
        public static readonly int OctaveBandCF26 = 8000;
        public static readonly int OctaveBandCF27 = 10000;
        public static readonly int OctaveBandCF28 = 12500;
        public static readonly int OctaveBandCF29 = 16000;
        /// <summary>
        /// Copied into MeasuredDataCSVFile.NumberPartWidth.
        /// </summary>
        public static readonly int NumberPartWidth = 6;
    }
}
