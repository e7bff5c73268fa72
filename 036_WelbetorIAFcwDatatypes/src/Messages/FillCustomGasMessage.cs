/*
 * Request that sends one OperatingRangeInformation, required when read, and a response with no
 * members, so its arrival and type are all it returns.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Calculations.Datatypes;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class FillCustomGasRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public OperatingRangeInformation OperatingRangeInfo { get; set; }
        public FillCustomGasRequestMessage(OperatingRangeInformation operatingRangeInfo) => OperatingRangeInfo = operatingRangeInfo;
    }

    [DataContract]
    public class FillCustomGasResponseMessage : FcwResponseMessage
    {

    }
}
