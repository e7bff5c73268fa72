/*
 * Response returning a PrimaryElementSetupInformation under the member name
 * PrimaryElementSetupInfo. SetPrimaryElementInfoRequestMessage sends the same type back under the
 * name PrimaryElementInfo, so the two wire names differ.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [DataContract]
    public class GetPrimaryElementSetupInfoResponseMessage : FcwResponseMessage
    {
        [DataMember(IsRequired = true)]
        public PrimaryElementSetupInformation PrimaryElementSetupInfo { get; set; }
        
        public GetPrimaryElementSetupInfoResponseMessage(PrimaryElementSetupInformation primaryElementSetupInfo)
        {
            PrimaryElementSetupInfo = primaryElementSetupInfo;
        }
    }
}
