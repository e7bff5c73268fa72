/*
 * Sends a FluidSetupInformation as the input for initializing the isentropic value and reference
 * density. The constructor stores the argument unchanged. The reply declares no data of its own.
 */
using Welbetor.IA.Fcw.Calculations.Datatypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class InitializeIsentropicValAndRefDensValueRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='fluidSetupInfo'>流体設定情報。</param>
        public InitializeIsentropicValAndRefDensValueRequestMessage(FluidSetupInformation fluidSetupInfo)
        {
            this.FluidSetupInfo = fluidSetupInfo;
        }

        #endregion

        #region Property

        [DataMember(IsRequired = true)]
        public FluidSetupInformation FluidSetupInfo { get; set; }

        #endregion
    }
}
