/*
 * Conical end piece for vertical tanks. Fill volume comes from cone formulas in which the
 * cross-section width grows linearly from the apex. Bottom pieces fill upward from the apex, while
 * top pieces take the whole cone minus the tip that is still empty.
 */
using System;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.BL.Resources;

namespace Welbetor.IA.DRS.BL.Sides
{
    public class ConicalSide : BaseSide
    {
        protected double CalculateInnerDiameter(double h)
        {
            return (h * Diameter / Height);
        }

        public override double CalculateVolume(double height)
        {
            // A horizontal orientation has no cone formula, so it throws InvalidParameter instead
            // of returning a volume.
            if (Orientation.IsHorizontal())
            {
                throw new TankCalculationException() { Code = TankCalculationException.ErrorCode.InvalidParameter};
            }

            if (Orientation == SideOrientation.Top)
            {
                return this.CalculateTopVolume(height);
            }
            return this.CalculateBottomVolume(height);
        }

        public override bool CheckParameters(System.Globalization.CultureInfo cultureInfo, out string errorMessage)
        {
            errorMessage = null;
            return true;
        }
    }

    public static class ConicalSideCalculation
    {
        public static double CalculateConicalVolume(double r, double h)
        {
            return Math.PI * r * r * h / 3.0;
        }

        /// <summary>
        /// The width scales linearly from the apex; for example, Diameter 2, Height 1 and h 0.25
        /// give 0.5.
        /// </summary>
        public static double CalculateInnerDiameter(this ConicalSide side, double h)
        {
            return h * side.Diameter / side.Height;
        }

        public static double CalculateTopVolume(this ConicalSide side, double height)
        {
            // A negative height throws OverRange, and a height beyond MaximizeDepth is clamped, so
            // an overfilled query returns the value at full depth.
            if (height < 0)
            {
                throw new TankCalculationException() { Code = TankCalculationException.ErrorCode.OverRange };
            }
            height = height <= side.MaximizeDepth ? height : side.MaximizeDepth;
            // h is the height of the empty tip above the fill level; for example, Height 1 and a
            // fill of 0.25 leave a tip 0.75 high.
            var h = side.Height - height;
            var d = side.CalculateInnerDiameter(h);
            return CalculateConicalVolume(side.Diameter, side.Height) - CalculateConicalVolume(d, h);
        }

        public static double CalculateBottomVolume(this ConicalSide side, double height)
        {
            if (height < 0)
            {
                throw new TankCalculationException() { Code = TankCalculationException.ErrorCode.OverRange };
            }
            height = height <= side.MaximizeDepth ? height : side.MaximizeDepth;
            var d = side.CalculateInnerDiameter(height);
            return CalculateConicalVolume(d, height);
        }
    }
}
