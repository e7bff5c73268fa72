/*
 * Delegates a dome-shaped tank end's volume up to a liquid height to DomeSideCalculation according
 * to Orientation, and requires Height to lie in (0, Diameter].
 */
using System.Globalization;
using Welbetor.IA.DRS.BL.Resources;
using Welbetor.IA.DRS.Datatypes.DataTypes;

namespace Welbetor.IA.DRS.BL.Sides
{
    public class DomeSide : BaseSide
    {
        /// <summary>
        /// ドームサイドの一番大きい内径を計算する
        /// </summary>
        public double InsideDiameter
        {
            get
            {
                // Treats Diameter as the dome's base radius and Height as its rise, which gives
                // the radius of the sphere the dome is cut from; e.g. Diameter 3 and Height 1 give
                // (9+1)/1/2 = 5.
                double r = Diameter;
                double h = Height;
                return (r * r + h * h) / h / 2;
            }
        }

        /// <summary>
        /// ドームサイドの体積を計算する
        /// </summary>
        public override double CalculateVolume(double height)
        {
            if (Orientation == SideOrientation.Top)
            {
                return DomeSideCalculation.CalculateTopVolume(this, height);
            }
            else if (Orientation == SideOrientation.Bottom)
            {
                return DomeSideCalculation.CalculateBottomVolume(this, height);
            }
            else
            {
                // Any orientation other than Top or Bottom uses the horizontal formula.
                return DomeSideCalculation.CalculateHorizontalVolume(this, height);
            }
        }

        public override bool CheckParameters(CultureInfo cultureInfo, out string errorMessage)
        {
            errorMessage = null;
            if (Height <= 0 || Height > Diameter)
            {
                errorMessage = string.Format(Strings.ErrorMsg_InvalidDomeHeight, HeightLabel);
                return false;
            }
            return true;
        }
    }
}
