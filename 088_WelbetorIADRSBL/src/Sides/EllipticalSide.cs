/*
 * Abstract base for elliptical end pieces, together with the extension methods that compute their
 * partial volumes. Subclasses supply the shape factor C and the Height. CalculateVolume picks the
 * top, bottom or horizontal formula from Orientation, and each formula clamps the fill height to
 * MaximizeDepth and scales the cube of twice Diameter by C.
 */
using System;
using System.Globalization;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.BL.Resources;

namespace Welbetor.IA.DRS.BL.Sides
{
    public abstract class EllipticalSide : BaseSide
    {
        public double WallThickness { get; set; }

        public abstract double C { get; }

        /// <summary>
        /// Top and Bottom have their own formulas, and every other orientation uses the horizontal
        /// one.
        /// </summary>
        public override double CalculateVolume(double height)
        {
            if (Orientation == SideOrientation.Top)
            {
                return this.CalculateTopVolume(height);
            }
            else if (Orientation == SideOrientation.Bottom)
            {
                return this.CalculateBottomVolume(height);
            }
            return this.CalculateHorizontalVolume(height);
        }

        /// <summary>
        /// A zero or negative WallThickness fails with a localized message; subclasses call this
        /// first and then add their own checks.
        /// </summary>
        public override bool CheckParameters(System.Globalization.CultureInfo cultureInfo, out string errorMessage)
        {
            errorMessage = null;
            if (this.WallThickness <= 0)
            {
                errorMessage = Strings.ErrorMsg_InvalidWallThickness;
                return false;
            }
            return true;
        }
    }

    public static class EllipticalSideCalculation
    {
        public static double CalculateTopVolume(this EllipticalSide side, double height)
        {
            if (height < 0)
            {
                throw new TankCalculationException() { Code = TankCalculationException.ErrorCode.OverRange };
            }
            // Clamping keeps the fraction h at or below 1 for vertical pieces, because there
            // MaximizeDepth is Height.
            height = height <= side.MaximizeDepth ? height : side.MaximizeDepth;
            var d = side.Diameter * 2;
            var h = height / side.Height;
            // At h = 1 this gives d³·C·π/12, the same full value as the bottom and horizontal
            // formulas; for example, Diameter 1 and C 0.5 give 8·0.5·π/12 ≈ 1.047.
            return d * d * d * side.C * Math.PI / 24 * (3 - h * h) * h;
        }

        public static double CalculateBottomVolume(this EllipticalSide side, double height)
        {
            if (height < 0)
            {
                throw new TankCalculationException() { Code = TankCalculationException.ErrorCode.OverRange };
            }
            height = height <= side.MaximizeDepth ? height : side.MaximizeDepth;
            var d = side.Diameter * 2;
            var h = height / side.Height;
            return d * d * d * side.C * Math.PI / 24 * (3 - h) * h * h;
        }

        public static double CalculateHorizontalVolume(this EllipticalSide side, double height)
        {
            if (height < 0)
            {
                throw new TankCalculationException() { Code = TankCalculationException.ErrorCode.OverRange };
            }
            height = height <= side.MaximizeDepth ? height : side.MaximizeDepth;
            var d = side.Diameter * 2;
            // Here the fraction is taken over d, which equals MaximizeDepth for horizontal pieces,
            // so a clamped height gives h = 1 and (3 − 2)·1 = 1.
            var h = height / d;
            return d * d * d * side.C * Math.PI / 12 * (3 - 2 * h) * h * h;
        }
    }
}
