namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// ゲージのソースタイプを示す
    /// </summary>
    public enum GaugeSourceType
    {
        /// <summary>
        /// Same member names and order as the GaugeSourceType in the ViewModelTouch namespace, but
        /// a distinct type. Moving a value between them needs a numeric cast, which relies on the
        /// order staying identical. GaugeSourceItemType below is duplicated the same way.
        /// </summary>
        Circle,             //円型Gauge
        VerticalBar,        //Barは縦方向
        HorizontalBar,      //Barは横方向
    }

    /// <summary>
    /// ゲージのソースアイテムタイプを示す
    /// </summary>
    public enum GaugeSourceItemType
    {
        /// <summary>
        /// 無名Source
        /// </summary>
        Circle,

        /// <summary>
        /// ハイハイリミットを示すソース
        /// </summary>
        CricleLimitLine_HighHigh,

        /// <summary>
        /// ローローリミットを示すソース
        /// </summary>
        CricleLimitLine_LowLow,

        /// <summary>
        /// ハイリミットを示すソース
        /// </summary>
        CricleLimitLine_High,

        /// <summary>
        /// ローリミットを示すソース
        /// </summary>
        CricleLimitLine_Low,

        /// <summary>
        /// VarticalでVariable動的に使用する場合
        /// </summary>
        VerticalBar,

        /// <summary>
        /// Varticalでハイリミットを表示する場合
        /// </summary>
        VerticalBarLimitLine_High,

        /// <summary>
        /// Varticalでローリミットを表示する場合
        /// </summary>
        VerticalBarLimitLine_Low,

        /// <summary>
        /// Varticalでハイハイリミットを表示する場合
        /// </summary>
        VerticalBarLimitLine_HighHigh,

        /// <summary>
        /// Varticalでローローリミットを表示する場合
        /// </summary>
        VerticalBarLimitLine_LowLow,
    }
}
