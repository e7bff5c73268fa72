/*
 * Sends a PhysicalPropertySetupInformation to ask for transmitter parameters. The reply returns an
 * int and the same setup type.
 */
using Welbetor.IA.Fcw.Calculations.Datatypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    /// <summary>
    /// KnownType registers PhysicalPropertySetupInformation with the serializer for this contract,
    /// so the serializer can resolve that type wherever the contract refers to it.
    /// </summary>
    [DataContract]
    [KnownType(typeof(PhysicalPropertySetupInformation))]
    public class GetXmtrParamRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="physicalPropertySetupInfo">物性演算設定情報。</param>
        public GetXmtrParamRequestMessage(PhysicalPropertySetupInformation physicalPropertySetupInfo)
        {
            this.PhysicalPropertySetupInfo = physicalPropertySetupInfo;
        }

        #endregion

        #region Property

        [DataMember(IsRequired = true)]
        public PhysicalPropertySetupInformation PhysicalPropertySetupInfo { get; set; }

        #endregion
    }
}
