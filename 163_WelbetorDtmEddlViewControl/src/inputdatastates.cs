namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// 入力状態の管理
    /// </summary>
    public enum inputDataStates
    {
        /// <summary>
        /// 初期化時
        /// </summary>
        None,

        /// <summary>
        /// 修正時
        /// </summary>
        Modified,

        /// <summary>
        /// フォーマットエラー時
        /// </summary>
        FormatError,

        /// <summary>
        /// レンジエラー時
        /// </summary>
        MinMaxRangeError,

        /// <summary>
        /// データサイズオーバー時
        /// </summary>
        DataSizeError,

        /// <summary>
        /// 日付型エラー
        /// 2015/4/日や2015/13月
        /// </summary>
        DateFormatError,

        /// <summary>
        /// 数字エラー
        /// +1や-2000やE
        /// </summary>
        NotNumberError,
    }
}
