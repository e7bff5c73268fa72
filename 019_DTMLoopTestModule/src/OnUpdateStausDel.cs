using BelneDor;

namespace  DTMLoopTestModule
{//定义事件 当状态改变是触发
	/// <summary>
	/// Raised when the reader's status changes.
	/// </summary>
	public delegate void OnUpdateStatus(object sender, ReaderEventArgs msg);
}
