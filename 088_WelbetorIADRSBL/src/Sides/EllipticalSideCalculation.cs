/*
 * Volume formulas for an elliptical tank end, each using D = 2·Diameter and the factor C; negative
 * heights throw OverRange and heights above MaximizeDepth are clamped.
 */
using System;

namespace Welbetor.IA.DRS.BL.Sides
{
    public static class EllipticalSideCalculation
    {
        public static double CalculateTopVolume(this EllipticalSide side, double height)
        {
            if (height < 0)
            {
                throw new TankCalculationException { Code = TankCalculationException.ErrorCode.OverRange };
            }

            height = height <= side.MaximizeDepth ? height : side.MaximizeDepth;

            var D = side.Diameter * 2;
            var a = height / side.Height;
            // With a = height/Height, a full end (a = 1) gives D³·C·π/12; Top grows linearly near
            // a = 0, while Bottom below grows with a².
            return D * D * D * side.C * Math.PI / 24 * (3 - a * a) * a;
        }

        public static double CalculateBottomVolume(this EllipticalSide side, double height)
        {
            if (height < 0)
            {
                throw new TankCalculationException { Code = TankCalculationException.ErrorCode.OverRange };
            }

            height = height <= side.MaximizeDepth ? height : side.MaximizeDepth;

            var D = side.Diameter * 2;
            var a = height / side.Height;
            return D * D * D * side.C * Math.PI / 24 * (3 - a) * a * a;
        }

        public static double CalculateHorizontalVolume(this EllipticalSide side, double height)
        {
            if (height < 0)
            {
                throw new TankCalculationException { Code = TankCalculationException.ErrorCode.OverRange };
            }

            height = height <= side.MaximizeDepth ? height : side.MaximizeDepth;

            var D = side.Diameter * 2;
            var a = height / D;
            // Here a = height/D; a = 0.5 gives (2)(0.25)·D³Cπ/12 = D³Cπ/24, which is half the a =
            // 1 value.
            return D * D * D * side.C * Math.PI / 12 * (3 - 2 * a) * a * a;
        }
    }
}
