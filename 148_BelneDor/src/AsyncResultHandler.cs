namespace BelneDor
{
	/// <summary>
	/// 异步处理结果事件委托
	/// </summary>
	/// <param name="sender">DDSession对象</param>
	/// <param name="msg">包含事件详细信息（处理状态，错误代码，用户数据等，参见AsyncStatusEventArgs类）</param>
	public delegate void AsyncResultHandler(object sender, AsyncStatusEventArgs msg);
}
