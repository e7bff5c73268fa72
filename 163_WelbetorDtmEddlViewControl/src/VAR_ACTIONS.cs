using System;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Variable Action Structure Definition
    /// 変数アクション構造定義
    /// </summary>
    public class VAR_ACTIONS
    {
        /// <summary>
        /// Array ID of method reference when releasing display
        /// 表示解除時のメソッド参照の配列ID（ACT Array）
        /// </summary>
        public uint[] post_edit_act { get; set; }

        /// <summary>
        /// Array ID of the method reference after reading the device value
        /// デバイス値読み込み後のメソッド参照の配列ID（ACT Array）
        /// </summary>
        public uint[] post_read_act { get; set; }

        /// <summary>
        /// Array ID of the method reference after writing to the device value
        /// デバイス値書き込み後のメソッド参照の配列ID（ACT Array）
        /// </summary>
        public uint[] post_write_act { get; set; }

        /// <summary>
        /// ID of the array of the method reference immediately before display
        /// 表示直前のメソッド参照の配列ID（ACT Array）
        /// </summary>
        public uint[] pre_edit_act { get; set; }

        /// <summary>
        /// Array ID of the method reference immediately before reading the device value
        /// デバイス値読み込み直前のメソッド参照の配列ID（ACT Array）
        /// </summary>
        public uint[] pre_read_act { get; set; }

        /// <summary>
        /// Array ID of method reference immediately before writing to device value
        /// デバイス値書き込み直前のメソッド参照の配列ID（ACT Array）
        /// </summary>
        public uint[] pre_write_act { get; set; }

        /// <summary>
        /// Array ID of method reference at display update
        /// 表示更新時のメソッド参照の配列ID（ACT Array）
        /// </summary>
        public uint[] refresh_act { get; set; }
    }
}
