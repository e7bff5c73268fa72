/*
 * Request sending a ModeSelectionInformation, the type GetModeSelectionInfoResponseMessage
 * returns. Unlike that get request, it carries no bus or culture ID, and its single member is
 * required.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [DataContract]
    public class SetModeSelectionInfoRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public ModeSelectionInformation ModeSelectionInfo { get; set; }

        public SetModeSelectionInfoRequestMessage(ModeSelectionInformation modeSelectionInfo)
        {
            ModeSelectionInfo = modeSelectionInfo;
        }
    }
}
