using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.FluidOperatingRangeSetup;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    /// <summary>
    /// Represents a request to set OperatingRangeInfo
    /// </summary>
    [DataContract]
    public class SetOperatingRangeInfoRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// Get/Set the OperatingRangeInfo
        /// </summary>
        [DataMember(IsRequired = true)]
        public FluidOperatingRangeInfo OperatingRangeInfo { get; set; }

        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="operatingRangeInfo">
        /// Corresponds to OperatingRangeInfo
        /// </param>
        public SetOperatingRangeInfoRequestMessage(FluidOperatingRangeInfo operatingRangeInfo)
        {
            // A message without the OperatingRangeInfo element fails to deserialize because it is
            // required. A null value is still written as a nil element.
            this.OperatingRangeInfo = operatingRangeInfo;
        }
    }
}
