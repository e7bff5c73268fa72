/// <summary>
/// 高级显示的接口, 由主机(DTM)调用以创建高级功能页面
/// </summary>
public interface IAdvInterface
{
    /// <summary>
    /// 创建功能页面
    /// </summary>
    /// <param name="manufacId">厂家ID</param>
    /// <param name="devType">设备类型</param>
    /// <param name="devRev">设备版本</param>
    /// <param name="functionNo">功能号</param>
    /// <returns>功能页面; 不支持时返回null.</returns>
    System.Windows.FrameworkElement CreateQualeNorWindow(uint manufacId, uint devType, uint devRev, int functionNo);

    /// <summary>
    /// 是否需要验证用户
    /// </summary>
    /// <param name="manufacId">厂家ID</param>
    /// <param name="devType">设备类型</param>
    /// <param name="devRev">设备版本</param>
    /// <param name="functionNo">功能号</param>
    /// <returns>需要验证,则返回真.</returns>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool IsNeedValidateUser(uint manufacId, uint devType, uint devRev, int functionNo);

    /// <summary>
    /// 是否支持该设备的功能
    /// </summary>
    /// <param name="manufacId">厂家ID</param>
    /// <param name="devType">设备类型</param>
    /// <param name="devRev">设备版本</param>
    /// <param name="functionNo">功能号</param>
    /// <returns>支持,则返回真.</returns>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool IsSupport(uint manufacId, uint devType, uint devRev, int functionNo);
}
