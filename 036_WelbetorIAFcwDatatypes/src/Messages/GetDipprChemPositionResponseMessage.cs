/*
 * Returns an FcwResultInfo together with the DIPPR chemical position. Both members are required,
 * so a reply that lacks either element fails to deserialize.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetDipprChemPositionResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public GetDipprChemPositionResponseMessage(FcwResultInfo result, int chemPos)
        {
            this.FcwResultInfo = result;
            // ChemPos is a plain int. This type gives its values no meaning, so callers should
            // read FcwResultInfo before relying on it.
            ChemPos = chemPos;
        }

        /// <summary>
        /// Fcw実行結果情報。
        /// </summary>
        [DataMember(IsRequired = true)]
        public FcwResultInfo FcwResultInfo { get; set; }

        /// <summary>
        /// DIPPRChemPos
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ChemPos { get; set; }
    }
}
