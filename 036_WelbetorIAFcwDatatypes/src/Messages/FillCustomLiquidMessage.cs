/*
 * Liquid counterpart of the custom gas pair: the request carries a required
 * OperatingRangeInformation, and the response has no members, so it returns nothing but its type.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Calculations.Datatypes;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class FillCustomLiquidRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public OperatingRangeInformation OperatingRangeInfo { get; set; }
        public FillCustomLiquidRequestMessage(OperatingRangeInformation operatingRangeInfo) => OperatingRangeInfo = operatingRangeInfo;
    }

    [DataContract]
    public class FillCustomLiquidResponseMessage : FcwResponseMessage
    {

    }
}
