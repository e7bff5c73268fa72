/*
 * Groups one ExecuteActionCmd per requested method name with a callback. A caller can look
 * commands up by name, test whether every one has reached Completed, and then fire the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure.DataTypes;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// 輔助類別，用以ExecuteActionCmd請求包裹類別，判斷是否所有請求命令都已經完成
    /// </summary>
    public class ExecuteActionRequest
    {

        private List<ExecuteActionCmd> methods = new List<ExecuteActionCmd>();
        
        /// <summary>
        /// 實例化輔助類別
        /// </summary>
        /// <param name="communication">實作IWpfEddlCommunicateFunction 的實體</param>
        /// <param name="symNames">需要廁所執行的Method名稱集合</param>
        /// <param name="callbackAction">Callback Action</param>
        public ExecuteActionRequest(IWpfEddlCommunicateFunction communication, string[] symNames, Action callbackAction)
        {
            // Duplicate names give separate commands; a null array makes Array.ForEach throw
            // ArgumentNullException.
            Array.ForEach(symNames, s => { methods.Add(new ExecuteActionCmd(communication, s)); });
            CallbackAction = callbackAction;
        }

        /// <summary>
        /// 以Method Name查詢對應的ExecuteActionCmd物件
        /// </summary>
        /// <param name="methodName"></param>
        /// <returns></returns>
        public ExecuteActionCmd FindMethod(string methodName)
        {
            // Returns the first command whose name matches exactly, or null when none matches.
            return this.Methods.FirstOrDefault(m => string.Compare(m.MethodName,methodName) ==0);
        }

        /// <summary>
        /// 取得EddlExecuteMethodCmd物件
        /// </summary>
        public List<ExecuteActionCmd> Methods
        {
            get { return methods; }
        }
        /// <summary>
        /// 判斷是否所有的請求命令皆列執行完畢
        /// </summary>
        public bool IsAllCommpleted
        {
            get
            {
                // An empty request counts as done, so its callback can be fired at once.
                if (methods.Count <= 0)
                {
                    return true;
                }

                // Any other state, including Canceled or ExceptionOccurred, keeps this false.
                return methods.TrueForAll(m=>m.State ==  MethodState.Completed);
            }
        }

        /// <summary>
        /// Callback Action
        /// </summary>
        public Action CallbackAction { get; private set; }

        /// <summary>
        /// 當命令執行完畢，呼叫上層的Callback Action
        /// </summary>
        public void OnFinished()
        {
            if (CallbackAction != null)
            {
                // Runs the callback on a pool thread, so OnFinished returns without waiting for
                // it.
                CallbackAction.BeginInvoke(null, null);
            }
        }
    }
}
