/*
 * Response type paired with GetUnitsRequestMessage and shaped the same way: one required sequence
 * of Parameter objects.
 */
namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;

    /// <summary>
    /// 単位取得応答メッセージ。
    /// </summary>
    [KnownType(typeof(Parameter))]
    [DataContract]
    public class GetUnitsResponseMessage : FcwResponseMessage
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
        public GetUnitsResponseMessage(List<Parameter> param)
        {
            // Keeps the caller's list reference; the property setter can later replace it with any
            // IEnumerable.
            Parameters = param;
        }
    }
}
