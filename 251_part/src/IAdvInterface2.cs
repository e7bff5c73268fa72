/// <summary>
/// 高级显示的接口, 主要为了提供给IAdvFuncionInfo 的新版本
/// </summary>
public interface IAdvInterface2 : IAdvInterface
{

    /// <summary>
    /// 关闭功能页面
    /// </summary>
    /// <param name="manufacId">厂家ID</param>
    /// <param name="devType">设备类型</param>
    /// <param name="devRev">设备版本</param>
    /// <param name="functionNo">功能号</param>
    /// <returns>成功,则返回真.</returns>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool CloseQualeNor(uint manufacId, uint devType, uint devRev, int functionNo);

    /// <summary>
    /// 设置高级功能对应的在线状态适配器
    /// </summary>
    /// <param name="adaptor">适配器</param>
    /// <returns>成功,则返回真.</returns>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool SetFunctionAdaptor(IAdvAdaptor adaptor);

}
