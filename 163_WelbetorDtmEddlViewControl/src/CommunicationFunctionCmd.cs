using System;

namespace Welbetor.Dtm.EddlViewControl
{

    /// <summary>
    /// Eddl 通訊函式元件執行事件通知類別
    /// </summary>
    public class FunctionCmdEventArgs : EventArgs
    {
        /// <summary>
        /// 實例化 EddlFunctionCmdEventArgs
        /// </summary>
        /// <param name="cmd">執行中的命令物件</param>
        public FunctionCmdEventArgs(CommunicationFunctionCmd cmd)
        {
            Cmd = cmd;
        }

        /// <summary>
        /// 取得命令是否執行完成
        /// </summary>
        public CommunicationFunctionCmd Cmd { get; private set; }
    }

    /// <summary>
    /// 抽象通訊函式元件命令類別，提供
    /// IEddlCommunicationCmd 介面的Stub(原型模式)實作m
    /// 預設實作每一個EDDL通訊函式的命令都只需要執行一次
    /// make it calling backcompleted and auto removed from 
    /// the queue by communication manage.
    /// </summary>
    public abstract class CommunicationFunctionCmd
        : IEddlCommunicationCmd
    {


        /// <summary>
        /// 取得命令的唯一ID
        /// </summary>
        public Guid CmdId { get; private set; }

        /// <summary>
        /// 初始化EddlFunctionCmd
        /// </summary>
        public CommunicationFunctionCmd()
        {
            CmdId = Guid.NewGuid();
        }



        #region [EddlCmd Execution状态Event]

        public event EventHandler<FunctionCmdEventArgs> OnFinishHandler;

        public event EventHandler<FunctionCmdEventArgs> OnPreExecuteHandler;

        /// <summary>
        /// Handlers run on the thread that calls OnFinish, which in the manager is a background
        /// thread, not the UI thread.
        /// </summary>
        protected void RaiseOnFinishedEvent()
        {
            if (OnFinishHandler != null)
            {
                OnFinishHandler.Invoke(this, new FunctionCmdEventArgs(this));
            }
        }

        protected void RaiseOnPreExecuteEvent()
        {
            if (OnPreExecuteHandler != null)
            {
                OnPreExecuteHandler.Invoke(this, new FunctionCmdEventArgs(this));
            }
        }

        /// <summary>
        /// 執行命令的請求
        /// </summary>
        /// <returns></returns>
        public abstract bool Execute();

        /// <summary>
        /// Derived classes that override this must call the base or the finish event is never
        /// raised.
        /// </summary>
        public virtual void OnFinish()
        {
            RaiseOnFinishedEvent();
        }

        #endregion

        #region [分析命令是否相同]
        /// <summary>
        /// 比較兩個命令是否是同一個
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public abstract bool IsSameCmd(IEddlCommunicationCmd cmd);
        #endregion

        #region [執行前置作業]

        public void OnPreExecute()
        {
            RaiseOnPreExecuteEvent();
        }

        #endregion


        #region [分析命令是否執行完成]
        /// <summary>
        /// 分析是否執行完成
        /// </summary>
        public abstract bool IsCommplelted { get; }

        #endregion

        #region [IEddlCmd 實作]

        /// <summary>
        /// A blocking command's wait loop in the task does not stop when cancellation is requested.
        /// </summary>
        public abstract bool IsBlockingCmd { get; }

        #endregion
    }
}
