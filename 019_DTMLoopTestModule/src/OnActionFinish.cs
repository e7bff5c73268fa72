using BelneDor;

namespace  DTMLoopTestModule
{//定义事件
	/// <summary>
	/// Raised when a reader action ends.
	/// </summary>
	public delegate void OnActionFinish(object sender, ReaderEventArgs msg);
}
