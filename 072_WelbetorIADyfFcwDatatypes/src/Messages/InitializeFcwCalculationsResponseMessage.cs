namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// FCW Calculation Library Interface Initialize応答メッセージ。
    /// </summary>
    [DataContract]
    public class InitializeFcwCalculationsResponseMessage : FcwResponseMessage
    {
    }
}
