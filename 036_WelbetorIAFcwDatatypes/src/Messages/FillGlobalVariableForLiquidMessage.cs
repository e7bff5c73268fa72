/*
 * Liquid-side request carrying one required OperatingRangeInformation, answered by a response with
 * no data members. The constructor stores the reference it receives without copying the object.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Calculations.Datatypes;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class FillGlobalVariableForLiquidRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public OperatingRangeInformation OperatingRangeInfo { get; set; }
        public FillGlobalVariableForLiquidRequestMessage(OperatingRangeInformation operatingRangeInfo)
        {
            OperatingRangeInfo = operatingRangeInfo;
        }
    }

    [DataContract]
    public class FillGlobalVariableForLiquidResponseMessage : FcwResponseMessage
    {
    }
}
