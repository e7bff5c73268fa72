/*
 * Request and response pair for setting the gas expansion setup. The request carries one required
 * GasExpansionSetupInfo, the type GetGasExpansionSetupInfoResponseMessage returns. The response
 * adds nothing beyond FcwResponseMessage.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [DataContract]
    public class SetGasExpansionInfoRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public GasExpansionSetupInfo GasExpansionInfo { get; set; }

        public SetGasExpansionInfoRequestMessage(GasExpansionSetupInfo gasExpansionInfo)
        {
            GasExpansionInfo = gasExpansionInfo;
        }
    }

    [DataContract]
    public class SetGasExpansionInfoResponseMessage : FcwResponseMessage
    {
    }
}
