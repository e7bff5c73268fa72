/*
 * Response message returning a sequence of Parameter objects, shaped like its request counterpart;
 * Parameters must be present in the payload.
 */
namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;

    /// <summary>
    /// レポートデータ読み込み応答メッセージ。
    /// </summary>
    [DataContract]
    [KnownType(typeof(Parameter))]
    public class GetDataFromDatasetResponseMessage : FcwResponseMessage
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
        public GetDataFromDatasetResponseMessage(List<Parameter> param)
        {
            // Stores the list reference without copying it; a null list is accepted here.
            this.Parameters = param;
        }
    }
}
