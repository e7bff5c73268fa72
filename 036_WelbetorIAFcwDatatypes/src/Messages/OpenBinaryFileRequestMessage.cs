/*
 * Sends raw binary data to be opened as a file. The byte array is stored by reference, not copied.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class OpenBinaryFileRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="data">バイナリデータ。</param>
        public OpenBinaryFileRequestMessage(byte[] data) 
        {
            // The caller's array is shared, so any change to it before serialization is what gets
            // sent.
            this.Data = data;
        }

        #endregion

        #region Property

        [DataMember(IsRequired = true)]
        public byte[] Data { get; set; }

        #endregion
    }
}
