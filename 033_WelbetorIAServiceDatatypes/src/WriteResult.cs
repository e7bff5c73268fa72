using System.Runtime.Serialization;
using Fdt.Dtm.DataAccess;

namespace Welbetor.IA.Service.Datatypes
{
    /// <summary>
    /// WriteResult クラスを表します。
    /// </summary>
    [DataContract]
    [KnownType(typeof(DataAccessErrorInfo))]
    public class WriteResult
    {
        /// <summary>
        /// 書き込みの成功/失敗を bool(True/False)で指定します。
        /// </summary>
        [DataMember]
        public bool Result { get; set; }

        /// <summary>
        /// 書き込んだ時に発生したエラーを示す Fdt.Dtm.DataAccess.DataAccessErrorInfo オブジェクトを指定します。
        /// </summary>
        [DataMember]
        public DataAccessErrorInfo ErrorInfo { get; set; }
    }
}
