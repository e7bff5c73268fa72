namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// レポートデータ書き込み応答メッセージ。
    /// </summary>
    [DataContract]
    public class SaveDataToDatasetResponseMessage : FcwResponseMessage
    {
    }
}
