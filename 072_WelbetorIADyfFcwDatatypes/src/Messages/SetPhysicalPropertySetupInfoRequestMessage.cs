/*
 * Sends physical-property setup data plus a culture ID. The data uses
 * FluidPhysicalPropertySetupInitInfo, not the PhysicalPropertySetupInformation of the GetXmtrParam
 * messages.
 */
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidPhysicalPropertySetup;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SetPhysicalPropertySetupInfoRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// The argument order here does not affect the wire format.
        /// </summary>
        public SetPhysicalPropertySetupInfoRequestMessage(FluidPhysicalPropertySetupInitInfo physicalPropertySetupInfo, int cultureID)
        {
            PhysicalPropertySetupInfo = physicalPropertySetupInfo;
            CultureID = cultureID;
        }

        /// <summary>
        /// With no Order set, members are written alphabetically, so CultureID comes before
        /// PhysicalPropertySetupInfo.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int CultureID { get; set; }

        [DataMember(IsRequired = true)]
        public FluidPhysicalPropertySetupInitInfo PhysicalPropertySetupInfo { get; set; }
    }
}
