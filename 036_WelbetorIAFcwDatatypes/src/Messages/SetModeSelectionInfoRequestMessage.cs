using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Calculations.Datatypes;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    /// <summary>
    /// Message to update the ModeSelectionInfo, which is coupled to the FCW Calculations Library.
    /// </summary>
    [DataContract]
    public class SetModeSelectionInfoRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// Get/Set the ModeSelectionInfo.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ModeSelectionInformation ModeSelectionInfo { get; set; }

        /// <summary>
        /// A constructor for an initiated object.
        /// </summary>
        /// <param name="modeSelectionInfo">Corresponds to the ModeSelectionInfo to update.</param>
        public SetModeSelectionInfoRequestMessage(ModeSelectionInformation modeSelectionInfo)
        {
            // DataContractSerializer does not run this constructor when deserializing; it sets the
            // required member directly. A null argument is serialized as a nil element, which
            // still satisfies IsRequired.
            this.ModeSelectionInfo = modeSelectionInfo;
        }
    }
}
