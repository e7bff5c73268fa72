namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// ゲージのソースタイプを示す
    /// </summary>
    public enum GaugeSourceType
    {
        /// <summary>
        /// Mirrors the GaugeSourceType in Welbetor.Dtm.EddlViewControl, so the member order must
        /// stay aligned.
        /// </summary>
        Circle,             //円型Gauge
        VerticalBar,        //Barは縦方向
        HorizontalBar,      //Barは横方向
    }
}
