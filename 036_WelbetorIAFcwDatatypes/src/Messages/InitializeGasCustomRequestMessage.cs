/*
 * Sends a FluidSetupInformation as the input for a custom gas initialization. The constructor
 * stores the argument unchanged, and the reply declares no data of its own.
 */
using Welbetor.IA.Fcw.Calculations.Datatypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class InitializeGasCustomRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='fluidSetupInfo'>流体設定情報。</param>
        public InitializeGasCustomRequestMessage(FluidSetupInformation fluidSetupInfo)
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
