/*
 * Answers a GetDtmOnlineStateRequestMessage with whether the DtmOnlineState inherited from
 * DtmParameterAccessRequestHandler is Online, and yields null for any other message type.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.Datatypes.Messages;

namespace Welbetor.IA.Dtm.DRS.BL.MessageHandlers
{
    /// <summary>
    /// DtmOnlineStateリクエストを処理するハンドラを表します。
    /// </summary>
    internal class GetDtmOnlineStateRequestHandler : DtmParameterAccessRequestHandler
    {
        /// <summary>
        /// メッセージを処理するメソッドを表します。
        /// </summary>
        /// <param name="requestMessage"></param>
        /// <returns></returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            var request = requestMessage as GetDtmOnlineStateRequestMessage;
            if (request != null)
            {
                // Only the Online state maps to true; every other state reports the DTM as offline
                // in DtmIsOnline.
                return new GetDtmOnlineStateResponseMessage { DtmIsOnline = DtmOnlineState == DtmOnlineState.Online ? true : false };
            }

            return null;
        }

        /// <summary>
        /// GetDtmOnlineStateRequestHandler クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="functionAdaptor">処理した要求メッセージに機能アダプタのインスタンスが必要</param>
        public GetDtmOnlineStateRequestHandler(IFunctionAdaptor functionAdaptor)
            : base(functionAdaptor)
        { }
    }
}
