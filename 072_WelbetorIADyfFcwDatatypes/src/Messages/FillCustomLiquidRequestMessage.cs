/*
 * Sends one OperatingRangeInformation value to the service as the only input of the custom-liquid
 * fill call.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class FillCustomLiquidRequestMessage : FcwRequestMessage
    {
        public FillCustomLiquidRequestMessage(OperatingRangeInformation operatingRangeInfo)
        {
            OperatingRangeInfo = operatingRangeInfo;
        }

        /// <summary>
        /// IsRequired makes DataContractSerializer throw when a payload omits this member.
        /// </summary>
        [DataMember(IsRequired = true)]
        public OperatingRangeInformation OperatingRangeInfo { get; set; }
    }
}
