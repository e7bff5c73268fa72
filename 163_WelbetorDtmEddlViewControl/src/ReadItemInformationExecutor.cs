/*
 * Hands ReadItemInformation requests to the CommunicationFunctionManager given at construction.
 * Each request is wrapped in a ReadItemInformationCmd built with the current Communication.
 */
using System;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl
{
    public class ReadItemInformationExecutor : EddlCommunicationFuncionExecutor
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
        /// クラス<see cref="ReadItemInformationExecutor">ReadItemInformationExecutor</see>のインスタンスを初期化します。
        /// </summary>
        /// <param name="executor">通信機能管理担当オブジェクト</param>
        public ReadItemInformationExecutor(CommunicationFunctionManager executor)
        {
            // The manager is fixed here. FunctionManager has no setter.
            functionExecutor = executor;
        }

        /// <summary>
        ///  通信機能アダプターを取得または設定します
        /// </summary>
        public IWpfEddlCommunicateFunction Communication { get; set; }

        /// <summary>
        /// <see cref="CmdType.ReadItemInformation">ReadItemInformation</see>を要求します。
        /// </summary>
        /// <param name="itemIds">情報を要求するアイテムのアイテム ID の配列</param>
        /// <param name="callbackAction">コールバック関数を設定します。</param>
        public void ReadEddlItemInformation(UInt32[] itemIds, Action<IItemBaseInformation[]> callbackAction = null)
        {
            // The command is built before the manager check. With no manager it is dropped,
            // nothing is sent and the callback never runs.
            var communicationFunctionCmd = new ReadItemInformationCmd(Communication, itemIds, callbackAction);
            if (FunctionManager != null)
            {
                FunctionManager.ExecuteFunction(communicationFunctionCmd);
            }
        }
    }
}
