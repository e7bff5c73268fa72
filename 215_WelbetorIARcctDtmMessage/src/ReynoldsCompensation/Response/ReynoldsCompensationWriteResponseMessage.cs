/*
 * Serializable reply to the coefficient write. It adds only a success flag to the base response,
 * and that flag stays false unless it is set.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.ReynoldsCompensation.Response
{
    /// <summary>
    /// レイノルズ数補正係数係数K#書込み応答メッセージ
    /// </summary>
    [DataContract]
    public class ReynoldsCompensationWriteResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// データ取得成功可否フラグ
        /// </summary>
        [DataMember]
        public bool IsSuccessed
        {
            get;
            set;
        }
    }
}
