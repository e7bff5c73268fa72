namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// 値を表示用の文字列に変換するフォーマット。
    /// ゲージポインタ(GaugePointer.DisplayValue)や表・グラフの値表示が使用する。
    /// </summary>
    public interface IValueFormat
    {
        /// <summary>
        /// 値を表示用の文字列に変換する。
        /// </summary>
        /// <param name="value">表示する値</param>
        /// <returns>フォーマットした文字列</returns>
        string GetFormatValue(object value);
    }
}
