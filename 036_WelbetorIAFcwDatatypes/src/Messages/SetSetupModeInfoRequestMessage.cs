using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Calculations.Datatypes;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    /// <summary>
    /// Message to update the SetupModeInfo, which is coupled to the FCW Calculations Library.
    /// </summary>
    [DataContract]
    public class SetSetupModeInfoRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// Get/Set the SetupModeInfo.
        /// </summary>
        [DataMember(IsRequired = true)]
        public SetupModeInformation SetupModeInfo { get; set; }

        /// <summary>
        /// A constructor for an initiated object.
        /// </summary>
        /// <param name="setupModeInfo">Corresponds to the SetupModeInfo to update.</param>
        public SetSetupModeInfoRequestMessage(SetupModeInformation setupModeInfo)
        {
            // Only the reference is stored. The serializer fills SetupModeInfo without calling
            // this constructor, so received messages never pass through it.
            this.SetupModeInfo = setupModeInfo;
        }
    }
}
