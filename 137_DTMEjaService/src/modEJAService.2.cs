using System.Windows.Forms;
using ModuleConstants.Constants.Communication.SysToolTypes;
using ModuleConstants.Constants.Communication;
using ModuleConstants.Constants.Communication.PackageTypes.Comm;
using ModuleConstants.Constants.ErrorInfos;
using ModuleConstants.Constants.DownLoad;
using ModuleConstants.Constants.TransducerUnit.EJA;
using ModuleConstants.Constants.TransducerUnit;
using ModuleConstants.Constants.Communication.PackageTypes.Write;
using ModuleConstants.Constants.Communication.PackageTypes.Read;
using ModuleBaseActiveX.Utilities;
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
