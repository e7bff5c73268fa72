/*
 * Request message carrying one OperatingRangeInformation. FcwRequestMessage lists it as a known
 * type, so it can be sent where the base type is declared.
 */
namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Runtime.Serialization;

    using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

    /// <summary>
    /// モード情報取得要求メッセージ。
    /// </summary>
    [DataContract]
    public class CalcUIPhysicalRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// レンジプロパティ。
        /// </summary>
        [DataMember(IsRequired = true)]
        public OperatingRangeInformation OperatingRangeInfo { get; set; }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="operatingRangeInfo">レンジ情報。</param>
        public CalcUIPhysicalRequestMessage(OperatingRangeInformation operatingRangeInfo)
        {
            // Stores the given object as it is; IsRequired makes deserialization fail when the
            // payload leaves this member out.
            this.OperatingRangeInfo = operatingRangeInfo;
        }
    }
}
