/*
 * Volume formulas for a dome end, built on the spherical cap volume with the sphere radius taken
 * from InsideDiameter; negative heights throw OverRange and heights above MaximizeDepth are
 * clamped.
 */
using System;

namespace Welbetor.IA.DRS.BL.Sides
{
    public static class DomeSideCalculation
    {
        /// <summary>
        /// ドームサイドの体積を計算するメソッド
        /// </summary>
        /// <param name="r">半球面の半径</param>
        /// <param name="h">球面の弧の高さ</param>
        public static double CalculateDomeVolume(double r, double h)
        {
            // Gives the volume of a spherical cap of height h on a sphere of radius r; e.g. r 5
            // and h 1 give π·(5 − 1/3) ≈ 14.66.
            return System.Math.PI * h * h * (r - h / 3);
        }

        /// <summary>
        /// ドームサイドを水平にしたときの体積を計算するメソッド
        /// </summary>
        public static double CalculateHorizontalVolume(this DomeSide side, double height)
        {
            if (height < 0)
            {
                throw new TankCalculationException { Code = TankCalculationException.ErrorCode.OverRange };
            }

            height = height <= side.MaximizeDepth ? height : side.MaximizeDepth;

            double D = side.Diameter; //内径
            double h = height;  //油面高さh
            // Scales the full dome volume V by a factor of h; at h = D the factor is 3/4 · 2/3,
            // giving V/2.
            return (3 * CalculateDomeVolume(side.InsideDiameter, side.Height) * h * h) / D / D * (1 - h / D / 3) / 4;
        }


        public static double CalculateTopVolume(this DomeSide side, double height)
        {
            if (height < 0)
            {
                throw new TankCalculationException { Code = TankCalculationException.ErrorCode.OverRange };
            }

            height = height <= side.MaximizeDepth ? height : side.MaximizeDepth;

            double R = side.InsideDiameter;
            // The dome fills from its base, so the result is the whole cap minus the empty cap of
            // height Height − height above the surface; height 0 gives 0.
            return CalculateDomeVolume(R, side.Height) - CalculateDomeVolume(R, side.Height - height);
        }

        public static double CalculateBottomVolume(this DomeSide side, double height)
        {
            if (height < 0)
            {
                throw new TankCalculationException { Code = TankCalculationException.ErrorCode.OverRange };
            }

            height = height <= side.MaximizeDepth ? height : side.MaximizeDepth;
            double R = side.InsideDiameter;
            return CalculateDomeVolume(R, height);
        }
    }
}
