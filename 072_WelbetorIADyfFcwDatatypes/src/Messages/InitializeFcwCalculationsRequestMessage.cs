namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// FCW演算ライブラリインターフェース初期化メソッド要求メッセージ。
    /// </summary>
    [DataContract]
    public class InitializeFcwCalculationsRequestMessage : FcwRequestMessage
    {
    }
}
