/*
 * Sends one OperatingRangeInformation value as the only input of the gas global-variable fill
 * call.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class FillGlobalVariableForGasRequestMessage : FcwRequestMessage
    {
        public FillGlobalVariableForGasRequestMessage(OperatingRangeInformation operatingRangeInfo)
        {
            OperatingRangeInfo = operatingRangeInfo;
        }

        /// <summary>
        /// A payload missing this member fails to deserialize because IsRequired is set.
        /// </summary>
        [DataMember(IsRequired = true)]
        public OperatingRangeInformation OperatingRangeInfo { get; set; }
    }
}
