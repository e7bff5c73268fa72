/*
 * Sends a PhysicalPropertySetupInformation to the service, and the GetXmtrParam reply returns an
 * object of the same type.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetXmtrParamRequestMessage : FcwRequestMessage
    {
        public GetXmtrParamRequestMessage(PhysicalPropertySetupInformation physicalPropertySetupInfo)
        {
            // Stores the reference unchecked; null travels as a nil element.
            PhysicalPropertySetupInfo = physicalPropertySetupInfo;
        }

        /// <summary>
        /// Required: a payload without this member fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public PhysicalPropertySetupInformation PhysicalPropertySetupInfo { get; set; }
    }
}
