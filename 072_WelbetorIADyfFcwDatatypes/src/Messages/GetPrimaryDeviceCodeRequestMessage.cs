/*
 * Asks for a primary device code. It sends both the primary element setup and a device name, and
 * the reply returns a setup object too.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetPrimaryDeviceCodeRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// Both arguments are stored unchecked; null values are serialized as nil elements.
        /// </summary>
        public GetPrimaryDeviceCodeRequestMessage(PrimaryElementSetupInformation primaryElementInfo, string primaryDeviceName)
        {
            PrimaryElementInfo = primaryElementInfo;
            PrimaryDeviceName = primaryDeviceName;
        }

        /// <summary>
        /// Required members are written alphabetically because no Order is set: PrimaryDeviceName
        /// comes before PrimaryElementInfo.
        /// </summary>
        [DataMember(IsRequired = true)]
        public PrimaryElementSetupInformation PrimaryElementInfo { get; set; }

        [DataMember(IsRequired = true)]
        public string PrimaryDeviceName { get; set; }
    }
}
