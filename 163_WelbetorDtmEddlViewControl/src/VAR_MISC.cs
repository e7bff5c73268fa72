using System;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Variable Miscellaneous Structure definition
    /// 変数その他構造定義
    /// </summary>
    public class VAR_MISC
    {
        /// <summary>
        /// Valid range upper limit. Indefinite number of dimensions. Either one-dimensional or two-dimensional.
        /// 有効範囲の最高値。次元数不定。1次元または2次元。
        /// </summary>
        public double[] max_val { get; set; }

        /// <summary>
        /// Valid range lowest value. Indefinite number of dimensions. One-dimensional or two-dimensional. 
        /// 有効範囲の最低値。次元数不定。1次元または2次元。
        /// </summary>
        public double[] min_val { get; set; }

        /// <summary>
        /// Timeout (milliseconds) 
        /// タイムアウト値（ミリ秒）
        /// </summary>
        public uint read_time_out { get; set; }

        /// <summary>
        /// Conversion coefficient
        /// 変換係数
        /// </summary>
        public double scale { get; set; }

        /// <summary>
        /// Units
        /// 単位
        /// </summary>
        public string unit { get; set; }

        /// <summary>
        /// Attribute used as valid range. Boolean attribute. One-dimensional or two-dimensional.
        /// 有効範囲として使用する属性。Boolean属性。一次元または二次元。
        /// </summary>
        public uint valid { get; set; }

        /// <summary>
        /// Write mode
        /// 書き込みモード
        /// </summary>
        public uint write_mode { get; set; }

        /// <summary>
        /// Timeout (milliseconds) 
        /// タイムアウト値（ミリ秒）
        /// </summary>
        public uint write_time_out { get; set; }

        /// <summary>
        /// Rows of a BLOB text shown at least (0 when not given).
        /// </summary>
        public uint ROW_COUNT { get; set; }

        /// <summary>
        /// Characters in one row of a BLOB text (0 when not given).
        /// </summary>
        public int MSG_COLUMN_COUNT { get; set; }
    }
}
