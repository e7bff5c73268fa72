/*
 * Returns the report content as a single required string. The string is stored as given; null and
 * empty are not rejected.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SaveReportResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='data'>レポートデータ</param>
        public SaveReportResponseMessage(string data)
        {
            this.Data = data;
        }

        #endregion

        #region Property

        [DataMember(IsRequired = true)]
        public string Data { get; set; }

        #endregion
    }
}
