/*
 * Response returning one GasExpansionSetupInfo. It is the same type
 * SetGasExpansionInfoRequestMessage sends back, so a caller can fetch, edit and return one object.
 * The member is required on the wire.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [DataContract]
    public class GetGasExpansionSetupInfoResponseMessage : FcwResponseMessage
    {
        [DataMember(IsRequired = true)]
        public GasExpansionSetupInfo GasExpansionSetupInfo { get; set; }
        
        public GetGasExpansionSetupInfoResponseMessage(GasExpansionSetupInfo setupInfo)
        {
            GasExpansionSetupInfo = setupInfo;
        }
    }
}
