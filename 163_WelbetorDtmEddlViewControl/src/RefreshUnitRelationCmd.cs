/*
 * A command object for the RefreshUnitRelation function. Execute sends the item ids through
 * Communication, and the reply, which carries no data, sets the success and completion flags.
 * OnFinish then runs the caller's parameterless callback asynchronously. The command is
 * non-blocking, and IsSameCmd matches only this same command.
 */
using System;
using System.Linq;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// <see cref="IEddlCommunicationCmd"/>の実装クラスです。
    /// <para>
    ///   Eddlの通信機能である<see cref="CmdType.RefreshUnitRelation">RefreshUnitRelation</see>
    ///   を行うオブジェクト。
    /// </para>
    /// </summary>
    public class RefreshUnitRelationCmd : CommunicationFunctionCmd
    {
        #region Private Fields

        /// <summary>
        ///  指定したアイテム（出力を更新するVariable、計算式を含んだ第１メニュー等）を取得する ID を含んだ配列へのポインタを指定する
        /// </summary>
        uint[] itemIds;

        /// <summary>
        /// 関数が成功したかどうかを確認する値を格納する要素を確認する値を格納する要素
        /// </summary>
        bool isSuccess;

        /// <summary>
        /// The caller's callback, which takes no arguments. It may be null.
        /// </summary>
        Action callbackAction;

        #endregion Private Fields

        /// <summary>
        ///  DTMのミドルウェアコンポーネントとの通信機能を実行するインターフェイスを表す4取得します。
        /// </summary>
        public IWpfEddlCommunicateFunction Communication { get; private set; }

        /// <summary>
        /// クラス<see cref="RefreshUnitRelationCmd">RefreshUnitRelationCmd</see>のインスタンスを初期化を行います。
        /// </summary>
        /// <param name="communication">DTMのミドルウェアコンポーネントとの通信機能を実行するインターフェイス</param>
        /// <param name="itemIds">ID配列</param>
        /// <param name="callbackAction">コールバック関数</param>
        public RefreshUnitRelationCmd(IWpfEddlCommunicateFunction communication, UInt32[] itemIds, Action callbackAction)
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
        /// <see cref="RefreshUnitRelationCmd”>RefreshUnitRelationCmdダイアログの通信が成功かどうかを確認する値を取得または設定します</see>。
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
        /// <see cref="RefreshUnitRelationCmd”>RefreshUnitRelationCmdダイアログのEddlの通信機能である<see cref="CmdType.RefreshUnitRelation(uint[], string)">RefreshUnitRelation</see>を実行します。
        /// </summary>
        /// <returns> 通信機能が設定されているならtrue</returns>
        bool isCommplelted = false;
        public override bool Execute()
        {
            // Reset before sending, so IsCommplelted reads false until the reply arrives.
            isCommplelted = false;
            if (Communication != null)
            {
                Communication.RefreshUnitRelation(ItemIds, () =>
                {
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
                // BeginInvoke runs the callback asynchronously on a thread-pool thread.
                callbackAction.BeginInvoke(null, null);
            }
        }
        public override bool IsSameCmd(IEddlCommunicationCmd cmd)
        {
            // A command of another type casts to null and so does not match.
            return ( cmd as RefreshUnitRelationCmd) == this ;
        }

        public override string ToString()
        {
            // For example, CmdId 3 with ids {20, 21} gives "3 : RefreshUnitRelation() -> 20,21".
            var idsStr = string.Join(",", this.itemIds.Select(i => i.ToString()));
            return string.Format("{0} : {1} -> {2}", this.CmdId.ToString(), "RefreshUnitRelation()", idsStr);
        }

        public override bool IsBlockingCmd { get { return false; } }
    }

}
