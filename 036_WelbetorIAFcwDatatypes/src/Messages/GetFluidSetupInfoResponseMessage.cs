/*
 * Returns the fluid setup as a single required FluidSetupInformation member. The value placed in
 * the message is exactly the constructor argument. The deserializer does not run this constructor;
 * it fills the property directly.
 */
using Welbetor.IA.Fcw.Calculations.Datatypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetFluidSetupInfoResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='fluidSetupInfo'>流体設定情報。</param>
        public GetFluidSetupInfoResponseMessage(FluidSetupInformation fluidSetupInfo)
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
