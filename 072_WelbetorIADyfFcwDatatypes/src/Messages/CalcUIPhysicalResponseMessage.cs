/*
 * Response message returning an OperatingRangeInformation together with an integer result. Both
 * members are marked IsRequired, so a payload missing either one fails to deserialize.
 */
namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Runtime.Serialization;

    using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

    /// <summary>
    /// モード情報取得応答メッセージ。
    /// </summary>
    [DataContract]
    public class CalcUIPhysicalResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// レンジプロパティ。
        /// </summary>
        [DataMember(IsRequired = true)]
        public OperatingRangeInformation OperatingRangeInfo { get; set; }

        /// <summary>
        /// 返却値プロパティ。
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ReturnValue { get; set; }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="operatingRangeInfo">レンジ情報。</param>
        /// <param name="returnValue">返却値。</param>
        public CalcUIPhysicalResponseMessage(OperatingRangeInformation operatingRangeInfo, int returnValue)
        {
            this.OperatingRangeInfo = operatingRangeInfo;
            // Stored without any check, so any int value is kept.
            this.ReturnValue = returnValue;
        }
    }
}
