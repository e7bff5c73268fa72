namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 単位キャッシュファイル初期化応答メッセージ。
    /// </summary>
    [DataContract]
    public class InitializeUnitsResponseMessage : FcwResponseMessage
    {
    }
}
