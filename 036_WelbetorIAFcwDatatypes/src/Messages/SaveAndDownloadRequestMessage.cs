/*
 * Parameterless request to save and download. It declares no data members of its own.
 */
using System.Runtime.Serialization;


namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SaveAndDownloadRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public SaveAndDownloadRequestMessage()
        {
        }

        #endregion
    }
}
