/*
 * Validates the tank parameters of a TankCheckRequestMessage without calculating anything. The
 * response starts as a success and is turned into a failure only when the tank built by
 * TankFactory rejects the parameters for the request culture.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.DRS.BL;
using Welbetor.IA.DRS.BL.Tanks;
using Welbetor.IA.DRS.Datatypes.Messages;

namespace Welbetor.IA.Dtm.DRS.BL.MessageHandlers
{
    /// <summary>
    /// TankCheck リクエストを処理するハンドラを表します。
    /// </summary>
    internal class TankCheckParameterRequestHandler : DRSRequestHandler
    {
        /// <summary>
        /// メッセージを処理するメソッドを表します。
        /// </summary>
        /// <param name="requestMessage"></param>
        /// <returns></returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            var request = requestMessage as TankCheckRequestMessage;
            var response = new TankCheckResponseMessage { IsSucceed = true, ErrorMessage = string.Empty };

            var tankBase = TankFactory.Create(request.Parameters);
            // A null tank from the factory skips validation, so the response still reports success
            // with an empty error message.
            if (tankBase != null)
            {
                // パラメータのチェック
                var errMessage = string.Empty;
                if (tankBase.CheckParameters(request.CultureInfo, out errMessage) == false)
                {
                    // パラメータチェックエラー
                    response.ErrorMessage = errMessage;
                    // ErrorMessage holds the text CheckParameters produced for the request
                    // culture.
                    response.IsSucceed = false;
                }
            }

            return response;
        }

        /// <summary>
        /// TankCheckParameterRequestHandler クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="functionAdaptor">処理した要求メッセージに機能アダプタのインスタンスが必要</param>
        public TankCheckParameterRequestHandler(IFunctionAdaptor functionAdaptor)
            : base(functionAdaptor)
        {
        }
    }
}
