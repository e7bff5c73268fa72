using System.Runtime.CompilerServices;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
    /// X軸かY軸だけを扱う
    /// </summary>
    public enum AxisType
    {
        /// <summary>
        /// X軸
        /// </summary>
        X,
        /// <summary>
        /// Y軸
        /// </summary>
        Y
    }

    /// <summary>
    /// 表示状態
    /// </summary>
    public enum TCTableStates
    {
        /// <summary>
        /// 初期表示未確定
        /// </summary>
        None,
        /// <summary>
        /// 表示データとデバイスデータが違う
        /// </summary>
        Modified,
        /// <summary>
        /// 指定形式の表示ができない
        /// </summary>
        FormatError,
        /// <summary>
        /// 指定レンジ外の表示
        /// </summary>
        MinMaxRangeError,
        /// <summary>
        /// ダウンロードしたデータのサイズが間違っている
        /// </summary>
        DataSizeError,
        /// <summary>
        /// 単調増加になっていない
        /// </summary>
        NotSimpleIncrease,
        /// <summary>
        /// 非数
        /// </summary>
        NotNumberError,
    };
}
