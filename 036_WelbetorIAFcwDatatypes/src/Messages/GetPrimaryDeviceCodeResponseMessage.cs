/*
 * Returns a device code as a plain int together with a PrimaryElementSetupInformation.
 */
using Welbetor.IA.Fcw.Calculations.Datatypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetPrimaryDeviceCodeResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="deviceCode">装置コード。</param>
        /// <param name="primaryElementInfo">１次素子の設定情報。</param>
        public GetPrimaryDeviceCodeResponseMessage(int deviceCode,
            PrimaryElementSetupInformation primaryElementInfo)
        {
            // Stored as given, with no range check. Any int, including zero or a negative value,
            // is carried unchanged.
            this.DeviceCode = deviceCode;
            this.PrimaryElementInfo = primaryElementInfo;
        }

        #endregion

        #region Property

        [DataMember(IsRequired = true)]
        public int DeviceCode { get; set; }

        /// <summary>
        /// This is the same type the request sends, so callers can compare or reuse the returned
        /// setup.
        /// </summary>
        [DataMember(IsRequired = true)]
        public PrimaryElementSetupInformation PrimaryElementInfo { get; set; }
        
        #endregion
    }
}
