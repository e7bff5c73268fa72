/*
 * Hands GetItemValue requests to the CommunicationFunctionManager given at construction. Each
 * request is wrapped in a ReadItemValueCmd that carries the current Communication, the symbol
 * names, the callback and the DragonX flag.
 */
using System;
using System.Collections.Generic;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure.DtmMessages;

namespace Welbetor.Dtm.EddlViewControl
{
    public class ReadItemValueExecutor : EddlCommunicationFuncionExecutor
    {
        #region Private Fields

        /// <summary>
        /// 通信機能マネージャ
        /// </summary>
        private CommunicationFunctionManager functionExecutor;

        #endregion Private Fields

        /// <summary>
        /// 通信機能マネージャ（読み取り専用）を取得します。
        /// </summary>
        public CommunicationFunctionManager FunctionManager
        {
            get
            {
                return functionExecutor;
            }
        }

        /// <summary>
        /// クラス<see cref="ReadItemValueExecutor">ReadItemValueExecutor</see>のインスタンスを初期化します。
        /// </summary>
        /// <param name="executor">通信機能管理担当オブジェクト</param>
        public ReadItemValueExecutor(CommunicationFunctionManager executor)
        {
            // The manager is fixed here. FunctionManager has no setter.
            functionExecutor = executor;
        }

        /// <summary>
        ///  通信機能アダプターを取得または設定します
        /// </summary>
        public IWpfEddlCommunicateFunction Communication { get; set; }

        /// <summary>
        /// <see cref="CmdType.ReadItemValue">ReadItemValue</see>を要求します。
        /// </summary>
        /// <param name="symNames">大文字と小文字を区別するシンボル​​名の一覧</param>
        /// <param name="callbackAction">コールバック関数(応答データ, 応答コード, デバイスステータス, 通信エラーデータ)</param>
        /// <param name="useDragonX">DragonXのオプションを保持するフラグ</param>
        public void GetItemValue(List<string> symNames, Action<Dictionary<string, byte[]>, Dictionary<string, byte>, Dictionary<string, byte>, CommunicationErrorData> callbackAction = null, bool useDragonX = false)
        {

            // The command is built before the manager check. With no manager it is dropped, no
            // read is sent and the callback never runs, not even with an error.
            var communicationFunctionCmd = new ReadItemValueCmd(Communication, symNames, callbackAction, useDragonX);
            if (FunctionManager != null)
            {
                FunctionManager.ExecuteFunction(communicationFunctionCmd);
            }
        }
    }
}
