/*
 * Sends a FluidSetupInformation to the service to initialize the isentropic and reference density
 * values.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class InitializeIsentropicValAndRefDensValueRequestMessage : FcwRequestMessage
    {
        public InitializeIsentropicValAndRefDensValueRequestMessage(FluidSetupInformation fluidSetupInfo)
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
