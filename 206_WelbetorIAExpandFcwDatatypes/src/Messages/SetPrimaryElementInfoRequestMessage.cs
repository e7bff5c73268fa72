/*
 * Request sending a PrimaryElementSetupInformation as the required member PrimaryElementInfo. The
 * get response names the same type PrimaryElementSetupInfo, so payloads from the two are not
 * interchangeable.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [DataContract]
    public class SetPrimaryElementInfoRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public PrimaryElementSetupInformation PrimaryElementInfo { get; set; }

        public SetPrimaryElementInfoRequestMessage(PrimaryElementSetupInformation primaryElementInfo)
        {
            PrimaryElementInfo = primaryElementInfo;
        }
    }
}
