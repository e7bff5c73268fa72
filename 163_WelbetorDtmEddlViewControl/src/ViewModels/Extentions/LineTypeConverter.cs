/*
 * Maps a numeric line type to a WPF dash style and a pen width factor, and hands out data line
 * types in a repeating cycle of ten. Convert treats 0 to 4 as fixed codes and decodes every other
 * value by a remainder. DATALineTypes steps from LineType.DATAn through DATAn + 9 and then wraps.
 */
using System;
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    public class LineTypeConverter
    {
        /// <summary>
        /// Codes 0 to 4 keep the Solid style, only set the width factor, and return early. Any
        /// other value is reduced to (lineType - 16) % 10: remainders 0 to 4 choose Solid, Dash,
        /// Dot, DashDot or DashDotDot with factor 1, and 5 to 9 choose the same styles with factor
        /// 2. Example: 23 gives 7, a Dot style at factor 2.
        /// </summary>
        public static void Convert(ulong lineType, out System.Windows.Media.DashStyle dashStyle, out int iPenWidthFactor)
        {
            const int SOLID = 0;
            const int DASH = 1;
            const int DOT = 2;
            const int DASH_DOT = 3;
            const int DASH_DOT_DOT = 4;

            dashStyle = System.Windows.Media.DashStyles.Solid;
            iPenWidthFactor = 1;
            bool isNormal = true;
            switch (lineType)
            {
                case SOLID:
                    iPenWidthFactor = 5;
                    break;
                case DASH:
                    iPenWidthFactor = 7;
                    break;
                case DOT:
                    iPenWidthFactor = 8;
                    break;
                case DASH_DOT:
                    iPenWidthFactor = 10;
                    break;
                // Code 4 keeps both defaults: Solid and factor 1.
                case DASH_DOT_DOT:
                    break;
                default:
                    isNormal = false;
                    break;
            }

            if (isNormal)
            {
                return;
            }

            ulong type = (lineType - 16) % 10;
            switch (type)
            {
                case 0:
                    dashStyle = System.Windows.Media.DashStyles.Solid; // 線
                    break;

                case 1:
                    dashStyle = System.Windows.Media.DashStyles.Dash; // 点線
                    break;
                case 2:
                    dashStyle = System.Windows.Media.DashStyles.Dot; // 破線
                    break;
                case 3:
                    dashStyle = System.Windows.Media.DashStyles.DashDot; // 一点鎖線
                    break;
                case 4:
                    dashStyle = System.Windows.Media.DashStyles.DashDotDot; // 二点鎖線
                    break;

                case 5:
                    iPenWidthFactor = 2; // 2倍角 線
                    dashStyle = System.Windows.Media.DashStyles.Solid;
                    break;
                case 6:
                    iPenWidthFactor = 2; // 2倍角 点線
                    dashStyle = System.Windows.Media.DashStyles.Dash;
                    break;
                case 7:
                    iPenWidthFactor = 2; // 2倍角 破線
                    dashStyle = System.Windows.Media.DashStyles.Dot;
                    break;
                case 8:
                    iPenWidthFactor = 2; // 2倍角 線一点
                    dashStyle = System.Windows.Media.DashStyles.DashDot;
                    break;
                case 9:
                    iPenWidthFactor = 2; // 2倍角 二点
                    dashStyle = System.Windows.Media.DashStyles.DashDotDot;
                    break;
            }
        }

    }


    /// <summary>
    /// Hands out ten consecutive line types starting at LineType.DATAn, one per call, then starts
    /// again.
    /// </summary>
    public class DATALineTypes
    {
        private readonly ulong minLineType = (ulong)LineType.DATAn;
        private readonly ulong maxLineType = (ulong)LineType.DATAn + 9;

        /// <summary>
        /// Starts one below the range, so the first call falls into the else branch and returns
        /// DATAn.
        /// </summary>
        ulong currentLineType = (ulong)LineType.DATAn - 1;
        public void Reset()
        {
            // Restarts the cycle, so the next call returns DATAn again.
            currentLineType = (ulong)LineType.DATAn - 1;
        }

        public ulong GetLineType()
        {
            // The sequence runs DATAn, DATAn + 1, up to DATAn + 9, then DATAn again. Once the
            // current value reaches DATAn + 9 the range test fails and the value wraps.
            if (currentLineType >= minLineType && currentLineType < maxLineType)
            {
                currentLineType++;
            }
            else
            {
                currentLineType = minLineType;
            }

            return currentLineType;
        }
    }
}
