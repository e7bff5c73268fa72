using System.Runtime.Serialization;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Service.Datatypes
{
    /// <summary>
    /// ServiceParameter クラスを表します。
    /// </summary>
    public class ServiceParameter
    {
        /// <summary>
        /// 指定の ID で ServiceParameter クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="id">ID テンプレート文字列。</param>
        public ServiceParameter(string id)
        {
            // No check is made, so a null ID reaches access.Read unchanged.
            ID = id;
        }

        /// <summary>
        /// ID テンプレート文字列を指定します。
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// 取得した値を（<see cref="Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue"/> オブジェクト）で
        /// 指定します。
        /// </summary>
        public DataValue Value { get; set; }

        /// <summary>
        /// 取得した時に発生したエラーを示す Fdt.Dtm.DataAccess.DataAccessErrorInfo オブジェクトを指定します。
        /// </summary>
        public DataAccessErrorInfo ErrorInfo { get; set; }

        /// <summary>
        /// 指定したパラメータから値を取得します。
        /// </summary>
        /// <param name="access">値を取得する <see cref="Welbetor.IA.Service.Datatypes.IParameterAccess"/> オブジェクト。</param>
        /// <returns>取得が成功したかどうかを true / false で返します。</returns>
        public virtual bool Read(IParameterAccess access)
        {
            // Value and ErrorInfo are always overwritten with the latest result, so an earlier
            // read's value does not survive a failed read. A null result from access throws here.
            var result = access.Read(ID);
            ErrorInfo = result.ErrorInfo;
            Value = result.Value;

            // Success needs both a value and no error info; a value returned alongside an error
            // still counts as failure. The casts to object force reference comparison, so any ==
            // overload on DataValue or DataAccessErrorInfo is bypassed.
            return ((object)Value != null && (object)ErrorInfo == null);
        }
    }

    /// <summary>
    /// ReadResult クラスを表します。
    /// </summary>
    [DataContract]
    [KnownType(typeof(DataValue))]
    [KnownType(typeof(DataAccessErrorInfo))]
    public class ReadResult
    {
        /// <summary>
        /// 取得した値を（<see cref="Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue"/> オブジェクト）で
        /// 指定します。
        /// </summary>
        [DataMember]
        public DataValue Value { get; set; }

        /// <summary>
        /// 取得した時に発生したエラーを示す Fdt.Dtm.DataAccess.DataAccessErrorInfo オブジェクトを指定します。
        /// </summary>
        [DataMember]
        public DataAccessErrorInfo ErrorInfo { get; set; }
    }
}
