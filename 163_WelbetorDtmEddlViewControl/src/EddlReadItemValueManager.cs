/*
 * Queues GetItemValue requests on the inherited communication manager. Each symbol list, callback
 * and DragonX flag is wrapped in a ReadItemValueCmd.
 */
using System;
using System.Collections.Generic;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure.DtmMessages;

namespace Welbetor.Dtm.EddlViewControl
{
    public class EddlReadItemValueManager : EddlCommunicationManager<ReadItemValueCmd>
    {
        #region Private Fields

        #endregion Private Fields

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
            // The Communication current now travels with the command. If it is null or reports no
            // connection when the command runs, the command records an error and its result
            // dictionaries stay empty.
            var readValueCmd = new ReadItemValueCmd(Communication, symNames, callbackAction, useDragonX);
            ExecuteFunction(readValueCmd);
        }
    }
}
