/*
 * Serialises communication commands. Callers enqueue them, and a background pass takes one at a
 * time off a FIFO queue and hands it to a single reusable task. When that task reports back, the
 * command's OnFinish runs unless the command was cancelled, and another pass is scheduled, so the
 * queue empties one command after another. startProcess gates both enqueueing and draining; Stop
 * clears it, empties the queue and cancels the task. Queue access and task creation are guarded by
 * Locker.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Eddl 通訊命令管理物件，負責管怒每一個通訊函是命令，
    /// 其將依照命令之先進先出集合詢入通訊重複之命令
    /// </summary>
    public class EddlCommunicationManager<T> where T : IEddlCommunicationCmd
    {
        private object startProcesslocker = new object();
        public object StartProcesslocker
        {
            get { return startProcesslocker; }
        }
        private object locker = new object();
        public object Locker
        {
            get { return locker; }
        }
        /// <summary>
        /// Set by Start and cleared by Stop; while it is false, ExecuteFunction drops new commands
        /// and drain passes return at once.
        /// </summary>
        protected bool startProcess;
        /// <summary>
        /// 請求佇列
        /// </summary>
        protected Queue<T> requestQueue = new Queue<T>();
        /// <summary>
        /// 通訊命令任務
        /// </summary>
        protected EddlCommunicationTask<T> requestTask;
        /// <summary>
        /// 開始批次處理請求
        /// </summary>
        public virtual void Start()
        {
            lock (startProcesslocker)
            {
                this.startProcess = true;
            }
        }

        /// <summary>
        /// 停止批次處理
        /// </summary>
        public virtual void Stop()
        {
            lock (startProcesslocker)
            {
                this.startProcess = false;
            }
            lock (locker)
            {
                requestQueue.Clear();
                if (requestTask != null)
                {
                    requestTask.CancelTask();
                }
            }
        }
        /// <summary>
        /// 加入通訊命令，該方法為非阻斷處理，通訊命令將放在
        /// 請求佇列中，並啟動批次處理過程
        /// </summary>
        /// <param name="request">命令物件</param>
        public virtual void ExecuteFunction(T[] requests)
        {
            if (requests != null && requests.Length > 0)
            {
                foreach (var request in requests)
                {
                    ExecuteFunction(request);
                }
            }
        }

        /// <summary>
        /// 加入通訊命令，該方法為非阻斷處理，通訊命令將放在
        /// 請求佇列中，並啟動批次處理過程
        /// </summary>
        /// <param name="request">命令物件</param>
        public virtual void ExecuteFunction(T request)
        {
            if (startProcess)
            {
                lock (locker)
                {
                    // A command already in the queue, by reference or by its own Equals, is not
                    // added twice; IsSameCmd is not consulted here.
                    if (!requestQueue.Contains(request))
                    {
                        requestQueue.Enqueue(request);
                    }
                }
            }
            // Scheduled even when nothing was enqueued; the pass then finds an empty queue or a
            // busy task and returns.
            AsyncDoFunctionCmd();
        }
        /// <summary>
        /// 執行通訊命令
        /// </summary>
        protected void AsyncDoFunctionCmd()
        {
            Action doAct = new Action(() => { this.DoFunctionCmd(); });
            doAct.BeginInvoke(null, null);
        }
        /// <summary>
        /// 執行通訊命令
        /// </summary>
        protected virtual void DoFunctionCmd()
        {
            if (!startProcess)
            {
                return;
            }
            // Checked again inside the lock so two concurrent passes cannot create two tasks.
            if (requestTask == null)
            {
                lock (locker)
                {
                    if (requestTask == null)
                        requestTask = new EddlCommunicationTask<T>();
                }
            }

            T currentRequest = default(T);
            if (requestQueue.Count > 0 && !requestTask.IsBusy)
            {
                lock (locker)
                {
                    // Rechecked under the lock because another pass may have dequeued or started a
                    // command since the outer check. For example, with A running and B and C
                    // queued, a pass here sees the task busy and leaves B waiting for A's
                    // completion callback.
                    if (requestQueue.Count > 0 && !requestTask.IsBusy)
                    {
                        currentRequest = requestQueue.Dequeue();
                        if (currentRequest != null)
                        {
                            requestTask.StartTask(currentRequest, OnRequestTaskCompleted);

                        }
                        string formatMsg = string.Format("{0}", (currentRequest != null) ? currentRequest.ToString() : "currentRequest == null");
                    }
                }
            }
        }

        /// <summary>
        /// 請關通訊完成事件
        /// </summary>
        /// <param name="cmd">通訊命令</param>
        protected virtual void OnRequestTaskCompleted(T cmd, bool cmdCanceled)
        {
            if ((null != cmd) && !cmdCanceled)
            {
                OnRequestCmdCompleted(cmd);
            }
            // Draining continues from here: a cancelled command skips OnFinish, but the next
            // queued command is still started.
            AsyncDoFunctionCmd();
        }
        protected virtual void OnRequestCmdCompleted(T cmd)
        {
            if (null != cmd)
            {
                cmd.OnFinish();
            }
        }
    }
}
