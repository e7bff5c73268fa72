/*
 * Sends a target file path and a CultureInfo for saving a report. Both are required members, and
 * this type stores them without applying or checking either.
 */
using System.Runtime.Serialization;
using System.Globalization;


namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SaveReportRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='filePath'>ファイルパス。</param>
        /// <param name='cultureInfo'>カルチャ情報。</param>
        public SaveReportRequestMessage(string filePath, CultureInfo cultureInfo)
        {
            this.FilePath = filePath;
            // The culture travels with the request rather than being taken from the receiver's
            // current thread culture.
            this.CultureInfo = cultureInfo;
        }

        #endregion

        #region Property

        [DataMember(IsRequired = true)]
        public string FilePath { get; set; }

        [DataMember(IsRequired = true)]
        public CultureInfo CultureInfo { get; set; }

        #endregion
    }
}
