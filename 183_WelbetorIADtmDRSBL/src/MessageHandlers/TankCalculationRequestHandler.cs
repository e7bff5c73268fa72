/*
 * Runs a tank calculation for a TankCalculationRequestMessage. TankFactory builds a tank from the
 * request parameters, the tank validates them for the request culture, and TankCalculation
 * computes NumOfPoints results. Validation failures and a TankCalculationException are both
 * reported in the response's ErrorMessage with IsSucceed set to false, rather than being thrown.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.DRS.BL;
using Welbetor.IA.DRS.BL.Tanks;
using Welbetor.IA.DRS.Datatypes.Messages;

namespace Welbetor.IA.Dtm.DRS.BL.MessageHandlers
{
    /// <summary>
    /// TankCalculation リクエストを処理するハンドラを表します。
    /// </summary>
    internal class TankCalculationRequestHandler : DRSRequestHandler
    {
        /// <summary>
        /// メッセージを処理するメソッドを表します。
        /// </summary>
        /// <param name="requestMessage"></param>
        /// <returns></returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            var request = requestMessage as TankCalculationRequestMessage;
            var response = new TankCalculationResponseMessage();

            // When the factory returns null, CheckParameters is not called and the response is
            // returned with its fields as the new message set them.
            var tankBase = TankFactory.Create(request.Parameters);
            if (tankBase != null)
            {
                // パラメータのチェック
                var errMessage = string.Empty;
                if (tankBase.CheckParameters(request.CultureInfo, out errMessage))
                {
                    try
                    {
                        // タンク計算の実行
                        var tankCalc = new TankCalculation(tankBase);
                        // The point count comes from the request, and Results is assigned to the
                        // response only if Calculate returns without a TankCalculationException.
                        tankCalc.Calculate(request.NumOfPoints);

                        response.IsSucceed = true;
                        response.ErrorMessage = string.Empty;
                        response.Results = tankCalc.Results;
                    }
                    catch (TankCalculationException ex)
                    {
                        // Only TankCalculationException is caught here; any other exception leaves
                        // this method.
                        response.ErrorMessage = ex.Message;
                        response.IsSucceed = false;
                    }
                }
                else
                {
                    // パラメータチェックエラー
                    response.ErrorMessage = errMessage;
                    response.IsSucceed = false;
                }
            }

            return response;
        }

        /// <summary>
        /// TankCalculationRequestHandler クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="functionAdaptor">処理した要求メッセージに機能アダプタのインスタンスが必要</param>
        public TankCalculationRequestHandler(IFunctionAdaptor functionAdaptor)
            : base(functionAdaptor)
        {
        }
    }
}
