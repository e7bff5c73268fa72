/*
 * Request message carrying a required sequence of Parameter objects; the matching
 * SaveDataToDatasetResponseMessage has no members.
 */
namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;

    /// <summary>
    /// レポートデータ書き込み要求メッセージ。
    /// </summary>
    [DataContract]
    [KnownType(typeof(Parameter))]
    public class SaveDataToDatasetRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// レポートデータプロパティ。
        /// </summary>
        [DataMember(IsRequired = true)]
        public IEnumerable<Parameter> Parameters { get; set; }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="param">レポートデータ。</param>
        public SaveDataToDatasetRequestMessage(List<Parameter> param)
        {
            // Holds the list reference, not a copy, so the values serialized are those in the list
            // at that moment.
            this.Parameters = param;
        }
    }
}
