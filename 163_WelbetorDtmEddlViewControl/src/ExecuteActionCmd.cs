/*
 * Asks the device communication interface to run one named method and tracks the result. Execute
 * starts the call and returns at once. The interface's callback later maps the reported execution
 * state onto State and raises the completion flag that the task polls. IsSameCmd treats two
 * commands as the same when both are of this type and name the same method.
 */
using System;
using System.Diagnostics;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure.DataTypes;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// 通訊功能命令類別，負責與設備之間元素屬性的通訊
    /// 當命以註冊到通訊管理ˋ中，通訊任務將依序循序詢入設
    /// 備屬以判斷元素屬性之數值
    /// </summary>
    public class ExecuteActionCmd : CommunicationFunctionCmd
    {


        private bool isCommplelted;

        public IWpfEddlCommunicateFunction Communication { get; set; }

        public ExecuteActionCmd(IWpfEddlCommunicateFunction communication, string methodName)
        {
            Communication = communication;
            MethodName = methodName;
        }
        /// <summary>
        /// 取得函是名稱
        /// </summary>
        public string MethodName { get; private set; }
        /// <summary>
        /// 取得目前函是執行狀態
        /// </summary>
        public MethodState State { get; set; }

        /// <summary>
        /// 執行命令
        /// </summary>
        /// <returns></returns>
        public override bool Execute()
        {
            // Reset before the call because the callback may set it at any time after
            // ExecuteAction is entered; resetting afterwards could erase a completion.
            isCommplelted = false;
            if (Communication != null)
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                // A state not listed below leaves State unchanged but still marks the command
                // complete.
                Communication.ExecuteAction(new string[] { MethodName }, r =>
                {
                    switch (r.ExecState)
                    {
                        case ExecutionState.Standby:
                            State = MethodState.Standby;
                            break;
                        case ExecutionState.Executing:
                            State = MethodState.Executing;
                            break;
                        case ExecutionState.Canceled:
                            State = MethodState.Canceled;
                            break;
                        case ExecutionState.Suspended:
                            State = MethodState.Suspended;
                            break;
                        case ExecutionState.ExceptionOccurred:
                            State = MethodState.ExceptionOccurred;
                            break;
                        case ExecutionState.Completed:
                            State = MethodState.Completed;
                            break;
                    }
                   

                    sw.Stop();
                    isCommplelted = true;
                });
                return true;
            }
            // Without an interface the command completes at once, so the polling task does not
            // wait forever, and false reports that nothing ran.
            isCommplelted = true;
            return false;
        }

        public override bool IsCommplelted
        {
            get { return isCommplelted; }
        }

        public override bool IsSameCmd(IEddlCommunicationCmd cmd)
        {
            var writeCmd = cmd as ExecuteActionCmd;
            // Case-sensitive name comparison; a null argument or another command type gives false.
            return (writeCmd != null && string.Compare(writeCmd.MethodName, this.MethodName) == 0);
        }

        public override string ToString()
        {
            return String.Format("{0} : {1} -> {2}",
                this.CmdId.ToString(), "ExecuteAction()", this.MethodName);
        }

        /// <summary>
        /// Not blocking, so a cancellation stops the task's polling before the callback arrives.
        /// </summary>
        public override bool IsBlockingCmd
        {
            get { return false; }
        }
    }
}
