/*
 * Adapts the DTM Function protocol to the DRS message handlers. BeginSendMessages unwraps each
 * DRSDtmRequestMessage into its inner request and runs the batch through a delegate invoked
 * asynchronously. EndSendMessages then wraps each handler response back into a
 * DRSDtmResponseMessage. The handler manager is built lazily from the function adaptor that
 * Initialize stores, so Initialize must run before the first message is processed. Otherwise the
 * manager is built with a null adaptor and keeps it, because it is created only once.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Fdt.Dtm;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.DRS.BL.MessageHandlers;
using Welbetor.IA.Dtm.DRS.Datatypes.Messages;

namespace Welbetor.IA.Dtm.DRS.BL
{
    /// <summary>
    /// DRS DTM に対する Function プロトコルメッセージ用ハンドラのクラス
    /// </summary>
    public class DRSDtmFunction : IYDtmFunction
    {
        #region Private フィールド
        /// <summary>
    /// DTM 内部機能の呼び出しインターフェース
    /// </summary>
        private IFunctionAdaptor functionAdaptor;

        /// <summary>
        /// DRS ハンドラマネージャクラスのオブジェクト
        /// </summary>
        private DRSHandlerManager handlerManager;

        /// <summary>
        /// メッセージ送信の非同期デリゲート
        /// </summary>
        private Func<List<AdvanceFunctionRequestMessage>, List<AdvanceFunctionResponseMessage>> sendMessageFunc;

        #endregion

        /// <summary>
        /// ハンドラマネージャを取得します。
        /// </summary>
        public DRSHandlerManager HandlerManager
        {
            get
            {
                // The manager is created on first access and then reused, so a later change of
                // functionAdaptor does not reach an existing manager.
                if (handlerManager == null)
                {
                    handlerManager = new DRSHandlerManager(functionAdaptor);
                }

                return handlerManager;
            }
        }

        /// <summary>
        ///     DRSDtmFunction クラスのインスタンスを初期化します。
        /// </summary>
        public DRSDtmFunction() : base()
        {
            // 送信メッセージを処理する非同期デリゲートの割り当てます。
            sendMessageFunc = (requests) => 
            {
                var list = new List<AdvanceFunctionResponseMessage>();
                // Responses are added in request order, one per request, so the caller can pair
                // them with the requests by position.
                foreach (var request in requests)
                {
                    list.Add(HandlerManager.ProcessMessage(request));
                }

                return list;
            };
        }
        #region IYDtmFunction メンバー

        /// <summary>
        /// 非同期メッセージ 処理を開始します。
        /// </summary>
        /// <param name="requestMessages"></param>
        /// <param name="progress"></param>
        /// <param name="callback"></param>
        /// <param name="asyncState"></param>
        /// <returns></returns>
        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            var requests = new List<AdvanceFunctionRequestMessage>();
            foreach (var msg in requestMessages)
            {
                // Messages of any other type are dropped without notice, so the response list can
                // be shorter than the list passed in; for example, three messages with one of a
                // foreign type give two responses.
                var message = msg as DRSDtmRequestMessage;
                if (message != null)
                {
                    requests.Add(message.RequestMessage);
                }
            }

            // The batch runs on a thread-pool thread and callback is called when it ends; the same
            // IAsyncResult must then be passed to EndSendMessages.
            return sendMessageFunc.BeginInvoke(requests, callback, asyncState);
        }

        /// <summary>
        /// 指定メッセージの非同期処理を取り消すメソッドを表します。
        /// </summary>
        /// <param name="asyncResult">取り消すメッセージの非同期ステータスを管理する情報。</param>
        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            return;
        }

        /// <summary>
        /// 要求された非同期メッセージ 処理を終了します。
        /// </summary>
        /// <param name="asyncResult"></param>
        /// <returns></returns>
        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            // EndInvoke blocks until the batch has finished and rethrows any exception a handler
            // threw while processing it.
            var responses = sendMessageFunc.EndInvoke(asyncResult);
            var list = new FdtList<DtmResponseMessage>();
            foreach (var response in responses)
            {
                list.Add(new DRSDtmResponseMessage(response));
            }

            return list;
        }

        /// <summary>
        /// パラメータ情報を取得します。
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ParameterInfo> GetParameterInfoCollection()
        {
            return null;
        }

        /// <summary>
        /// DTM を初期化します。
        /// </summary>
        /// <param name="functionComponent"></param>
        public void Initialize(IFunctionAdaptor functionComponent)
        {
            // Reading HandlerManager right after storing the adaptor builds the manager with this
            // adaptor rather than with a null one.
            this.functionAdaptor = functionComponent;

            // ハンドラマネージャの初期化
            var mgr = this.HandlerManager;
        }

        #endregion
    }
}
