using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.NaturalGasSetup;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    /// <summary>
    /// Message to update the NaturalGasSetupInfo, which is coupled to the FCW Calculations Library.
    /// </summary>
    [DataContract]
    public class SetNaturalGasSetupInfoRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// Get/Set the NaturalGasSetupInfo.
        /// </summary>
        [DataMember(IsRequired = true)]
        public NaturalGasSetupInfo NaturalGasSetupInfo { get; set; }

        /// <summary>
        /// A constructor for an initiated object.
        /// </summary>
        /// <param name="naturalGasSetupInfo">Corresponds to the NaturalGasSetupInfo to update.</param>
        public SetNaturalGasSetupInfoRequestMessage(NaturalGasSetupInfo naturalGasSetupInfo)
        {
            // Deserialization bypasses this constructor and fills the required member directly, so
            // any checks added here would not run on the receiving side.
            this.NaturalGasSetupInfo = naturalGasSetupInfo;
        }
    }
}
