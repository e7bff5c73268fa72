namespace  DTMLoopTestModule
{//定义事件
	/// <summary>
	/// Raised when the device reports write protection.
	/// </summary>
	public delegate void OnWriteProtectOn(object sender, BelneDor.ReaderEventArgs msg);
}
