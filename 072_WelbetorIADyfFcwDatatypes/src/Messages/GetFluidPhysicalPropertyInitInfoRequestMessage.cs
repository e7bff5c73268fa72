namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 物性値初期情報要求メッセージ。
    /// </summary>
    [DataContract]
    public class GetFluidPhysicalPropertyInitInfoRequestMessage : FcwRequestMessage
    {
    }
}
