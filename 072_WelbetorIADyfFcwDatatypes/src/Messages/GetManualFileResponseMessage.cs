namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 解説書ファイル情報応答メッセージ。
    /// </summary>
    [DataContract]
    public class GetManualFileResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// 解説書ファイル情報プロパティ。
        /// </summary>
        [DataMember]
        public byte[] Data { get; set; }
    }
}
