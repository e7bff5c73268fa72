namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// 横バー表示を想定したスケール計算クラス
    /// </summary>
    public class HorizontalBarGaugeScale : GaugeScale
    {
        /// <summary>
        /// Bar の高さ
        /// </summary>
        /// <remarks>
        /// 角度の扱いだと分かり難いのでここでは高さで扱う
        /// WPF では画面左上が起点の、左から右への横バー表示が基本になる
        /// </remarks>
        public double BarHeight { get; set; }

        /// <summary>
        /// 指定された値に対するBarの高さを算出する
        /// </summary>
        /// <param name="value">角度を求めたい BarGauge の値</param>
        /// <returns>Barの高さ</returns>
        public override double CalculateAngle(double value)
        {
            // Values outside the range are clamped, so the width always lies between 0 and
            // BarHeight.
            if (value < this.MinValue)
            {
                value = this.MinValue;
            }
            else if (value > this.MaxValue)
            {
                value = this.MaxValue;
            }
            // Linear map: with Min 0, Max 50 and BarHeight 200, a value of 25 gives 25 × (200 /
            // 50) = 100. Equal Min and Max divide by zero.
            return (value - this.MinValue) * (this.BarHeight / (this.MaxValue - this.MinValue));
        }
    }
}
