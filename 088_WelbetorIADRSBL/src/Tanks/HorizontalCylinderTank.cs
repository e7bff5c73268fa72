/*
 * Horizontal cylinder whose volume at a level is the circular-segment cross-section r²(π/2 −
 * asin(1 − h/r)) − (r − h)√(h(2r − h)), with r = InnerDiameter and no length factor. Its pressure
 * is the level difference above ReferencePoint.
 */
using System;

namespace Welbetor.IA.DRS.BL.Tanks
{
    public class HorizontalCylinderTank : BaseTank
    {
        #region Properties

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

            double r = this.InnerDiameter;
            double h = height;
            // Grows from 0 at h = 0 to πr²/2 at h = r and πr² at h = 2r, which equals Height.
            return r * r * (Math.PI / 2 - Math.Asin(1 - h / r)) - (r - h) * Math.Sqrt(h * (2 * r - h));
        }

        public override double CalculatePressure(double height)
        {
            if ((height < ReferencePoint) || (height > this.Height))
            {
                throw new TankCalculationException() { Code = TankCalculationException.ErrorCode.OverRange };
            }

            return height - ReferencePoint;
        }

    }
}
