namespace Welbetor.Dtm.EddlViewControl.Controls
{
    /// <summary>
    /// キーワードの判断条件列挙型
    /// </summary>
    public enum HighLightContentMode
    {
        /// <summary>
        /// 完全一致
        /// </summary>
        FullMatch,
        /// <summary>
        /// 任意キー
        /// </summary>
        AnyKey
    }
}
