using System.Windows.Forms;
using ModuleBaseActiveX;
using BelneDor;


namespace DTMEjaService
{
    #region 对外消息传送事件
    /// <summary>
    /// 发送通讯状态变化消息的事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="msg"></param>
    public delegate void OnCommStateChange(object sender, AsyncStatusEventArgs msg);
    #endregion
}
