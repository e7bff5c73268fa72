/// <summary>
/// 提供在线状态通过查询和通知的方式
/// </summary>
public interface IOnlineState
{
    /// <summary>
    /// Callers get true on success. AdvFunctionInfo keeps one watcher and returns true from both
    /// adding and removing.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool AddOnlineStateWatcher(IOnlineStateWatcher watcher);

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool RemoveOnlineStateWatcher(IOnlineStateWatcher watcher);
}
