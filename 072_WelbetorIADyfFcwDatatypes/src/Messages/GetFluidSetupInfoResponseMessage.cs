/*
 * Returns the current DyfFluidTypeSetupInfo; SetFluidSetupInfoRequestMessage sends the same type
 * back to the service.
 */
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetFluidSetupInfoResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// Leaves FluidSetupInfo null; it is still written as a nil element because
        /// EmitDefaultValue is not turned off.
        /// </summary>
        public GetFluidSetupInfoResponseMessage() : base()
        {
        }

        public GetFluidSetupInfoResponseMessage(DyfFluidTypeSetupInfo fluidSetupInfo)
        {
            FluidSetupInfo = fluidSetupInfo;
        }

        /// <summary>
        /// Required member that can hold null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DyfFluidTypeSetupInfo FluidSetupInfo { get; set; }
    }
}
