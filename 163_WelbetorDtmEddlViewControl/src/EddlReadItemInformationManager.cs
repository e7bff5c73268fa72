/*
 * Queues ReadItemInformation requests on the inherited communication manager, wrapping each one in
 * a ReadItemInformationCmd.
 */
using System;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl
{
    public class EddlReadItemInformationManager : EddlCommunicationManager<ReadItemInformationCmd>
    {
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
            // Communication is read at call time. If it is null, the command's Execute reports
            // failure and no items are collected.
            var readItemInformationCmd = new ReadItemInformationCmd(Communication, itemIds, callbackAction);
            ExecuteFunction(readItemInformationCmd);
        }

    }
}
