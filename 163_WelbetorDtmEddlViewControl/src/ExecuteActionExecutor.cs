/*
 * Sends EDDL method executions through a CommunicationFunctionManager and tracks each caller's
 * request until all of its methods have finished. ExecuteAction records a request and sends only
 * names not still running in a pending request. Each sent command reports back through
 * OnFunctionCmdFinished, which marks matching methods done in every request and fires the
 * callbacks of fully finished requests. The manager's Locker guards methodsRquests, and its
 * StartProcesslocker guards startProcess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// <see cref="EddlCommunicationFuncionExecutor"/>の実装クラスです
    /// <para>
    ///   メソッド実行の専用マネージャです。
    /// </para>
    /// </summary>
    public class ExecuteActionExecutor : EddlCommunicationFuncionExecutor
    {
        #region Private Fields

        /// <summary>
        /// 通信機能マネージャ
        /// </summary>
        private CommunicationFunctionManager functionExecutor;

        #endregion Private Fields

        /// <summary>
        /// 要求の受付中かどうかを示す値
        /// </summary>
        protected bool startProcess;

        /// <summary>
        /// 通信機能マネージャ（読み取り専用）を取得します。
        /// </summary>
        public CommunicationFunctionManager FunctionManager {
            get {
                return functionExecutor;
            }
        }
        /// <summary>
        /// Pending requests. An entry is removed once all of its methods are completed.
        /// </summary>
        private List<ExecuteActionRequest> methodsRquests = new List<ExecuteActionRequest>();

        /// <summary>
        /// クラス<see cref="ExecuteActionExecutor">ExecuteActionExecutor</see>のインスタンスを初期化します。
        /// </summary>
        /// <param name="executor">通信機能管理担当オブジェクト</param>
        public ExecuteActionExecutor(CommunicationFunctionManager executor) {
            functionExecutor = executor;
        }

        /// <summary>
        ///  要求の受付を開始します
        /// </summary>
        public virtual void Start() {
            // Without a manager the flag stays false, and ExecuteAction sends nothing.
            if (FunctionManager != null) {
                lock (FunctionManager.StartProcesslocker) {
                    startProcess = true;
                }
            }
        }
        /// <summary>
        ///  要求の受付を終了します
        /// </summary>
        public virtual void Stop() {
            if (FunctionManager != null) {
                lock (FunctionManager.StartProcesslocker) {
                    startProcess = false;
                }
                //clears the queue.
                lock (FunctionManager.Locker) {
                    // Dropped requests never get their callback. Commands already sent may still
                    // finish, but they then match no request.
                    methodsRquests.Clear();
                }
            }
        }
        /// <summary>
        ///  通信機能アダプターを取得または設定します
        /// </summary>
        public IWpfEddlCommunicateFunction Communication { get; set; }
        private ExecuteActionCmd CreateExecuteActionCmd(string methodName) {
            var readItemValueCmd = new ExecuteActionCmd(Communication, methodName);
            // This subscription ties each sent command's completion back to the request list.
            // OnFunctionCmdFinished removes it again.
            readItemValueCmd.OnFinishHandler += OnFunctionCmdFinished;
            return readItemValueCmd;
        }
        /// <summary>
        ///  EDDL モデルファイルの EDD を実行する通信機能を行います
        /// </summary>
        /// <param name="symNames">メソッドの大文字と小文字を区別するシンボル名</param>
        /// <param name="callbackAction">コールバック関数を設定します。</param>
        public bool ExecuteAction(string[] symNames, Action callbackAction = null) {
            if (FunctionManager != null) {
                // The request holds its own command objects only for state tracking. The commands
                // that are actually sent are created separately below.
                var request = new ExecuteActionRequest(Communication, symNames, callbackAction);

                //add which not in Execeing Queue.
                var requestCmdLst = new List<ExecuteActionCmd>();
                // When not accepting requests, the request is discarded and its callback never
                // runs. True is still returned.
                if (startProcess) {
                    lock (FunctionManager.Locker) {
                        // A symbol still running in any pending request is not sent again; its
                        // completion is shared by every request that names it.
                        foreach (var symName in symNames) {
                            bool isExist = false;
                            foreach (var methodRequest in methodsRquests) {
                                var existingMethod = methodRequest.FindMethod(symName);
                                if (existingMethod != null && existingMethod.State != MethodState.Completed) {
                                    isExist = true;
                                    break;
                                }
                            }
                            if (isExist == false) {
                                requestCmdLst.Add(CreateExecuteActionCmd(symName));
                            }
                        }
                        // The request is recorded even if none of its names were sent, so it
                        // completes when the already-running commands finish.
                        methodsRquests.Add(request);
                    }
                    // The commands are sent outside the lock. The array is empty when every name
                    // was already running.
                    FunctionManager.ExecuteFunction(requestCmdLst.ToArray());
                }
            }
            return true;
        }

        public void OnFunctionCmdFinished(object sender, FunctionCmdEventArgs e) {

            // Events whose command is not an ExecuteActionCmd are ignored.
            var cmd = e?.Cmd as ExecuteActionCmd;

            if (cmd != null) {
                if (FunctionManager.Locker != null) {
                    var finishedMethodsRequests = new List<ExecuteActionRequest>();

                    lock (FunctionManager.Locker) {
                        foreach (var methodsRequest in methodsRquests) {
                            // Completion is matched by method name. For example, requests A{m1,
                            // m2} and B{m2} both get m2 marked done from one finished m2 command.
                            foreach (var methodCmd in methodsRequest.Methods.Where(m => string.Compare(m.MethodName, cmd.MethodName) == 0)) {
                                methodCmd.State = MethodState.Completed;
                            }
                        }

                        for (int i = 0; i < methodsRquests.Count;) {
                            var methodsRequest = methodsRquests.ElementAt(i);
                            if (methodsRequest != null && methodsRequest.IsAllCommpleted) {
                                methodsRquests.RemoveAt(i);
                                finishedMethodsRequests.Add(methodsRequest);
                            }
                            else {
                                i++;
                            }
                        }
                    }

                    // The handler is detached after processing, so each sent command reports to
                    // this executor only once.
                    cmd.OnFinishHandler -= OnFunctionCmdFinished;

                    // Callbacks fire after the lock is released.
                    foreach (var methodsRequest in finishedMethodsRequests) {
                        methodsRequest.OnFinished();
                    }
                }


            }
        }

    }
}
