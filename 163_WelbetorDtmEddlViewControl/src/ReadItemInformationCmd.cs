/*
 * A command object for the ReadItemInformation function. Execute sends the item ids through
 * Communication, and the reply callback appends the returned items and sets the completion flag
 * that IsCommplelted exposes. OnFinish then passes a copy of the collected items to the caller's
 * callback asynchronously. The command is non-blocking and never reports itself as the same as
 * another command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// <see cref="IEddlCommunicationCmd"/>の実装クラスです。
    /// <para>
    ///   Eddlの通信機能である<see cref="CmdType.ReadItemInformation">ReadItemInformation</see>
    ///   を行うオブジェクト。
    /// </para>
    /// </summary>
    public class ReadItemInformationCmd : CommunicationFunctionCmd
    {
        #region Private Fields

        /// <summary>
        ///  指定したアイテム（第 1メニュー、メソッド等）を取得する ID を含んだ配列へのポインタを指定する
        /// </summary>
        uint[] itemIds;

        /// <summary>
        /// 関数が成功したかどうかを確認する値を格納する要素を確認する値を格納する要素
        /// </summary>
        bool isSuccess;

        /// <summary>
        /// The caller's callback. It may be null, in which case OnFinish skips it.
        /// </summary>
        Action<IItemBaseInformation[]> callbackAction;

        /// <summary>
        /// Starts empty, so a reply with no items leaves the callback with an empty array.
        /// </summary>
        private List<IItemBaseInformation> itemInfos = new List<IItemBaseInformation>();
        #endregion Private Fields

        /// <summary>
        ///  DTMのミドルウェアコンポーネントとの通信機能を実行するインターフェイスを表す4取得します。
        /// </summary>
        public IWpfEddlCommunicateFunction Communication { get; private set; }

        /// <summary>
        /// クラス<see cref="ReadItemInformationCmd">ReadItemInformationCmd</see>のインスタンスを初期化を行います。
        /// </summary>
        /// <param name="communication">DTMのミドルウェアコンポーネントとの通信機能を実行するインターフェイス</param>
        /// <param name="itemIds">ID配列</param>
        /// <param name="callbackAction">コールバック関数</param>
        public ReadItemInformationCmd(IWpfEddlCommunicateFunction communication, UInt32[] itemIds, Action<IItemBaseInformation[]> callbackAction)
        {
            Communication = communication;
            this.itemIds = itemIds;
            this.callbackAction = callbackAction;
        }

        /// <summary>
        ///  ID配列を取得します。
        /// </summary>
        public UInt32[] ItemIds
        {
            get
            {
                return itemIds;
            }
        }

        /// <summary>
        /// <see cref="ReadItemInformationCmd”>ReadItemInformationCmdダイアログの通信が成功かどうかを確認する値を取得または設定します</see>。
        /// </summary>
        public bool IsSuccess
        {
            get
            {
                return isSuccess;
            }

            set
            {
                isSuccess = value;
            }
        }

        /// <summary>
        ///  アイテムの情報を取得します。
        /// </summary>
        public List<IItemBaseInformation> ItemInfos
        {
            get
            {
                return itemInfos;
            }
        }

        /// <summary>
        /// <see cref="ReadItemInformationCmd”>ReadItemInformationCmdダイアログのEddlの通信機能である<see cref="CmdType.ReadItemInformation(uint[], string)">ReadItemInformation</see>を実行します。
        /// </summary>
        /// <returns> 通信機能が設定されているならtrue</returns>
        bool isCommplelted = false;
        public override bool Execute()
        {
            // Reset before sending, so IsCommplelted reads false until the reply arrives.
            isCommplelted = false;
            if (Communication != null)
            {
                Communication.ReadEddlItemInformation(ItemIds, (IItemBaseInformation[] items) =>
                { 
                    // A null or empty reply still counts as success. It just adds no items.
                    if (items != null && items.Length > 0)
                    {
                        itemInfos.AddRange(items);
                    }
                    IsSuccess = true;
                    isCommplelted = true;
                });
                return true;
            }
            else
            {
                // With no communication, the command is marked complete at once and returns false,
                // and IsSuccess stays false.
                isCommplelted = true;
                return false;
            }

        }

        public override bool IsCommplelted { get { return this.isCommplelted; } }

        public override void OnFinish()
        {
            base.OnFinish();
            if (callbackAction != null)
            {
                // ToArray hands the callback a separate array, and BeginInvoke runs it
                // asynchronously.
                callbackAction.BeginInvoke(ItemInfos.ToArray(), null, null);
            }
        }
        public override bool IsSameCmd(IEddlCommunicationCmd cmd)
        {
            // Always false, so no other command is ever treated as a duplicate of this one.
            return false;
        }

        public override string ToString()
        {
            // For example, CmdId 5 with ids {10, 11} gives "5 : ReadEddlItemInformation() ->
            // 10,11".
            var idsStr = string.Join(",", this.itemIds.Select(i => i.ToString()));
            return string.Format("{0} : {1} -> {2}", this.CmdId.ToString(), "ReadEddlItemInformation()", idsStr);
        }

        public override bool IsBlockingCmd { get { return false; } }
    }

}
