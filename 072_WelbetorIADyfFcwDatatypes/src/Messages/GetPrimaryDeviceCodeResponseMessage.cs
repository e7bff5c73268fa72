/*
 * Returns an integer device code together with a PrimaryElementSetupInformation, which may differ
 * from the one sent in the request.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetPrimaryDeviceCodeResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// The values are stored as given; the constructor does not tie deviceCode to
        /// primaryElementInfo.
        /// </summary>
        public GetPrimaryDeviceCodeResponseMessage(int deviceCode, PrimaryElementSetupInformation primaryElementInfo)
        {
            DeviceCode = deviceCode;
            PrimaryElementInfo = primaryElementInfo;
        }

        /// <summary>
        /// Required integer, written even when it is zero.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int DeviceCode { get; set; }

        /// <summary>
        /// Required member; it can still carry null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public PrimaryElementSetupInformation PrimaryElementInfo { get; set; }
    }
}
