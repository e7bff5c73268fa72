/*
 * Returns an integer result alongside a PhysicalPropertySetupInformation, the type that
 * GetXmtrParamRequestMessage sent.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetXmtrParamResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// Stores both values unchecked. The integer's meaning is set by the service, so callers
        /// should check it before trusting the setup object.
        /// </summary>
        public GetXmtrParamResponseMessage(int returnValue, PhysicalPropertySetupInformation physicalPropertySetupInfo)
        {
            ReturnValue = returnValue;
            PhysicalPropertySetupInfo = physicalPropertySetupInfo;
        }

        /// <summary>
        /// Required integer; no Order is set, so it is written after PhysicalPropertySetupInfo in
        /// alphabetical order.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ReturnValue { get; set; }

        [DataMember(IsRequired = true)]
        public PhysicalPropertySetupInformation PhysicalPropertySetupInfo { get; set; }
    }
}
