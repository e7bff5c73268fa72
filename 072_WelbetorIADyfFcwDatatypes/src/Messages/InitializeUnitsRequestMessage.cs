/*
 * Request message carrying a single required BusID string; its response type,
 * InitializeUnitsResponseMessage, has no members.
 */
namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 単位キャッシュファイル初期化要求メッセージ。
    /// </summary>
    [DataContract]
    public class InitializeUnitsRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// BusIDプロパティ。
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BusID { get; set; }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="busID">ユーザーがEDT上の物性セットアップでセットしたBusID。</param>
        public InitializeUnitsRequestMessage(string busID)
        {
            // The string is stored without any check, so an empty or null value is passed on as
            // given.
            this.BusID = busID;
        }
    }
}
