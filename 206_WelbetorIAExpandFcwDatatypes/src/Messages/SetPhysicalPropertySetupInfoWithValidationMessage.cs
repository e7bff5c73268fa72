using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup;
using Welbetor.IA.Fcw.Datatypes.Messages;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    /// <summary>
    /// Keeps the base request's payload and culture, and exists as a distinct contract type for the
    /// validating variant of the call.
    /// </summary>
    [DataContract]
    public class SetPhysicalPropertySetupInfoWithValidationRequestMessage : SetPhysicalPropertySetupInfoRequestMessage
    {
        public SetPhysicalPropertySetupInfoWithValidationRequestMessage(FluidPhysicalPropertySetupInitInfo physicalPropertySetupInfo, int cultureID)
        : base(physicalPropertySetupInfo, cultureID)
        {
        }
    }

    /// <summary>
    /// Adds the outcome of validation to the normal set response.
    /// </summary>
    [DataContract]
    public class SetPhysicalPropertySetupInfoWithValidationResponseMessage : SetPhysicalPropertySetupInfoResponseMessage
    {
        /// <summary>
        /// The Succeed initializer does not run on deserialization. A payload that omits this member
        /// leaves the enum's zero value instead.
        /// </summary>
        [DataMember]
        public FcwResult ValidationResult { get; set; } = FcwResult.Succeed;
    }
}
