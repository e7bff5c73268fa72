/*
 * Sends a file path from which parameters are to be loaded. This type only carries the string and
 * does not check that the path exists or is well formed.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class LoadParametersRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='filePath'>読みだしファイルパス。</param>
        public LoadParametersRequestMessage(string filePath)
        {
            // A null path still passes IsRequired on deserialization, because the element is
            // present but nil.
            this.FilePath = filePath;
        }

        #endregion

        #region Property

        [DataMember(IsRequired = true)]
        public string FilePath { get; set; }

        #endregion
    }
}
