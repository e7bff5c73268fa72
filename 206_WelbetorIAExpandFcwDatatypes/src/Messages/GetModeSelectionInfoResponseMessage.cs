/*
 * Response returning a ModeSelectionInformation. SetModeSelectionInfoRequestMessage takes the same
 * type back. The member is required in every payload.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [DataContract]
    public class GetModeSelectionInfoResponseMessage : FcwResponseMessage
    {
        [DataMember(IsRequired = true)]
        public ModeSelectionInformation ModeSelectionInfo { get; set; }

        public GetModeSelectionInfoResponseMessage(ModeSelectionInformation modeSelectionInfo)
        {
            ModeSelectionInfo = modeSelectionInfo;
        }
    }
}
