/*
 * Queues RefreshUnitRelation requests on the inherited communication manager, wrapping the item
 * ids and callback in a RefreshUnitRelationCmd.
 */
using System;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl
{
    public class EddlRefreshUnitRelationManager : EddlCommunicationManager<RefreshUnitRelationCmd>
    {
        /// <summary>
        ///  通信機能アダプターを取得または設定します
        /// </summary>
        public IWpfEddlCommunicateFunction Communication { get; set; }

        /// <summary>
        /// <see cref="CmdType.RefreshUnitRelation">RefreshUnitRelation</see>を要求します。
        /// </summary>
        /// <param name="itemIds">更新を要求するアイテムのアイテム ID の配列</param>
        /// <param name="callbackAction">コールバック関数を設定します。</param>
        public void RefreshUnitRelation(uint[] itemIds, Action callbackAction = null)
        {
            // Communication is captured now. If it is null when the command runs, Execute returns
            // false at once.
            var refreshUnitRelationCmd = new RefreshUnitRelationCmd(Communication, itemIds, callbackAction);
            ExecuteFunction(refreshUnitRelationCmd);
        }

    }
}
