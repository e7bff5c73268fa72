/*
 * Request and response contracts for one exchange that carries an OperatingRangeInformation in
 * both directions, with the response adding an integer ReturnValue. Every member is marked
 * IsRequired, so DataContractSerializer rejects an incoming payload that omits any of them.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Calculations.Datatypes;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class CalcUIPhysicalRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public OperatingRangeInformation OperatingRangeInfo { get; set; }
        public CalcUIPhysicalRequestMessage(OperatingRangeInformation operatingRangeInfo) => OperatingRangeInfo = operatingRangeInfo;
    }

    [DataContract]
    public class CalcUIPhysicalResponseMessage : FcwResponseMessage
    {
        [DataMember(IsRequired = true)]
        public OperatingRangeInformation OperatingRangeInfo { get; set; }
        [DataMember(IsRequired = true)]
        public int ReturnValue { get; set; }

        /// <summary>
        /// Stores both values as given; DataContractSerializer does not run this constructor when
        /// it reads a message back.
        /// </summary>
        public CalcUIPhysicalResponseMessage(OperatingRangeInformation operatingRangeInfo, int returnValue)
        {
            OperatingRangeInfo = operatingRangeInfo;
            ReturnValue = returnValue;
        }
    }
}
