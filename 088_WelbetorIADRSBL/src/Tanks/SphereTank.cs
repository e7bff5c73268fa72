/*
 * Sphere tank whose volume at a level is the filled cap of a sphere of radius InnerDiameter. Its
 * pressure is the level difference above ReferencePoint.
 */
using System;

namespace Welbetor.IA.DRS.BL.Tanks
{
    public class SphereTank : BaseTank
    {
        #region Properties

        public double InnerDiameter { get; set; }
        public override double Height
        {
            get 
            {
                return 2.0 * this.InnerDiameter;
            }
        }

        #endregion

        public override double CalculateVolume(double height)
        {
            if ((height < 0.0d) || (height > this.Height))
            {
                throw new TankCalculationException() { Code = TankCalculationException.ErrorCode.OverRange };
            }

            double r = InnerDiameter;
            double h = height;

            // Whole-sphere volume minus the empty cap above the liquid, π(4r³ − (2r − h)²(r +
            // h))/3. h = 0 gives 0 and h = 2r gives 4πr³/3.
            return Math.PI * (4 * r * r * r - (2 * r - h) * (2 * r - h) * (r + h)) / 3;
        }

        public override double CalculatePressure(double height)
        {
            // 2.0 * InnerDiameter is the same bound as Height.
            if ((height < ReferencePoint) || ( height > (2.0 * InnerDiameter)))
            {
                throw new TankCalculationException() { Code = TankCalculationException.ErrorCode.OverRange };
            }

            return height - ReferencePoint;
        }


    }
}
