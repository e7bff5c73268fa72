/*
 * Carries the outcome of a data update to event handlers: whether it fully succeeded, whether a
 * failure was a communication error, and the error code. The constructor sets all three values.
 * The setters are protected, so only this class or a subclass can change them.
 */
using System;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    /// <summary>
    /// データ更新完了イベントの受け口
    /// </summary>
    public class UpdateCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// 完全成功したかどうか（trueなら成功）
        /// </summary>
        public bool IsSucceed { get; protected set; }
        /// <summary>
        /// 失敗したのは通信エラーかどうか（trueなら通信エラー）
        /// </summary>
        public bool HasCommunicationError { get; protected set; }
        /// <summary>
        /// 失敗した場合のコード
        /// </summary>
        public uint ErrorCode { get; protected set; }
        public UpdateCompletedEventArgs(bool isSucceed, bool hasCommunicationError, uint errorCode)
        {
            this.IsSucceed = isSucceed;
            this.HasCommunicationError = hasCommunicationError;
            this.ErrorCode = errorCode;
        }
    }
}
