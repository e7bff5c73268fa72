/*
 * Runs one command at a time on a lazily created, reused BackgroundWorker. The command's Execute
 * is called once, then its completion flag is polled until it turns true or a cancellation is
 * honoured. On completion the caller's callback is invoked asynchronously with the command and
 * whether the work was cancelled.
 */
using System;
using System.ComponentModel;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Eddl 通訊命令任務，負責有效率(無需等待)執行每一個
    /// 實作IEddlCommunicationCmd介面的類別。其將使用
    /// BackgroupdWorker完成批次處理。
    /// </summary>
    public class EddlCommunicationTask<T> where T : IEddlCommunicationCmd
    {
        private Action<T, bool> callbackAction;
        private T taskCmd;

        private BackgroundWorker taskWorker;

        private bool isProcessing;

        /// <summary>
        /// 開始執行指定的通訊命令，通訊命令的主要行為將於Backgroup
        /// Thread執行。
        /// 
        /// BlockingCmd will not check if cancel pending.
        /// </summary>
        public void StartTask(T cmd, Action<T, bool> callback)
        {
            // Set before the worker starts so IsBusy reports true immediately, closing the gap
            // before the worker itself reports busy.
            isProcessing = true;
            taskCmd = cmd;
            this.callbackAction = callback;
            if (taskWorker == null)
            {
                taskWorker = new BackgroundWorker();
                taskWorker.WorkerSupportsCancellation = true;
                taskWorker.DoWork += new DoWorkEventHandler(OnDoTaskWorkerDoWork);
                taskWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnTaskWorkerCompleted);
            }
            taskWorker.RunWorkerAsync();
        }

        /// <summary>
        /// 撤銷執行中的通訊執行緒
        /// </summary>
        public void CancelTask()
        {
            if (taskWorker != null && taskWorker.IsBusy)
            {
                taskWorker.CancelAsync();
            }
        }
        /// <summary>
        /// 判斷是否已執行通訊任務正再執行中
        /// </summary>
        public bool IsBusy
        {
            get
            {
                // True from StartTask until the completion handler clears isProcessing, or while
                // the worker is running.
                return (isProcessing || (taskWorker != null && taskWorker.IsBusy));
            }
        }

        private void OnDoTaskWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            if (taskCmd != null)
            {
                taskCmd.Execute();
                // Polls every 10 ms; a command that finishes 35 ms after Execute returns is seen
                // after about four sleeps.
                do
                {
                    // Blocking commands ignore cancellation and keep polling until they complete.
                    if (!taskCmd.IsBlockingCmd && taskWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }
                    System.Threading.Thread.Sleep(10);
                } while (!taskCmd.IsCommplelted);

                // A cancellation requested during a blocking command is still reported as
                // cancelled, so the manager skips its OnFinish.
                if (taskWorker.CancellationPending)
                {
                    e.Cancel = true;
                }
            }

        }
        private void OnTaskWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cleared before the callback, which runs on another thread and may start the next
            // command at once.
            isProcessing = false;
            if (callbackAction != null)
            {
                callbackAction.BeginInvoke(taskCmd, e.Cancelled, null, null);
            }
        }
    }
}
