using System;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Hands RefreshUnitRelation requests to the CommunicationFunctionManager given at
    /// construction, each wrapped in a RefreshUnitRelationCmd.
    /// </summary>
    public class RefreshUnitRelationExecutor : EddlCommunicationFuncionExecutor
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
        /// クラス<see cref="RefreshUnitRelationExecutor">RefreshUnitRelationExecutor</see>のインスタンスを初期化します。
        /// </summary>
        /// <param name="executor">通信機能管理担当オブジェクト</param>
        public RefreshUnitRelationExecutor(CommunicationFunctionManager executor)
        {
            // The manager is fixed here. FunctionManager has no setter.
            functionExecutor = executor;
        }

        /// <summary>
        ///  通信機能アダプターを取得または設定します
        /// </summary>
        public IWpfEddlCommunicateFunction Communication { get; set; }

        /// <summary>
        /// <see cref="CmdType.RefreshUnitRelation">RefreshUnitRelation</see>を要求します。
        /// </summary>
        /// <param name="itemIds">更新を要求するアイテムのアイテム ID の配列</param>
        /// <param name="callbackAction">コールバック関数を設定します。</param>
        public void RefreshUnitRelation(UInt32[] itemIds, Action callbackAction = null)
        {
            // The command is built before the manager check. With no manager it is dropped and the
            // callback never runs.
            var communicationFunctionCmd = new RefreshUnitRelationCmd(Communication, itemIds, callbackAction);
            if (FunctionManager != null)
            {
                FunctionManager.ExecuteFunction(communicationFunctionCmd);
            }
        }
    }
}
