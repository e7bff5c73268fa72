/*
 * Maps a gauge value to a pointer angle on a circular arc. The value is clamped to
 * MinValue..MaxValue and placed linearly between ScaleStartAngle and ScaleStartAngle plus
 * ScaleSweepAngle. For example, with MinValue 0, MaxValue 100, start 135 and sweep 270, the value
 * 50 gives 135 + 50 × 2.7 = 270, and 150 clamps to 100, giving 405. Equal MinValue and MaxValue
 * yield NaN.
 */
namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    public class CircleGaugeScale : GaugeScale
    {
        private double _startAngle;
        private double _sweepAngle;

        #region Properties
        public double ScaleStartAngle
        {
            get
            {
                return this._startAngle;
            }
            set
            {
                this._startAngle = value;
            }
        }

        public double ScaleSweepAngle
        {
            get
            {
                return this._sweepAngle;
            }
            set
            {
                this._sweepAngle = value;
            }
        }
        #endregion Properties

        #region Public Methods
        public override double CalculateAngle(double value)
        {
            if (value < MinValue)
            {
                value = MinValue;
            }
            else if (value > MaxValue)
            {
                value = MaxValue;
            }

            double angle = (ScaleStartAngle + ((value - MinValue) * (ScaleSweepAngle / (MaxValue - MinValue))));
            return angle;
        }
        #endregion Public Methods
    }
}
