/*
 * Returns a FluidOperatingRangeInfo; SetOperatingRangeInfoRequestMessage sends the same type back
 * to the service.
 */
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidOperatingRangeSetup;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetOperatingRangeSetupInfoResponseMessage : FcwResponseMessage
    {
        public GetOperatingRangeSetupInfoResponseMessage(FluidOperatingRangeInfo operatingRangeInfo)
        {
            // The constructor stores the reference unchecked, so a null argument produces a nil
            // element.
            OperatingRangeInfo = operatingRangeInfo;
        }

        /// <summary>
        /// Required: a payload without this member fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public FluidOperatingRangeInfo OperatingRangeInfo { get; set; }
    }
}
