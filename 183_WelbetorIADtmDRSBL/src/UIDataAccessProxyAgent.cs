using System;
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.DRS.Datatypes.Messages;

namespace Welbetor.IA.Dtm.DRS.BL
{
    /// <summary>
    /// UIDataAccessProxyAgent クラスは、UI から DTM データ アクセス処理を呼び出すための
    /// DTM インスタンスへのプロキシを表します。
    /// </summary>
    public class UIDataAccessProxyAgent : IUIDataAccessAgent
    {
        /// <summary>
        /// DTM メッセージ処理インターフェース
        /// </summary>
        private IYDtmFunction dtmFunction;

        /// <summary>
        /// UIDataAccessProxyAgent クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="dtmFunction"></param>
        public UIDataAccessProxyAgent(IYDtmFunction dtmFunction)
        {
            this.dtmFunction = dtmFunction;
        }

        /// <summary>
        /// DTM リクエストを処理します
        /// </summary>
        /// <param name="requests">パラメータ リクエスト メッセージのコレクション</param>
        /// <param name="callback">応答の処理</param>
        public void ProcessMessage(List<AdvanceFunctionRequestMessage> requests, Action<List<AdvanceFunctionResponseMessage>> callback)
        {
            // リクエストが無い場合は null で応答する。
            if (requests == null)
            {
                // When the request list is null the callback is invoked synchronously with null,
                // never with an empty list.
                if (callback != null)
                {
                    callback(null);
                }

                return;
            }

            var requestMessages = new Fdt.FdtList<Fdt.Dtm.DtmRequestMessage>();
            // Each request is wrapped with its own new Guid before it is sent.
            requests.ForEach(r => requestMessages.Add(new DRSDtmRequestMessage(Guid.NewGuid(), r)));

            // DTM にパラメータ書き込みコマンドを送信
            dtmFunction.BeginSendMessages(requestMessages, (progress,state) => {}, (result) =>
            {
                var response = new List<AdvanceFunctionResponseMessage>();
                // This runs on the worker thread; an exception from EndSendMessages is caught
                // there and the callback is invoked with null.
                try
                {
                    var messages = dtmFunction.EndSendMessages(result);
                    foreach (var message in messages)
                    {
                        var bypassMessage = message as DRSDtmResponseMessage;
                        if (bypassMessage != null)
                        {
                            response.Add(bypassMessage.ResponseMessage);
                        }
                    }
                }
                catch (Exception)
                {
                    response = null;
                }

                // Unlike the null-request path, the callback is not checked for null here.
                callback(response);
            }, null);
        }
    }
}
