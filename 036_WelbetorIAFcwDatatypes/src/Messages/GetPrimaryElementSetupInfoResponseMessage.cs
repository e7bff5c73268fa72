/*
 * Returns the primary element setup as the single required member. The constructor stores the
 * argument without checks. The receiving serializer sets the property directly, without running
 * this constructor.
 */
using Welbetor.IA.Fcw.Calculations.Datatypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetPrimaryElementSetupInfoResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='primaryElementSetupInfo'> 設定情報(一次素子情報)</param>
        public GetPrimaryElementSetupInfoResponseMessage(PrimaryElementSetupInformation primaryElementSetupInfo)
        {
            this.PrimaryElementSetupInfo = primaryElementSetupInfo;
        }

        #endregion

        #region Property

        [DataMember(IsRequired = true)]
        public PrimaryElementSetupInformation PrimaryElementSetupInfo { get; set; }

        #endregion
    }
}
