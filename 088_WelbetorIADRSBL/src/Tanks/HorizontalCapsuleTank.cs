/*
 * Models a horizontal tank as a cylindrical middle section between two end pieces. The volume at a
 * level is the sum of each BaseSide's volume and the cylinder's circular-segment area times
 * Length. Validation runs the base checks first and then adds checks on Length and the end pieces'
 * heights.
 */
using System;
using Welbetor.IA.DRS.BL.Sides;
using Welbetor.IA.DRS.BL.Resources;
using System.Globalization;

namespace Welbetor.IA.DRS.BL.Tanks
{
    public class HorizontalCapsuleTank : BaseTank
    {
        #region Properties

        public BaseSide LeftSide { get; set; }
        public BaseSide RightSide { get; set; }
        public double Length { get; set; }
        public double InnerDiameter { get; set; }
        
        public override double Height
        {
            get 
            {
                return 2.0d * this.InnerDiameter;    
            }
        }

        #endregion

        public override double CalculateVolume(double height)
        {
            if ((height < 0.0d) || (height > this.Height))
            {
                throw new TankCalculationException() { Code = TankCalculationException.ErrorCode.OverRange };
            }

            // Each end piece computes its own share from the same level, according to the BaseSide
            // implementation that is assigned.
            double leftSideVolume = this.LeftSide.CalculateVolume(height);
            double rightSideVolume = this.RightSide.CalculateVolume(height);
            double cylinderVolume = this.CalculateCylinderVolume(height);

            return leftSideVolume + rightSideVolume + cylinderVolume;
        }

        public override double CalculatePressure(double height)
        {
            if ((height < ReferencePoint) || (height > this.Height))
            {
                throw new TankCalculationException() { Code = TankCalculationException.ErrorCode.OverRange };
            }

            // Returns the level difference above ReferencePoint; for example, height 3 with
            // ReferencePoint 1 gives 2. Levels below the reference throw instead of returning a
            // negative value.
            return height - ReferencePoint;
        }

        public override bool CheckParameters(CultureInfo cultureInfo, out string errorMessage)
        {
            errorMessage = string.Empty;
            
            // The base checks end in CheckCalculationResult, which already evaluates the LeftSide
            // and RightSide volumes. Those volumes are therefore computed before the side-specific
            // checks below.
            if (!base.CheckParameters(cultureInfo, out errorMessage))
            {
                return false;
            }
            
            if (this.Length <= 0.0d)
            {
                errorMessage = Strings.ErrorMsg_InvalidLength;
                return false;
            }

            // Each end piece's Height must be in (0, InnerDiameter].
            if ((LeftSide.Height <= 0.0d) || (LeftSide.Height > InnerDiameter))
            {
                errorMessage = Strings.ErrorMsg_InvalidLeftWidth;
                return false;
            }

            if ((RightSide.Height <= 0.0d) || (RightSide.Height > InnerDiameter))
            {
                errorMessage = Strings.ErrorMsg_InvalidRightWidth;
                return false;
            }

            return true;
        }

        private double CalculateCylinderVolume(double height)
        {
            if ((height < 0.0d) || (height > this.Height))
            {
                throw new TankCalculationException() { Code = TankCalculationException.ErrorCode.OverRange };
            }

            double r = InnerDiameter;
            double h = height;

            // Circular-segment area for fill level h, with r = InnerDiameter, multiplied by
            // Length. h = 0 gives 0, h = r gives πr²/2 and h = 2r gives πr², each times Length.
            return (r * r * (Math.PI / 2 - Math.Asin(1 - h / r)) - (r - h) * Math.Sqrt(h * (2 * r - h))) * this.Length;
        }

    }
}
