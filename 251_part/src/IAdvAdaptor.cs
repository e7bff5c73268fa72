/// <summary>
/// 高级显示的按需创建的处理器
/// </summary>
public interface IAdvAdaptor
{
    /// <summary>
    /// 获取在线状态信息
    /// 返回null 表示不支持在线状态
    /// </summary>
    IOnlineState GetOnlineState();
}
