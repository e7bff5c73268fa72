/*
 * Maps a value onto a bar height between 0 and BarHeight, linear over the range MinValue to
 * MaxValue.
 */
namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// 棒ゲージのスケールを扱うクラス。
    /// </summary>
    public class BarGaugeScale : GaugeScale
    {
        /// <summary>
        /// 棒全体の高さ。
        /// </summary>
        public double BarHeight
        {
            get;
            set;
        }

        /// <summary>
        /// 角度を算出する。
        /// </summary>
        /// <param name="value">値。</param>
        /// <returns>角度。</returns>
        public override double CalculateAngle(double value)
        {
            // 範囲外の値はスケールの最大最小値に補正する。
            if (value < MinValue)
            {
                value = MinValue;
            }
            else if (value > MaxValue)
            {
                value = MaxValue;
            }

            // Clamped value minus MinValue, scaled by BarHeight per unit: on 0 to 100 with
            // BarHeight 200, 25 gives 50, and 150 clamps to 100, giving 200.
            return ((value - MinValue) * (BarHeight / (MaxValue - MinValue)));
        }
    }
}
