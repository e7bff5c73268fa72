using System;

namespace Welbetor.IA.DRS.UI.ViewModel
{
    /// <summary>
    /// ユーザーが定義するボタンID
    /// </summary>
    [Flags]
    public enum CustomActionsEnum
    {
        /// <summary>
        /// 定義なし
        /// </summary>
        None = 0x0,

        /// <summary>
        /// 戻る
        /// </summary>
        Back = 0x1,

        /// <summary>
        /// 次へ
        /// </summary>
        Next = 0x2,

        /// <summary>
        /// 適用
        /// </summary>
        Apply = 0x4,

        /// <summary>
        /// キャンセル
        /// </summary>
        Cancel = 0x8,

        /// <summary>
        /// ヘルプ
        /// </summary>
        Help = 0x10,

        /// <summary>
        /// 著作権情報
        /// </summary>
        About = 0x20,

        /// <summary>
        /// パラメータのエクスポート
        /// </summary>
        Export = 0x40,

        /// <summary>
        /// パラメータのインポート
        /// </summary>
        Import = 0x80,

        /// <summary>
        /// レポートを呼ぶ出し
        /// </summary>
        Report = 0x100,

        /// <summary>
        /// パラメータ設定
        /// </summary>
        Configure = 0x200,

        /// <summary>
        /// 計算を行う
        /// </summary>
        Calculate = 0x400,
    }
}
