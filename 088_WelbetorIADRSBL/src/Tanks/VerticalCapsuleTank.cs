/*
 * Computes liquid volume and pressure for an upright tank stacked as BottomSide, a cylinder of
 * Length, then TopSide. CalculateVolume finds the section that contains the liquid height, adds
 * the full Volume of the sections below it, and asks that section for its partial volume.
 * CheckParameters runs the base, side and cylinder checks in turn.
 */
using Welbetor.IA.DRS.BL.Sides;
using Welbetor.IA.DRS.BL.Resources;
using System.Globalization;

namespace Welbetor.IA.DRS.BL.Tanks
{
    public class VerticalCapsuleTank : BaseTank
    {
        /// <summary>
        /// 上半球面のside
        /// </summary>
        public BaseSide TopSide { get; set; }
        /// <summary>
        /// 下半球面のside
        /// </summary>
        public BaseSide BottomSide { get; set; }
        /// <summary>
        /// cylinderパート部分の長さ
        /// </summary>
        public double Length { get; set; }

        /// <summary>
        /// cylinder内径
        /// </summary>
        public double InnerDiameter { get; set; }

        /// <summary>
        /// 全長
        /// </summary>
        public override double Height
        {
            get
            {
                // TopSide and BottomSide must be set before Height or any calculation is used.
                return TopSide.Height + BottomSide.Height + Length;
            }
        }

        public override double CalculateVolume(double height)
        {
            if (height < 0 || height > Height)
            {
                throw new TankCalculationException { Code = TankCalculationException.ErrorCode.OverRange };
            }

            double result = 0;

            // E.g. with a bottom end of 1, Length 4 and a top end of 1: height 3 gives
            // BottomSide.Volume + cylinder(2), and height 5.5 adds cylinder(4) and TopSide at 0.5.
            if (height <= BottomSide.Height)
            {
                result = BottomSide.CalculateVolume(height);
            }
            else if (height <= BottomSide.Height + Length)
            {
                result = BottomSide.Volume + CalculateCylinderVolume(height - BottomSide.Height);
            }
            else
            {
                result = BottomSide.Volume + CalculateCylinderVolume(Length) + TopSide.CalculateVolume(height - BottomSide.Height - Length);
            }


            return result;
        }

        /// <summary>
        /// タンクを筒化したときの体積を計算する
        /// </summary>
        private double CalculateCylinderVolume(double height)
        {
            if (height < 0 || height > Length)
            {
                throw new TankCalculationException { Code = TankCalculationException.ErrorCode.OverRange };
            }

            // The cross-section squares InnerDiameter directly, so InnerDiameter 1 and height 2
            // give 2π ≈ 6.28.
            return System.Math.PI * InnerDiameter * InnerDiameter * height;
        }


        public override double CalculatePressure(double height)
        {
            if (height < ReferencePoint || height > Height)
            {
                throw new TankCalculationException { Code = TankCalculationException.ErrorCode.OverRange };
            }

            // Returns the liquid head above ReferencePoint; e.g. ReferencePoint 0.5 and height 2
            // give 1.5.
            return height - ReferencePoint;
        }

        public override bool CheckParameters(CultureInfo cultureInfo, out string errorMessage)
        {
            errorMessage = string.Empty;
            // && short-circuits, so checks after the first failure are skipped and that failure's
            // message stays in errorMessage.
            return base.CheckParameters(cultureInfo, out errorMessage)
                && TopSide.CheckParameters(cultureInfo, out errorMessage)
                && BottomSide.CheckParameters(cultureInfo, out errorMessage)
                && CheckCylinderParameters(ref errorMessage);
        }

        private bool CheckCylinderParameters(ref string errorMessage)
        {
            // A cylinder length of zero or less is rejected.
            if (Length <= 0)
            {
                errorMessage = Strings.ErrorMsg_InvalidLength;
                return false;
            }

            return true;
        }
    }
}
