/*
 * Request message carrying one OperatingRangeInformation and registered as a known type on
 * FcwRequestMessage. Its response type, FillCustomGasResponseMessage, has no members.
 */
namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Runtime.Serialization;

    using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

    /// <summary>
    /// 基準圧縮係数要求メッセージ。
    /// </summary>
    [DataContract]
    public class FillCustomGasRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// レンジ情報プロパティ。
        /// </summary>
        [DataMember(IsRequired = true)]
        public OperatingRangeInformation OperatingRangeInfo { get; set; }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="operatingRangeInfo">レンジ情報。</param>
        public FillCustomGasRequestMessage(OperatingRangeInformation operatingRangeInfo)
        {
            // Stored by reference; the member is required, so it must be present in any serialized
            // payload.
            this.OperatingRangeInfo = operatingRangeInfo;
        }
    }
}
