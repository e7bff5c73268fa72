/*
 * Sends a FluidSetupInformation to be applied as the fluid setup. The same type is returned by
 * GetFluidSetupInfoResponseMessage and is required here.
 */
using Welbetor.IA.Fcw.Calculations.Datatypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SetFluidSetupInfoRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='fluidSetupInfo'>流体設定情報。</param>
        public SetFluidSetupInfoRequestMessage(FluidSetupInformation fluidSetupInfo)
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
