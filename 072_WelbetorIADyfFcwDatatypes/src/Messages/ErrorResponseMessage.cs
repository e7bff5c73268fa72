/*
 * Response message carrying an error text. Error has a private setter, so only the constructor or
 * the deserializer can set it.
 */
namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// エラー応答メッセージ。
    /// </summary>
    [DataContract]
    public class ErrorResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// エラーメッセージプロパティ。
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Error { get; private set; }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="error">エラーメッセージ。</param>
        public ErrorResponseMessage(string error)
        {
            // A null or empty text is stored as given.
            this.Error = error;
        }
    }
}
