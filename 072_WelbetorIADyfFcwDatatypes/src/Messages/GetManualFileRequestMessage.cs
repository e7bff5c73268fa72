namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 解説書ファイル情報要求メッセージ。
    /// </summary>
    [DataContract]
    public class GetManualFileRequestMessage : FcwRequestMessage
    {
    }
}
