/*
 * Reads and writes the stored verification result through a UI data access agent, each time as a
 * single request message whose response comes back in a callback. An access built with a wizard
 * context uses that context's agent and result. One built with no context uses
 * FunctionContext.Instance's agent and the shared VerificationToolResult.Instance.
 * LoadVerificationToolResultFromDataset deserializes into a new object and hands it back.
 * LoadFromDataset either stores that object in the wizard context or deserializes into the shared
 * instance, and SaveToDataset serializes the matching result.
 */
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
        /// The wizard context this access was made for; null when made for the shared
        /// FunctionContext and VerificationToolResult.Instance.
        /// </summary>
        private VerificationFunctionContext verificationContext;

        public VerificationResultsAccess()
        {
        }

        /// <summary>
        /// An access for one wizard: it goes through that wizard's data access agent and loads and
        /// saves that wizard's result.
        /// </summary>
        public VerificationResultsAccess(VerificationFunctionContext verificationContext)
        {
            this.verificationContext = verificationContext;
        }

        private IUIDataAccessAgent DataAccessAgent
        {
            // Every request in this class goes through this property, except the shared-instance
            // branch of LoadFromDataset, which reads FunctionContext.Instance directly.
            get { return this.verificationContext != null ? this.verificationContext.UIDataAccessAgent : FunctionContext.Instance.UIDataAccessAgent; }
        }

        /// <summary>
        /// Reads the stored result set into a new result object; the current result is not replaced.
        /// </summary>
        /// <param name="onLoaded">Called when the read ends; the result is null when the load fails.</param>
        public void LoadVerificationToolResultFromDataset(Action<bool, VerificationToolResult> onLoaded)
        {
            TraceLog.Instance.Write(string.Format("Start to Load From Dataset"));

            List<AdvanceFunctionRequestMessage> requests = new List<AdvanceFunctionRequestMessage>();

            requests.Add(new VerificationResultReadRequestMessage());

            // Only the first response is examined; an empty response list, or a first response of
            // another type, counts the same as IsSucceed being false.
            this.DataAccessAgent.ProcessMessage(requests, (responses) =>
                {
                    VerificationResultReadResponseMessage response = responses.FirstOrDefault() as VerificationResultReadResponseMessage;

                    VerificationToolResult result = null;
                    if ((response != null) && (response.IsSucceed))
                    {
                        result = VerificationToolResult.DesericalizeToNewVerificationResult(response.BinaryValue);
                    }

                    // The success flag comes from the result being non-null, so a deserialization
                    // that yields null is reported as a failed load. The end trace is written only
                    // after onLoaded has returned.
                    onLoaded(result != null, result);

                    TraceLog.Instance.Write(string.Format("End to Load From Dataset : {0}", result != null));
                });
        }

        /// <summary>
        /// 検定結果セットを読込む
        /// </summary>
        /// <param name="onLoaded">読込み完了時のコールバック</param>
        public void LoadFromDataset(Action<bool, string> onLoaded)
        {
            // A wizard's access puts the loaded result into its context instead of Instance.
            if (this.verificationContext != null)
            {
                // The wizard branch reuses the new-object load and replaces the context's result
                // only on success, so a failed load leaves the context's previous result in place.
                LoadVerificationToolResultFromDataset((isOK, result) =>
                {
                    if (isOK)
                    {
                        this.verificationContext.VerificationResult = result;
                    }
                    onLoaded(isOK, null);
                });
                return;
            }

            TraceLog.Instance.Write(string.Format("Start to Load From Dataset"));

            IUIDataAccessAgent agent = FunctionContext.Instance.UIDataAccessAgent;

            List<AdvanceFunctionRequestMessage> requests = new List<AdvanceFunctionRequestMessage>();

            requests.Add(new VerificationResultReadRequestMessage());

            agent.ProcessMessage(requests, (responses) =>
                {
                    VerificationResultReadResponseMessage response = responses.FirstOrDefault() as VerificationResultReadResponseMessage;

                    bool isOK = ((response != null) && (response.IsSucceed));
                    if (isOK)
                    {
                        // On the shared path, success needs both a good response and a true return
                        // from DesericalizeVerificationResult; that return value becomes the
                        // reported outcome.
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

            IUIDataAccessAgent agent = this.DataAccessAgent;

            var request = new VerificationResultWriteRequestMessage();
            // The serialized bytes come from the same source the loads target: the wizard
            // context's result when a context was given, otherwise the shared result.
            request.BinaryValue = this.verificationContext != null
                ? VerificationToolResult.GetSericalizedVerificationResult(this.verificationContext.VerificationResult)
                : VerificationToolResult.GetSericalizedVerificationResult();

            List<AdvanceFunctionRequestMessage> requests = new List<AdvanceFunctionRequestMessage>();
            requests.Add(request);


            agent.ProcessMessage(requests, (responses) =>
            {
                VerificationResultWriteResponseMessage response = responses.FirstOrDefault() as VerificationResultWriteResponseMessage;
                bool isOK = ((response != null) && (response.IsSucceed));
                // Success needs a VerificationResultWriteResponseMessage as the first response
                // with IsSucceed set; the string argument is always null.
                onSaved(isOK, null);

                TraceLog.Instance.Write(string.Format("End to Save to Dataset : {0}", isOK));
            });

        }
    }
}
