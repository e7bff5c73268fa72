using System;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// スケールを扱う基本クラス。
    /// </summary>
    public abstract class GaugeScale
    {
        /// <summary>
        /// 範囲内の最小値。
        /// </summary>
        public double MinValue
        {
            get;
            // Changing MinValue or MaxValue notifies no one on its own.
            set;
        }

        /// <summary>
        /// 範囲内の最大値。
        /// </summary>
        public double MaxValue
        {
            get;
            set;
        }

        /// <summary>
        /// 角度を算出する。
        /// </summary>
        /// <param name="value">値。</param>
        /// <returns>角度。</returns>
        public abstract double CalculateAngle(double value);

        /// <summary>
        /// スケール値が変更したことを通知するイベント。
        /// </summary>
        public EventHandler<EventArgs> ScaleChanged = null;

        /// <summary>
        /// スケール値が変更したことを通知する。
        /// </summary>
        public void RaiseScaleChanged()
        {
            // ScaleChanged is a public delegate field. It is null when nobody has subscribed, and
            // handlers run only when RaiseScaleChanged is called.
            if (this.ScaleChanged != null)
            {
                ScaleChanged(this, new EventArgs());
            }
        }
    }
}
