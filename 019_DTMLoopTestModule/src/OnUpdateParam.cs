using BelneDor;

namespace  DTMLoopTestModule
{//定义事件
	/// <summary>
	/// Raised when read parameter values are updated.
	/// </summary>
	public delegate void OnUpdateParam(object sender, ReaderEventArgs msg);
}
