/*
 * Declares event callback signatures: ObserverCallBackHandler carries ObserverCBEventArgs, while
 * the four reader delegates share one (sender, ReaderEventArgs) shape, so a single handler method
 * fits any of them.
 */
namespace BelneDor
{
	/// <summary>
	/// 解释管理器回调事件委托
	/// </summary>
	/// <param name="sender">解释管理器对象</param>
	/// <param name="msg">回调消息体（参见ObserverCBEventArgs类）</param>
    public delegate void ObserverCallBackHandler(object sender, ObserverCBEventArgs msg);

    public delegate void OnWriteProtectOn(object sender, ReaderEventArgs msg);

    public delegate void OnUpdateParam(object sender, ReaderEventArgs msg);

    public delegate void OnUpdateStatus(object sender, ReaderEventArgs msg);

    public delegate void OnActionFinish(object sender, ReaderEventArgs msg);
}
