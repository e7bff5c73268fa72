using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.Dtm.CondensedStatus.Infrastructure
{
    /// <summary>
    /// 通信設定
    /// </summary>
    [DataContract]
    public class CondensedStatusCommunicationSetting
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CondensedStatusCommunicationSetting()
        {
            // Both options default to on; CommandList starts empty rather than null.
            this.IsSendCmd526Constantly = true;
            this.IsBasedOnFCGSample = true;
            this.CommandList = new List<CondensedStatusCommandInfo>();
        }

        /// <summary>
        /// 常時状態変化連絡コマンドを送信するかどうか
        /// </summary>
        [DataMember]
        public bool IsSendCmd526Constantly { get; set; }

        /// <summary>
        /// FCGに同期して送るかどうか
        /// </summary>
        [DataMember]
        public bool IsBasedOnFCGSample { get; set; }

        /// <summary>
        /// プロセス変数を選択するかどうか (set by device models whose process variables are selectable)
        /// </summary>
        [DataMember]
        public bool IsSelectProcessVariable { get; set; }

        /// <summary>
        /// コマンド情報リスト
        /// </summary>
        [DataMember]
        public List<CondensedStatusCommandInfo> CommandList { get; set; }
    }

    /// <summary>
    /// コマンド情報
    /// </summary>
    [DataContract]
    public class CondensedStatusCommandInfo
    {
        /// <summary>
        /// コマンド番号
        /// </summary>
        [DataMember]
        public short Number { get; set; }
        /// <summary>
        /// 操作
        /// </summary>
        [DataMember]
        public CondensedStatusOperation Operation { get; set; }
        /// <summary>
        /// トランザクション情報のリスト
        /// </summary>
        [DataMember]
        public CondensedStatusTransactionInfo[] Transactions { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="number"></param>
        /// <param name="operation"></param>
        /// <param name="numOfTransaction"></param>
        public CondensedStatusCommandInfo(
            short number,
            CondensedStatusOperation operation,
            short numOfTransaction)
        {
            this.Number = number;
            this.Operation = operation;
            // The slots are null until filled; the constructor creates no transaction objects.
            this.Transactions = new CondensedStatusTransactionInfo[numOfTransaction];
        }
    }

    /// <summary>
    /// トランザクション情報
    /// </summary>
    [DataContract]
    public class CondensedStatusTransactionInfo
    {
        /// <summary>
        /// トランザクション番号
        /// </summary>
        [DataMember]
        public short Number { get; set; }
        /// <summary>
        /// リクエストデータ
        /// </summary>
        [DataMember]
        public byte[] RequestData { get; set; }
        /// <summary>
        /// レスポンスデータ
        /// </summary>
        [DataMember]
        public byte[] ResponseData { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="number">トランザクション番号</param>
        public CondensedStatusTransactionInfo(
            short number, short reqSize = 2, short respSize = 255)
        {
            this.Number = number;
            // The request defaults to 2 bytes, exactly the start index and size that
            // SetReqRespCommonData writes.
            this.RequestData = new byte[reqSize];
            this.ResponseData = new byte[respSize];
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="number">トランザクション</param>
        /// <param name="startIdx">読み込み開始位置</param>
        /// <param name="dataSize">読み込みサイズ</param>
        public CondensedStatusTransactionInfo(
            short number, short reqSize, short respSize,
            byte startIdx, byte dataSize)
        {
            this.Number = number;
            this.RequestData = new byte[reqSize];
            this.ResponseData = new byte[respSize];
            // Needs reqSize and respSize of at least 2, otherwise the writes into index 0 and 1
            // throw IndexOutOfRangeException.
            this.SetReqRespCommonData(startIdx, dataSize);
        }

        /// <summary>
        /// リクエストとレスポンスに共通する読み込み情報をセット
        /// </summary>
        /// <param name="startIdx">読み込み開始位置</param>
        /// <param name="dataSize">読み込みサイズ</param>
        public void SetReqRespCommonData(
            byte startIdx, byte dataSize)
        {
            // Request and response both start with the same start index and data size, in that
            // order.
            this.RequestData[0] = startIdx;
            this.RequestData[1] = dataSize;
            this.ResponseData[0] = startIdx;
            this.ResponseData[1] = dataSize;
        }
    }
}
