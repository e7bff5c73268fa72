/*
 * Abstract base for torispherical end pieces, together with extension methods that use the same
 * three formula shapes as the elliptical pieces. Subclasses provide C and Height. CalculateVolume
 * chooses the top, bottom or horizontal formula by Orientation, and every formula rejects negative
 * heights with OverRange and caps larger heights at MaximizeDepth.
 */
using System;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.BL.Resources;
using System.Globalization;

namespace Welbetor.IA.DRS.BL.Sides
{
    public abstract class TorisphericalSide : BaseSide
    {
        public double WallThickness { get; set; }

        public abstract double C { get; }

        /// <summary>
        /// Any orientation other than Top or Bottom falls through to the horizontal formula.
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
        /// A zero or negative WallThickness is rejected; this value enters the C ratio of every
        /// subclass, and ASMETorisphericalSide calls this check before its own.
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

    public static class TorisphericalSideCalculation
    {
        public static double CalculateTopVolume(this TorisphericalSide side, double height)
        {
            if (height < 0)
            {
                throw new TankCalculationException() { Code = TankCalculationException.ErrorCode.OverRange };
            }
            height = height <= side.MaximizeDepth ? height : side.MaximizeDepth;
            var d = side.Diameter * 2;
            var h = height / side.Height;
            // With Diameter 1 and a DIN28011 C of about 0.378, the full value at h = 1 is
            // 8·0.378·π/12 ≈ 0.79.
            return d * d * d * side.C * Math.PI / 24 * (3 - h * h) * h;
        }

        public static double CalculateBottomVolume(this TorisphericalSide side, double height)
        {
            if (height < 0)
            {
                throw new TankCalculationException() { Code = TankCalculationException.ErrorCode.OverRange };
            }
            height = height <= side.MaximizeDepth ? height : side.MaximizeDepth;
            var d = side.Diameter * 2;
            var h = height / side.Height;
            // (3 − h)·h² rises slowly at first: at h = 0.5 it gives 0.625 of its maximum of 2.
            return d * d * d * side.C * Math.PI / 24 * (3 - h) * h * h;
        }

        public static double CalculateHorizontalVolume(this TorisphericalSide side, double height)
        {
            if (height < 0)
            {
                throw new TankCalculationException() { Code = TankCalculationException.ErrorCode.OverRange };
            }
            height = height <= side.MaximizeDepth ? height : side.MaximizeDepth;
            var d = side.Diameter * 2;
            // Horizontal pieces take the fraction over d rather than Height, so their Height value
            // does not enter this result.
            var h = height / d;
            return d * d * d * side.C * Math.PI / 12 * (3 - 2 * h) * h * h;
        }
    }
}
