/*
 * Sends an edited DyfFluidTypeSetupInfo back to the service, the same type that
 * GetFluidSetupInfoResponseMessage returns.
 */
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SetFluidSetupInfoRequestMessage : FcwRequestMessage
    {
        public SetFluidSetupInfoRequestMessage(DyfFluidTypeSetupInfo fluidSetupInfo)
        {
            FluidSetupInfo = fluidSetupInfo;
        }

        /// <summary>
        /// Required: a payload without this member fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DyfFluidTypeSetupInfo FluidSetupInfo { get; set; }
    }
}
