/*
 * Request message holding a required sequence of Parameter objects; it is listed among
 * FcwRequestMessage's known types.
 */
namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;

    /// <summary>
    /// 単位取得要求メッセージ。
    /// </summary>
    [KnownType(typeof(Parameter))]
    [DataContract]
    public class GetUnitsRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// 物性パラメータプロパティ。
        /// </summary>
        [DataMember(IsRequired = true)]
        public IEnumerable<Parameter> Parameters { get; set; }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="param">物性パラメータ。</param>
        public GetUnitsRequestMessage(List<Parameter> param)
        {
            // The List passed in is kept as the IEnumerable value without a copy, so later edits
            // to that list change what gets serialized.
            Parameters = param;
        }
    }
}
