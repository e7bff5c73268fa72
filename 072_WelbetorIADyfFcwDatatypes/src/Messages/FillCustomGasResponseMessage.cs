namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 気体写像用基準圧縮係数応答メッセージ。
    /// </summary>
    [DataContract]
    public class FillCustomGasResponseMessage : FcwResponseMessage
    {
    }
}
