/*
 * Sends a ModeSelectionInfo back to the service, the same type that
 * GetModeSelectionInfoResponseMessage returns.
 */
using Welbetor.IA.Dyf.Fcw.Datatypes.FlowConfigurationMode;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SetModeSelectionInfoRequestMessage : FcwRequestMessage
    {
        public SetModeSelectionInfoRequestMessage(ModeSelectionInfo modeSelectionInfo)
        {
            ModeSelectionInfo = modeSelectionInfo;
        }

        /// <summary>
        /// Required: a payload without this member fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ModeSelectionInfo ModeSelectionInfo { get; set; }
    }
}
