using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.VerificationTool.Datatypes.TraceLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// 検定結果情報取得クラス
    /// </summary>
    public class VerificationResultsAccess
    {
        /// <summary>
        /// 検定結果セットを読込む
        /// </summary>
        /// <param name="onLoaded">読込み完了時のコールバック</param>
        public void LoadFromDataset(Action<bool, string> onLoaded)
        {
            TraceLog.Instance.Write(string.Format("Start to Load From Dataset"));

            IUIDataAccessAgent agent = FunctionContext.Instance.UIDataAccessAgent;

            List<AdvanceFunctionRequestMessage> requests = new List<AdvanceFunctionRequestMessage>();

            requests.Add(new VerificationResultReadRequestMessage() as AdvanceFunctionRequestMessage);

            // The callback is asynchronous; onLoaded receives true only when a read response
            // arrives, reports success and deserializes. The error string is always null.
            agent.ProcessMessage(requests, (responses) =>
                {
                    VerificationResultReadResponseMessage response = responses.FirstOrDefault() as VerificationResultReadResponseMessage;

                    bool isOK = ((response != null) && (response.IsSucceed));
                    if (isOK)
                    {
                        isOK = VerificationToolResult.DesericalizeVerificationResult(response.BinaryValue);
                    }

                    onLoaded(isOK, null);

                    TraceLog.Instance.Write(string.Format("End to Load From Dataset : {0}", isOK));
                });
        }

        /// <summary>
        /// 検定結果セットを保存する
        /// </summary>
        /// <param name="onSaved">保存結果</param>
        public void SaveToDataset(Action<bool, string> onSaved)
        {
            TraceLog.Instance.Write(string.Format("Start to Save to Dataset"));

            IUIDataAccessAgent agent = FunctionContext.Instance.UIDataAccessAgent;

            var request = new VerificationResultWriteRequestMessage();
            // The result set is serialized when the request is built, so later changes are not
            // included in this save.
            request.BinaryValue = VerificationToolResult.GetSericalizedVerificationResult();

            List<AdvanceFunctionRequestMessage> requests = new List<AdvanceFunctionRequestMessage>();
            requests.Add(request as AdvanceFunctionRequestMessage);


            agent.ProcessMessage(requests, (responses) =>
            {
                VerificationResultWriteResponseMessage response = responses.FirstOrDefault() as VerificationResultWriteResponseMessage;
                bool isOK = ((response != null) && (response.IsSucceed));
                // Only the first response is checked; a missing or wrong-type response counts as
                // failure. The error string is always null.
                onSaved(isOK, null);

                TraceLog.Instance.Write(string.Format("End to Save to Dataset : {0}", isOK));
            });

        }
    }
}
