/*
 * Sends a primary element setup and a device name to ask for a device code. The reply returns the
 * code together with a PrimaryElementSetupInformation, so that type travels in both directions.
 */
using Welbetor.IA.Fcw.Calculations.Datatypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetPrimaryDeviceCodeRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="primaryElementInfo">１次素子の設定情報。</param>
        /// <param name="primaryDeviceName">１次素子装置名。</param>
        public GetPrimaryDeviceCodeRequestMessage(PrimaryElementSetupInformation primaryElementInfo,
            string primaryDeviceName)
        {
            // Both arguments are stored as given. A null or empty device name is not rejected
            // here.
            this.PrimaryElementInfo = primaryElementInfo;
            this.PrimaryDeviceName = primaryDeviceName;
        }

        #endregion

        #region Property

        [DataMember(IsRequired = true)]
        public PrimaryElementSetupInformation PrimaryElementInfo { get; set; }

        /// <summary>
        /// Required means the element must be present. A nil string still passes deserialization.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PrimaryDeviceName { get; set; }

        #endregion
    }
}
