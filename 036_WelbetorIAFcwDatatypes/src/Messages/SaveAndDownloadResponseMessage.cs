/*
 * Reply to the save and download request. It declares no data members of its own.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SaveAndDownloadResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public SaveAndDownloadResponseMessage()
        {
        }

        #endregion
    }
}
