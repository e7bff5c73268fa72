using System.Windows.Forms;
using ModuleBaseActiveX;
using BelneDor;

namespace DTMEjaService
{
    #region EJA服务模块描述类
    /// <summary>
    /// 描述服务所处的状态
    /// </summary>
    public enum EnumServiceState : byte
    {
        /// <summary>
        /// Zero, so an uninitialised state field defaults to idle.
        /// </summary>
        SVCSTATE_IDLE = 0,//空闲状态
        /// <summary>
        /// The remaining states number on from one in declaration order; inserting a member
        /// renumbers those after it, breaking any stored or compared byte values.
        /// </summary>
        SVCSTATE_READ_PARAM,//读参数状态
        SVCSTATE_TRIM_CLEAR,//零位修调状态
        SVCSTATE_WRITE,//写状态
        SVCSTATE_CLEAR_RECOVER_COUNT//清除恢复计数状态
    }
    #endregion
}
