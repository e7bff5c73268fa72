/*
 * Sends an edited FluidOperatingRangeInfo back to the service. This type is not the
 * OperatingRangeInformation that the fill requests use.
 */
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidOperatingRangeSetup;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SetOperatingRangeInfoRequestMessage : FcwRequestMessage
    {
        public SetOperatingRangeInfoRequestMessage(FluidOperatingRangeInfo operatingRangeInfo)
        {
            OperatingRangeInfo = operatingRangeInfo;
        }

        /// <summary>
        /// Required: a payload without this member fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public FluidOperatingRangeInfo OperatingRangeInfo { get; set; }
    }
}
