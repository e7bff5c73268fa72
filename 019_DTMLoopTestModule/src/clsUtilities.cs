/*
 * Converts between loop current in mA and percent of range by a linear map, in decimal and float
 * overloads.
 */
namespace DTMLoopTestModule
{
    public class clsUtilities
    {
        public const float VZERO = 0.000008f;
        private clsUtilities()
        {
        }

        /// <summary>
        /// 3.2 mA gives -5%, 4 mA gives 0%, 20 mA gives 100% and 21.6 mA gives 110%; PercentTomA
        /// inverts it.
        /// </summary>
        public static decimal mAToPercent(decimal val)
        { return (decimal)(((double)(val) - 3.200) * 115.0 / 18.400 - 5.0); }

        public static decimal PercentTomA(decimal val)
        { return (decimal)(((double)(val) + 5.0) * 18.400 / 115.0 + 3.200); }

        public static float mAToPercent(float val)
        { return (float)(( val - 3.200 ) * 115.0 / 18.400 - 5.0); }

        public static float PercentTomA(float val)
        { return (float)(( val + 5.0 ) * 18.400 / 115.0 + 3.200); }
    }
}
