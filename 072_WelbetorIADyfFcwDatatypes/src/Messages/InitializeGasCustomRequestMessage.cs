/*
 * Sends a FluidSetupInformation to the service for the custom gas initialization call.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class InitializeGasCustomRequestMessage : FcwRequestMessage
    {
        public InitializeGasCustomRequestMessage(FluidSetupInformation fluidSetupInfo)
        {
            FluidSetupInfo = fluidSetupInfo;
        }

        /// <summary>
        /// Required: a payload without this member fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public FluidSetupInformation FluidSetupInfo { get; set; }
    }
}
