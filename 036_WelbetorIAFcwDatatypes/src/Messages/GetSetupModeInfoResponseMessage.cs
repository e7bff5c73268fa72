/*
 * Returns a SetupModeInformation as the single required member. The constructor assigns the
 * argument unchanged. On deserialization the property is set without the constructor running.
 */
using Welbetor.IA.Fcw.Calculations.Datatypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetSetupModeInfoResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='setupModeInfo'> 設定モード情報</param>
        public GetSetupModeInfoResponseMessage(SetupModeInformation setupModeInfo)
        {
            this.SetupModeInfo = setupModeInfo;
        }

        #endregion

        #region Property

        [DataMember(IsRequired = true)]
        public SetupModeInformation SetupModeInfo { get; set; }

        #endregion
    }
}
