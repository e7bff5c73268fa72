using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Calculations.Datatypes;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    /// <summary>
    /// Message to update the PrimaryElementInfo, which is coupled to the FCW Calculations Library.
    /// </summary>
    [DataContract]
    public class SetPrimaryElementInfoRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// Get/Set the PrimaryElementInfo.
        /// </summary>
        [DataMember(IsRequired = true)]
        public PrimaryElementSetupInformation PrimaryElementInfo { get; set; }

        /// <summary>
        /// A constructor for an initiated object.
        /// </summary>
        /// <param name="primaryElementInfo">Corresponds to the PrimaryElementInfo to update.</param>
        public SetPrimaryElementInfoRequestMessage(PrimaryElementSetupInformation primaryElementInfo)
        {
            // The setup information is stored by reference. Deserialization does not run this
            // constructor, and a null argument is emitted as nil, which satisfies IsRequired.
            this.PrimaryElementInfo = primaryElementInfo;
        }
    }
}
