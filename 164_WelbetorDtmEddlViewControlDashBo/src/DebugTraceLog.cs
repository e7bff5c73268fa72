namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// DEBUGトレースログ出力
    /// </summary>
    internal static class DebugTraceLog
    {
        /// <summary>
        /// メッセージを出力する。
        /// </summary>
        /// <param name="msg">表示するメッセージ。</param>
        /// <param name="allwaysShow">常時出力する場合はtrueを指定</param>
        public static void WriteLine(string msg, bool allwaysShow = false)
        {
        }
    }
}
