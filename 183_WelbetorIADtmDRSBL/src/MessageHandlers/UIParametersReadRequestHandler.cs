/*
 * Reads the tank UI parameter block from DTM instance data for a UIParametersReadRequestMessage.
 * ProcessDtmMessage builds one value read request per parameter of the tank UI parameter set. It
 * runs them through the function adaptor's InstanceDataAccess with a blocking BeginRead and
 * EndRead pair. It then turns the transaction responses into a UIParametersReadResponseMessage
 * carrying the drs_tankui_data bytes. The three steps are virtual, so a derived class can replace
 * any of them while this order stays the same.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.Datatypes.Messages;

namespace Welbetor.IA.Dtm.DRS.BL.MessageHandlers
{
    /// <summary>
    /// 処理した UI パラメータの取得リクエストを処理するハンドラを表します。
    /// </summary>
    internal partial class UIParametersReadRequestHandler : DtmParameterAccessRequestHandler
    {
        /// <summary>
        /// メッセージを処理するメソッドを表します。
        /// </summary>
        /// <param name="requestMessage"></param>
        /// <returns></returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            AdvanceFunctionResponseMessage responseMessage = null;

            // 機能呼び出し要求の確認
            if (functionAdaptor != null)
            {
                // UI パラメータリードリクエストの収集
                var requests = PrepareRequestInfos(requestMessage);

                try
                {
                    // リクエストの実行
                    var responseInfos = ProcessMessage(requests);

                    // DTM リクエストに値をセット
                    responseMessage = ParseResponceInfos(responseInfos);
                }
                catch (Exception)
                {
                    // Any exception from reading or parsing becomes a failed response instead of
                    // reaching the caller, and no BinaryValue is set.
                    responseMessage = new UIParametersReadResponseMessage { IsSucceed = false };
                }
            }
            else
            {
                // Without a function adaptor nothing can be read, so no response at all is
                // produced.
                return null;
            }

            return responseMessage;
        }

        /// <summary>
        /// UI パラメータ グループを取得するメソッドを表します。
        /// </summary>
        /// <param name="requests">リード要求</param>
        /// <returns>リード結果</returns>
        protected virtual List<TransactionResponseInfo> ProcessMessage(List<ReadRequestInfo> requests)
        {
            // EndRead is called at once with the handle from BeginRead, so this call blocks until
            // the read finishes. If the result is not a List<TransactionResponseInfo>, the cast
            // yields null, which ParseResponceInfos treats as a failed read.
            var result = functionAdaptor.InstanceDataAccess.BeginRead(requests, null, null, null);
            return functionAdaptor.InstanceDataAccess.EndRead(result) as List<TransactionResponseInfo>;
        }

        /// <summary>
        /// パラメータのリクエスト情報を用意するメソッドを表します。
        /// </summary>
        /// <param name="requestMessage">リクエストメッセージ</param>
        protected virtual List<ReadRequestInfo> PrepareRequestInfos(AdvanceFunctionRequestMessage requestMessage)
        {
            var message = requestMessage as UIParametersReadRequestMessage;
            if (message == null)
            {
                return null;
            }

            // UI パラメータ グループを定義
            var uiParameters = DRSParameters.CreateTankUIParametersDatasetParameterDatas(null);

            // UI パラメータを読み込みリクエストオブジェクトに追加
            var requests = new List<ReadRequestInfo>();
            // Null entries in the parameter set are skipped, so the list may hold fewer requests
            // than the set has entries.
            foreach (var parameter in uiParameters)
            {
                // UI パラメータを読み込みリクエストオブジェクトに追加
                if (parameter != null)
                {
                    // Each read request gets a fresh Guid and asks for the Value attribute of the
                    // parameter with that ID.
                    requests.Add(new ReadRequestInfo(Guid.NewGuid(), new Parameter(parameter.Parameter.ID, string.Empty), 0, DataAttributeType.Value) {DataAttributeType = DataAttributeType.Value});
                }
            }

            return requests;
        }

        /// <summary>
        /// Parse Response Infos
        /// </summary>
        /// <param name="responseInfos">Response Infos</param>
        /// <returns>The UI parameters read, or a failed response</returns>
        protected virtual AdvanceFunctionResponseMessage ParseResponceInfos(List<TransactionResponseInfo> responseInfos)
        {
            // A null or empty response list, or any response with ErrorInfo, is a failed read.
            var response = new UIParametersReadResponseMessage { IsSucceed = false };
            if (responseInfos == null || responseInfos.Count == 0 || responseInfos.Exists(p => p.ErrorInfo != null))
            {
                return response;
            }

            // The UI parameters are the one binary block drs_tankui_data.
            var value = responseInfos.Find(p => p.Parameter.ID == DRSParameters.drs_tankui_data) as ReadResponseInfo;
            // If no response carries drs_tankui_data, or its value is not a BinaryByteArrayValue,
            // BinaryValue stays null while IsSucceed is still set to true.
            var bytes = value != null ? value.DataValue as BinaryByteArrayValue : null;
            response.BinaryValue = bytes != null ? bytes.Value : null;
            response.IsSucceed = true;
            return response;
        }

        /// <summary>
        /// UIParametersReadRequestHandler クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="functionAdaptor">処理した要求メッセージに機能アダプタのインスタンスが必要</param>
        public UIParametersReadRequestHandler(IFunctionAdaptor functionAdaptor)
            : base(functionAdaptor)
        {}
    }
}
