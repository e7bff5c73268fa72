/*
 * Returns the ModeSelectionInfo for a bus; SetModeSelectionInfoRequestMessage sends the same type
 * back.
 */
using Welbetor.IA.Dyf.Fcw.Datatypes.FlowConfigurationMode;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetModeSelectionInfoResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// Leaves ModeSelectionInfo null; the member is still emitted as nil because
        /// EmitDefaultValue stays at its default.
        /// </summary>
        public GetModeSelectionInfoResponseMessage() : base()
        {
        }

        public GetModeSelectionInfoResponseMessage(ModeSelectionInfo modeSelectionInfo)
        {
            ModeSelectionInfo = modeSelectionInfo;
        }

        /// <summary>
        /// Required: a payload without this element fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ModeSelectionInfo ModeSelectionInfo { get; set; }
    }
}
