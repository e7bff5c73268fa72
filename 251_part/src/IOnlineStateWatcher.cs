/// <summary>
/// 监控在线状态的信息
/// </summary>
public interface IOnlineStateWatcher
{
    /// <summary>
    /// 设置在线状态做出改变
    /// </summary>
    /// <param name="online"></param>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool SetOnlineStateChanged([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool online);
}
