/*
 * Request message carrying a sequence of Parameter objects; KnownType registers Parameter with the
 * serializer for this contract.
 */
namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;

    /// <summary>
    /// レポートデータ読み込み要求メッセージ。
    /// </summary>
    [DataContract]
    [KnownType(typeof(Parameter))]
    public class GetDataFromDatasetRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// レポートデータプロパティ。
        /// </summary>
        [DataMember(IsRequired = true)]
        public IEnumerable<Parameter> Parameters { get; set; }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="param">レポートデータリスト。</param>
        public GetDataFromDatasetRequestMessage(List<Parameter> param)
        {
            // The constructor takes a List, but the property is an IEnumerable. The list is stored
            // as it is, and the public setter can later replace it with any sequence.
            this.Parameters = param;
        }
    }
}
