/*
 * Returns the PrimaryElementSetupInformation, the type that GetPrimaryDeviceCodeRequestMessage
 * also sends.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetPrimaryElementSetupInfoResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// Stores the reference unchecked; null is serialized as nil.
        /// </summary>
        public GetPrimaryElementSetupInfoResponseMessage(PrimaryElementSetupInformation primaryElementSetupInfo)
        {
            PrimaryElementSetupInfo = primaryElementSetupInfo;
        }

        /// <summary>
        /// Required: a payload without this member fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public PrimaryElementSetupInformation PrimaryElementSetupInfo { get; set; }
    }
}
