/*
 * Returns a FluidOperatingRangeInfo from the FluidOperatingRangeSetup namespace as the single
 * required member. The constructor stores the argument unchanged. On deserialization the property
 * is filled directly, and the constructor is not called.
 */
using Welbetor.IA.Fcw.Datatypes.FluidOperatingRangeSetup;
using System.Runtime.Serialization;


namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetOperatingRangeSetupInfoResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='operatingRangeInfo'>運転レンジパラメータ情報。</param>
        public GetOperatingRangeSetupInfoResponseMessage(FluidOperatingRangeInfo operatingRangeInfo)
        {
            this.OperatingRangeInfo = operatingRangeInfo;
        }

        #endregion

        #region Property

        [DataMember(IsRequired = true)]
        public FluidOperatingRangeInfo OperatingRangeInfo { get; set; }

        #endregion
    }
}
